using UnityEngine;

/// <summary>
/// A falling projectile of the legend essence fight: once fired it moves at a fixed velocity and
/// removes itself after lifeTime seconds.
/// </summary>
public class prefab_fish_legend_essence_prj : MonoBehaviour
{
    public float lifeTime = 5f;

    private Vector3 velocity;
    private bool fired = false;
    private float time_left;

    /// <summary>Velocity in world units per second (x across, y down when negative).</summary>
    public void Fire(Vector2 fallSpeed)
    {
        velocity = new Vector3(fallSpeed.x, fallSpeed.y, 0f);
        time_left = lifeTime;
        fired = true;
    }

    void Update()
    {
        if (!fired)
        {
            return;
        }
        transform.position += velocity * Time.deltaTime;
        time_left -= Time.deltaTime;
        if (time_left <= 0f)
        {
            fired = false;
            Destroy(gameObject);
        }
    }
}
