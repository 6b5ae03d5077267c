/*
 * Shows one pooled toy that sticks to an attach point. initialize picks its mesh by type, places
 * it and adds a tilt of -45 to 44 degrees about z to its current rotation. Update then follows the
 * point each frame. Once the point is no longer active in the hierarchy, the toy deactivates
 * itself and becomes free in the spawner's pool.
 */
using UnityEngine;

public class place_field_045_toy_object : MonoBehaviour
{
    public Mesh[] meshes;

    MeshFilter meshFilter;

    GameObject attatch_point;
    // Use this for initialization
    void Start()
    {
        if (meshFilter == null)
            meshFilter = GetComponent<MeshFilter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (attatch_point.activeInHierarchy)
        {
            gameObject.transform.position = attatch_point.transform.position;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void initialize(int type, GameObject attatch_point)
    {
        //주어진 타입에 따라 메쉬 바꾸기

        if (meshFilter == null)
            meshFilter = GetComponent<MeshFilter>();

        meshFilter.mesh = meshes[type];

        this.attatch_point = attatch_point;
        gameObject.transform.position = attatch_point.transform.position;

        gameObject.transform.Rotate(0, 0, Random.Range(-45, 45));



        gameObject.SetActive(true);
    }
}
