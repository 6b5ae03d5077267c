using UnityEngine;
using UnityEngine.UI;

public class GarlicParallelTest : MonoBehaviour {
    public Text dimensionText;
    public void SwitchParallel()
    {
        player.ins.ship.Portal(player.ins.dimension.solid_other_dimension);
    }

    private void Update()
    {
        // Redrawn every frame, so the label follows portal switches.
        dimensionText.text = player.ins.dimension.solid_current_dimension.ToString();
    }
}
