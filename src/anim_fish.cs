using UnityEngine;

/// <summary>
/// The hooked fish: its Animator, its water particles, and the rig (prefab) that holds the model
/// of the fish now on the line.
/// </summary>
public class anim_fish : MonoBehaviour
{
    public enum state
    {
        idle,
        auto_success,
        auto_fail,
        initiate_fight,
        fight,
        fight_success,
        fight_fail
    }

    public Animator myAnim;
    public ParticleSystem particle_water;
    public ParticleSystem particle_water_cam;
    /// <summary>
    /// The rig the fish model hangs on; pos_rod and pos_hit mark where rewards and shots start and
    /// land.
    /// </summary>
    public prefab_fish prefab;

    GameObject model;

    public void Anim_Play(state s)
    {
        myAnim.SetTrigger(s.ToString());
    }

    public float Anim_Length
    {
        get { return myAnim.GetCurrentAnimatorStateInfo(0).length; }
    }

    /// <summary>
    /// A tap jolts the fish without changing its state.
    /// </summary>
    public void Anim_Touch()
    {
        myAnim.SetTrigger("touch");
    }

    public void Play_Particle_Water(bool on)
    {
        if (on) particle_water.Play();
        else particle_water.Stop();
    }

    /// <summary>
    /// Puts the model Prefab/fish/&lt;fish name&gt; on the rig in place of the previous one.
    /// </summary>
    public void Set_Fish(data_fish_element fish)
    {
        UnSet_Fish();

        var source = Resources.Load(string.Format("Prefab/fish/{0}", fish.name), typeof(GameObject)) as GameObject;
        if (source == null) return;

        model = Instantiate(source);
        model.transform.SetParent(prefab.transform, false);
    }

    /// <summary>
    /// Only the model goes; the rig stays, so pos_rod is still valid for rewards paid after this.
    /// </summary>
    public void UnSet_Fish()
    {
        if (model != null)
        {
            Destroy(model);
            model = null;
        }
    }
}
