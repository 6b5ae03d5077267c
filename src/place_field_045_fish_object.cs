/*
 * Moves one pooled fish through a state machine that Update dispatches on cur_state. In swim it
 * glides between random points of the float box. After refresh_target_count_max arrivals it faces
 * the player's character, spins in prepare_attack, then chases the character in attack_player.
 * Reaching the character plays the spawner's burst, takes a second off the game timer and
 * deactivates the fish so the pool can reuse it; enough touches, or force_attack_cancelled, shrink
 * it away instead. move_target carries the visible fish and look_target marks where it heads.
 */
using UnityEngine;

public class place_field_045_fish_object : MonoBehaviour
{
    public Mesh[] meshes;
    
    public GameObject move_target;

    public GameObject look_target;

    public GameObject mesh_target;

    private BoxCollider _boxCollider;

    /// <summary>
    /// Lazily fetched because initialize can run on an object whose fields are not yet set; the
    /// pooled fish is still inactive then, so inactive objects are searched too.
    /// </summary>
    private BoxCollider boxCollider
    {
        get
        {
            if (_boxCollider == null)
                _boxCollider = GetComponentInChildren<BoxCollider>(true);
            return _boxCollider;
        }
    }

    private MeshFilter meshFilter;
    public float speed = 2.0f;

    /// <summary>
    /// Degrees per second for the spin in prepare_attack; the last 360 degrees of the spin slow
    /// down from this rate.
    /// </summary>
    public const float rotate_speed = 1200f;
    private float _rotate_speed;

    private state cur_state;

    private float refresh_target_count;

    public float refresh_target_count_max = 4.0f;

    private float total_rotation_amount = 1080f;

    private float current_rotation_amount;

    private float rot_time = 1.0f;

    private float initial_rot;
    private float target_rot;
    private float rot_time_count;

    Transform spawn_position;
    BoxCollider fish_float_box;

    public int touch_counts_to_explode;
    int touch_count;

    void Awake()
    {
        meshFilter = mesh_target.GetComponent<MeshFilter>();
        cur_state = state.swim;
    }

    /// <summary>
    /// The spawner calls this on a pooled, inactive fish; type indexes meshes, so it must lie
    /// within that array.
    /// </summary>
    public void initialize(int type, Transform fish_spawn_pos, BoxCollider fish_float_box)
    {
        //주어진 타입에 따라 메쉬 바꾸기
        cur_state = state.swim;

        // If the pooled object has never been active, Awake has not run yet; the SetActive call
        // below triggers it, and it sets swim again.
        if (meshFilter == null)
            meshFilter = mesh_target.GetComponent<MeshFilter>();

        meshFilter.mesh = meshes[type];

        
        move_target.transform.position = fish_spawn_pos.position;
        move_target.transform.localScale = Vector3.one;
        //초기 위치 설정

        this.fish_float_box = fish_float_box;

        refresh_target_count = 0.0f;
        touch_count = 0;
        refresh_target_pos();

        boxCollider.enabled = true;

        gameObject.SetActive(true);



    }

    void Update()
    {
        switch (cur_state)
        {
            case state.swim:
                update_swim();
                break;
            case state.prepare_attack:
                update_prepare_attack();
                break;
            case state.look_player:
                update_look_player();
                break;
            case state.attack_player:
                update_attack_player();
                break;
            case state.attack_cancelled:
                update_attack_cancelled();
                break;
            default:
                break;

        }
    }

    void update_swim()
    {
        // Unity's Vector3 comparison is approximate, and the snap below makes the two positions
        // equal once the fish is within 0.1.
        if (look_target.transform.position != move_target.transform.position)
        {
            Vector3 calibrated = look_target.transform.position;
            // Giving the target the fish's own z makes LookAt turn the fish only within its z
            // plane.
            calibrated.z = move_target.transform.position.z;
            move_target.transform.LookAt(calibrated);

            
            if(Vector3.Distance(move_target.transform.position, look_target.transform.position) <= 0.1f)
            {
                move_target.transform.position = look_target.transform.position;
                
            } else
            {
                // The fish moves a fraction of the remaining gap each frame: with speed 2 and a
                // 0.016 s frame that is 3.2 percent, so it slows as it nears the point.
                move_target.transform.position = Vector3.Lerp(
                    move_target.transform.position
                    , look_target.transform.position
                    , Time.deltaTime * speed);
            }
        }
        else
        {
            refresh_target_pos();

            refresh_target_count++;
            if (refresh_target_count >= refresh_target_count_max)
            {
                current_rotation_amount = 0f;
                _rotate_speed = rotate_speed;

                move_target.transform.LookAt(z_aligned_lookat( anim.ins.character.transform.position));

                cur_state = state.prepare_attack;

            }
        }
    }

