/*
 * Drifts pooled cloud objects right from pos_start.x to pos_end.x, at a speed scaled by the haste
 * skill multiplier. Start seeds clouds across the span, and Update launches one at pos_start after
 * each random interval. Each cloud runs an IE_Play coroutine that takes an object from Add_Cloud
 * and returns it through Remove_Cloud, and the pool is keyed by prefab index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class anim_cloud : MonoBehaviour {

    public GameObject[] prefabs;
    /// <summary>
    /// Holds the prefabs' shared materials, so a colour set here reaches every cloud instance that
    /// uses them, pooled or active.
    /// </summary>
    List< Material > materials;

    public Transform pos_start;
    public Transform pos_end;

    public float term_min;
    public float term_max;

    public float speed;
    public Color color;

    float time;

    Dictionary< int , Queue< GameObject > > pool = new Dictionary< int , Queue< GameObject >>();
    int type_last = -1;

    float speed_mult {
        get {
            return player.ins.skill.Get_mult_now( data.ins.skill.haste );
        }
    }

    /// <summary>
    /// Picks a random prefab type that differs from the previous one, unless there is only one.
    /// </summary>
    KeyValuePair< int , GameObject > Add_Cloud () {
        int type = -1;
        do 
        {
            type = UnityEngine.Random.Range( 0 , prefabs.Length );
        }
        while ( type == type_last && prefabs.Length > 1 );
        type_last = type;

        if ( !pool.ContainsKey( type ) )
        {
            pool.Add( type , new Queue< GameObject >() );
        }

        GameObject newObj;
        if ( pool[ type ].Count > 0 )
        {
            newObj = pool[ type ].Dequeue();
        }
        else
        { 
            // New instances are named after their prefab index and parented under this object;
            // reused ones keep both.
            newObj = GameObject.Instantiate( prefabs[ type ] );
            newObj.name = type.ToString();
            newObj.transform.parent = this.transform;
        }
        newObj.SetActive( true );

        return new KeyValuePair< int , GameObject >( type , newObj );
    }

    void Remove_Cloud ( KeyValuePair< int , GameObject > cloud ) {
        pool[ cloud.Key ].Enqueue( cloud.Value );
        cloud.Value.SetActive(false);
    }

    void Start () {

        // refresh
        materials = new List<Material>();
        foreach( var item in prefabs )
        {
            materials.Add( item.GetComponent< MeshRenderer >().sharedMaterial );
        }

        // Steps back from pos_end.x by random gaps of speed × term, so clouds already fill the
        // span at start; the check comes before the step, so the last one may start left of
        // pos_start.
        float x = pos_end.position.x;
        while ( x > pos_start.position.x ) {
            x -= speed * UnityEngine.Random.Range( term_min , term_max );
            StartCoroutine( IE_Play( x ) );
        }

        time = UnityEngine.Random.Range( term_min , term_max );
    }

    public void  Update () {
        if ( !player.isLoaded )
        {
            return;
        }

        if ( time <= 0 ) {
            StartCoroutine( IE_Play( pos_start.position.x ));
            time = UnityEngine.Random.Range( term_min , term_max );
        }
        // The countdown and the movement share speed_mult, so the spacing between clouds stays
        // speed × term at any haste level: at mult 2, clouds move twice as fast and spawn twice as
        // often.
        time -= UnityEngine.Time.deltaTime * speed_mult;

        foreach( var item in materials )
        {
            item.SetColor("_Color" , color );
        }
    }

    IEnumerator IE_Play (float x) {
        while ( !player.isLoaded ) {
            yield return null;
        }

        var cloud = Add_Cloud();
         
        cloud.Value.transform.position = new Vector3( x , UnityEngine.Random.Range( pos_start.position.y , pos_end.position.y) , UnityEngine.Random.Range( pos_start.position.z , pos_end.position.z ) );
        while ( cloud.Value.transform.position.x < pos_end.position.x ) {
            cloud.Value.transform.position += Vector3.right * speed * UnityEngine.Time.deltaTime * speed_mult; 

            yield return null;
        }

        Remove_Cloud( cloud );
        yield break;
    } 
}
