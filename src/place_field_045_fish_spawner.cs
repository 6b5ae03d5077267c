/*
 * Keeps two object pools built from the children of fish_pool and toy_pool, all deactivated at
 * Start. An object counts as free while it is inactive. The indexer and get_fish_object take the
 * first free one, initialize it and return it, or return null when every object is in use. Objects
 * return to the pool by deactivating themselves.
 */
using System.Collections.Generic;
using UnityEngine;

public class place_field_045_fish_spawner : MonoBehaviour
{
	public GameObject fish_pool;
	public GameObject toy_pool;

    private List<GameObject> fish_list;
    private List<GameObject> toy_list;

    public ParticleSystem particle_boom;
	void Start ()
	{
        toy_list = new List<GameObject>();
        fish_list = new List<GameObject>();

        foreach (Transform _child in fish_pool.transform )
        {
            fish_list.Add(_child.gameObject);
            _child.gameObject.SetActive(false);
        }

        foreach (Transform _child in toy_pool.transform)
        {
            toy_list.Add(_child.gameObject);
            _child.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// IndexerName only renames the indexer in compiled metadata; C# callers still write
    /// spawner[type, attach_point].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("toy_object")]
    public GameObject this[int type, GameObject attatch_point]
    {
        get
        {
            var _obj = get_obj_from_pool(toy_list);

            if (_obj == null)
                return null;

            var _toy = _obj.GetComponent<place_field_045_toy_object>();
            _toy.initialize(type, attatch_point);

            return _obj;
        }
    }

    public GameObject get_fish_object(int type, Transform fish_spawn_pos, BoxCollider fish_spawn_box)
    {
        var _obj = get_obj_from_pool(fish_list);

        if (_obj == null)
            return null;

        var _fish = _obj.GetComponent<place_field_045_fish_object>();
        _fish.initialize(type, fish_spawn_pos, fish_spawn_box);

        return _obj;
    }

    public void fight_done()
    {
        // Only active fish are cancelled; each then shrinks and deactivates itself.
        for(int i = 0; i < fish_list.Count; i++)
        {
            if(fish_list[i].activeSelf)
                fish_list[i].GetComponent<place_field_045_fish_object>().force_attack_cancelled();
        }
    }

    GameObject get_obj_from_pool(List<GameObject> targetPool)
    {
        int i;
        for (i = 0; i < targetPool.Count; ++i)
            if (!targetPool[i].activeSelf)
                break;

        if (i == targetPool.Count)
            return null;

        return targetPool[i];
    }
	
    public void Play_Particle()
    {
        // The burst plays at the character's position, wherever the fish was.
        particle_boom.transform.position = anim.ins.character.transform.position;
        particle_boom.Play();
    }
}