    void update_prepare_attack()
    {
        // Degrees still to spin out of 1080. While more than 360 remain the speed stays at 1200.
        // After that it is scaled by remaining/360, so 180 left gives 600 degrees per second. The
        // attack starts once 1 degree or less is left.
        float _cur_rot_amount = total_rotation_amount - current_rotation_amount;

        if (_cur_rot_amount <= 360f)
        {
            _rotate_speed = rotate_speed * (_cur_rot_amount / 360f);

            if (_cur_rot_amount <= 1f)
                cur_state = state.attack_player;

        }

        float _cur_rot = _rotate_speed * Time.deltaTime;
        move_target.transform.Rotate(new Vector3(_cur_rot, 0f, 0f));
        current_rotation_amount += _cur_rot;
    }

    float angle_between_points(Vector2 p1, Vector2 p2)
    {
        // Angle from p1 to p2 in degrees, shifted into 0 to 360: p2 straight below p1 gives -90,
        // returned as 270.
        float angle = Mathf.Atan2(p2.y - p1.y, p2.x - p1.x) * Mathf.Rad2Deg;

        if (angle < 0)
        { angle += 360; }

        return angle;
    }

    Vector3 z_aligned_lookat(Vector3 target)
    {
        return new Vector3(target.x, target.y, move_target.transform.position.z);
    }

    void update_look_player()
    {

        // Swings look_target one degree per frame around the fish about the world z axis. The fish
        // attacks once its x angle is within 5 degrees of target_rot.
        look_target.transform.RotateAround(move_target.transform.position, Vector3.forward, 1f);
        rot_time_count += Time.deltaTime;
        move_target.transform.LookAt(look_target.transform);


        Debug.Log("Move Target Angle : " + move_target.transform.localEulerAngles.x + ", target_rot : " + target_rot);
        if (Mathf.Abs(move_target.transform.localEulerAngles.x - target_rot) <= 5f)
            cur_state = state.attack_player;
    }
    

    void update_attack_player()
    {
        // The fish faces the character in its own z plane but lerps toward the character's full
        // position, so the 0.5 reach is measured in 3D.
        Vector3 calibrated = anim.ins.character.transform.position;
        calibrated.z = move_target.transform.position.z;

        move_target.transform.LookAt(calibrated);

        if (Vector3.Distance(move_target.transform.position, anim.ins.character.transform.position) <= 0.5f)
        {
            gameObject.GetComponentInParent<place_field_045_fish_spawner>().Play_Particle();
            sound.ins.Play_Sfx("sfx_wind_burn");

            game.ins.time_left -= 1f;
            gameObject.SetActive(false);
            boxCollider.enabled = false;
        } else
        {
            move_target.transform.position = Vector3.Lerp(
                move_target.transform.position
                , anim.ins.character.transform.position
                , Time.deltaTime * speed);
        }
    }
    void refresh_target_pos()
    {
        look_target.transform.position = next_target_pos;
    }

    Vector3 next_target_pos
    {
        get
        {
            Vector3 _v = new Vector3();
            Bounds _box = fish_float_box.bounds;
            Vector3 _b_min = fish_float_box.bounds.min;

            _v = new Vector3(
                Random.Range(_b_min.x, fish_float_box.bounds.max.x),
                Random.Range(fish_float_box.bounds.min.y, fish_float_box.bounds.max.y),
                Random.Range(fish_float_box.bounds.min.z, fish_float_box.bounds.max.z));

            return _v;
        }
    }

    public void onTouched()
    {
        touch_count++;
        // With touch_counts_to_explode at 0 or 1 the first touch already cancels; until then each
        // touch sends the fish to a new random point.
        if (touch_count >= touch_counts_to_explode)
        {
            cur_state = state.attack_cancelled;
            boxCollider.enabled = false;
        }
        else
        {
            refresh_target_pos();
        }
    }

    public void force_attack_cancelled()
    {
        cur_state = state.attack_cancelled;
    }

    void update_attack_cancelled()
    {
        // The fish shrinks 20 percent per frame: from scale 1 it falls below 0.05 on the 14th
        // frame (0.8^14 is about 0.044). Then it goes back to the pool.
        move_target.transform.localScale *= 0.8f;
        if (move_target.transform.localScale.x < 0.05f)
        {
            move_target.transform.localScale = Vector3.zero;
            gameObject.SetActive(false);
        }
        
    }

    enum state
    {
        swim,
        prepare_attack,
        look_player,
        attack_player,
        attack_cancelled
    }
}
