/*
 * Shot fires the linked projectile at the current fish prefab's pos_hit point.
 */
using UnityEngine;

public class anim_turret_projectile : MonoBehaviour {

    public Projectile projectile;

    public void Shot () {
        projectile.Shot( anim.ins.fish.prefab.pos_hit );
    }
}
