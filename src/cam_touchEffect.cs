/*
 * Plays a particle effect at the world point under each new touch or left-click on this camera.
 * Systems come from a pool under this transform: an idle one is reused, and a new one is
 * instantiated from prefab only when all are playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class cam_touchEffect : MonoBehaviour
{
    public GameObject prefab;

    private Camera _myCam;

    private Camera myCam
    {
        get
        {
            if (_myCam == null)
            {
                _myCam = GetComponent<Camera>();
            }
            return _myCam;
        }
    }

    private List<ParticleSystem> particles = new List<ParticleSystem>();

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // The screen position has z 0. Adding Vector3.forward moves the spawn one world
                // unit along z from there.
                Play(myCam.ScreenToWorldPoint(Input.GetTouch(0).position) + Vector3.forward);
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            Play(myCam.ScreenToWorldPoint(Input.mousePosition) + Vector3.forward);
        }
    }

    void Play(Vector3 position)
    {
        var ps = GetAvailableParticle();
        ps.transform.position = position;
        ps.Play();
    }

    ParticleSystem GetAvailableParticle()
    {
        ParticleSystem ps = null;
        // The first idle system is taken. A system that is still playing is never moved or
        // restarted.
        foreach (var particle in particles)
        {
            if (particle.isPlaying == false)
            {
                ps = particle;
                break;
            }
        }

        if (ps == null)
        {
            // The pool has no upper bound and only grows. Nothing in this class destroys entries.
            var go = Instantiate(prefab);
            var psNew = go.GetComponent<ParticleSystem>();
            psNew.transform.SetParent(transform);
            particles.Add(psNew);
            ps = psNew;
        }
        return ps;
    }
}
