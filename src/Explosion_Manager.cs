/*
 * Pushes each listed rigidbody away from explosion_center with Unity's explosion force when
 * explode is called.
 */
using UnityEngine;

public class Explosion_Manager : MonoBehaviour
{
    public float force_amount = 500;
    public float force_radius = 5;
    public GameObject explosion_center;
    public Rigidbody[] objects_to_explode;
    Vector3 initial_position;
    Quaternion initial_rot;
    private void Start()
    {
        initial_position = transform.position;
        initial_rot = transform.rotation;
    }
    public void explode()
    {
        foreach (Rigidbody rb in objects_to_explode)
        {
            // The force falls off with distance from the centre, and bodies beyond force_radius
            // get none.
            rb.AddExplosionForce(force_amount, explosion_center.transform.position, force_radius);
        }
    }
}
