/*
 * Boss projectile attack, started by the animator attack state through SummonProjectiles. It plays
 * spark and fireflower particles, waits projectileSummonDelay, then spawns fallProjectileCount
 * projectiles at random points in a box collider's bounds. Spawns are spaced
 * fallProjectSummonOffsetTime apart, and each is fired with projectFallSpeed. The Base Layer state
 * "fight_success" is checked before the wave and after each spawn to cut it short. Sparks are
 * stopped on both paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// 보스 비쿠기 
/// </summary>
public class prefab_fish_legend_essence : MonoBehaviour
{
    public float projectileSummonDelay = 2f;
    public ParticleSystem sparkParticle;
    public ParticleSystem fireflowerParticle;

    public GameObject projectile_front;
    public BoxCollider fall_projectile_summon_range;


    public Vector2 projectFallSpeed;
    private float fish_summon_position_z = -6.8f;
    public float fallProjectSummonOffsetTime;

    public int fallProjectileCount;
    Animator animator;


    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    Coroutine projectileCoroutine;

    public void SummonProjectiles()
    {
        projectileCoroutine = StartCoroutine(summonProjectilesCoroutine());
    }


    IEnumerator summonProjectilesCoroutine()
    {
        startParty();

        yield return new WaitForSeconds(projectileSummonDelay);

        // The fight may already be won during the delay, so the wave is skipped entirely.
        if(animator.GetCurrentAnimatorStateInfo(animator.GetLayerIndex("Base Layer")).IsName("fight_success")) {
            MyDebug.Log("Summon Falling Projectile Cancel");
            sparkParticle.Stop();
            yield break;
        }

        // The outer coroutine waits for the whole wave, including an early exit, before stopping
        // the sparks.
        yield return StartCoroutine(summonFallingProjectilesCoroutine());

        sparkParticle.Stop();
    }

    void startParty()
    {
        // Clearing first restarts both effects from empty instead of adding to leftover particles.
        sparkParticle.Clear();
        fireflowerParticle.Clear();
        sparkParticle.Play();
        fireflowerParticle.Play();
    }

    IEnumerator summonFallingProjectilesCoroutine()
    {
        for(int i = 0; i < fallProjectileCount; i++) {
            GameObject fallingProjectile = Instantiate(projectile_front, getRandomPointOfBox(fall_projectile_summon_range), Quaternion.identity);
            fallingProjectile.GetComponent<prefab_fish_legend_essence_prj>().Fire(projectFallSpeed);

            // The check comes after the spawn, so the projectile just created is still fired.
            if (animator.GetCurrentAnimatorStateInfo(animator.GetLayerIndex("Base Layer")).IsName("fight_success")) {
                MyDebug.Log("Summon Falling Projectile Cancel");
                yield break;
            }
            yield return new WaitForSeconds(fallProjectSummonOffsetTime);

        }
    }







    //고래 발사 위치 
    Vector3 getRandomPointOfBox(BoxCollider box)
    {
        Vector3 min, max;
        // bounds is the world-space axis-aligned box, so for a rotated collider the points can
        // fall outside the collider itself.
        min = box.bounds.min;
        max = box.bounds.max;
        return new Vector3(UnityEngine.Random.Range(min.x, max.x),UnityEngine.Random.Range(min.y, max.y),UnityEngine.Random.Range(min.z, max.z));
    }
}
