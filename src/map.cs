/*
 * Keeps one map instance that fills pooled place and hidden-element views under their parents and
 * holds a normal or portal state. Start fills the place views from the data list. Refresh_Hidden
 * refills the hidden views from the player's list on request. Setting state fires Refresher.UI
 * only on a real change.
 */
using UnityEngine;

public class map : MonoBehaviour {

    public static map ins;

    public GameObject prefab_map_place;
    public GameObject prefab_map_hidden;

    public Transform parent_place;
    public Transform parent_hidden;

    SimplePool<data_place_element> pool_place;
    SimplePool<data_hidden_element> pool_hidden;

    public enum State { normal, portal }
    State _state = State.normal;

    void Awake() {
        // The first instance becomes ins; a later one destroys only this component, not its
        // GameObject.
        if (ins == null)
            ins = this;
        else
            Destroy(this);

        pool_place = new SimplePool<data_place_element>(prefab_map_place, parent_place);
        pool_hidden = new SimplePool<data_hidden_element>(prefab_map_hidden, parent_hidden);
    }

    void Start() {
        pool_place.Use_withList(data.ins.place.list);
    }

    public void Refresh_Hidden() {
        pool_hidden.Use_withList(player.ins.hidden.elements);
    }

    public State state {
        get {
            return _state;
        }
        set {
            // Assigning the current value again does nothing, so it does not trigger a UI refresh.
            if (value != _state) {
                _state = value;
                Refresher.UI.Invoke();
            }
        }
    }

}
