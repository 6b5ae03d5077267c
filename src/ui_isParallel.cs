/*
 * Enables this object's Image only while the player's dimension state is Parallel. It fetches the
 * Image lazily and skips the update when there is none.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_isParallel : MonoBehaviour
{
    Image _img_parallel;

    #region Unity function
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // On enable it invokes the shared Refresher.UI event, so every listener refreshes, not
        // just this one.
        if (player.isLoaded) { Refresher.UI.Invoke(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    #endregion

    void Refresh_UI()
    {
        if (img_parallel != null)
        {
            img_parallel.enabled = player.ins.dimension.dimension_state == player_dimension.Dimension_State.Parallel;
        }
    }

    Image img_parallel
    {
        get
        {
            if (_img_parallel == null) { _img_parallel = GetComponent<Image>(); }
            return _img_parallel;
        }
    }
}
