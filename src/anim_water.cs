/*
 * Scrolls a row of water transforms along +x while the player's ship moves, wrapping each piece
 * that passes a limit to the back of the row, and switches the shared material of the water
 * renderers for the chosen quality.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class anim_water : MonoBehaviour
{
    public List<Transform> waters;
    /// <summary>
    /// Cached once in Awake, so pieces added to waters later are not moved.
    /// </summary>
    int waters_cnt;
    public float speed;
    public float water_offset;

    public enum Quality
    {
        high,
        low
    }

    public Material mat_low;
    public Material mat_high;
    public List<SkinnedMeshRenderer> waters_renderer;

    void Awake()
    {
        waters_cnt = waters.Count;
        Reset();
    }
    /// <summary>
    /// Places piece i at x = water_offset * (1 - i); with an offset of 10 and three pieces they sit
    /// at 10, 0 and -10.
    /// </summary>
    void Reset()
    {
        Vector3 offset = Vector3.right * water_offset;

        for (int i = 0; i < waters_cnt; i++)
            waters[i].position = Vector3.zero + offset - offset * i;
    }

    void Update()
    {
        if (!player.isLoaded)
            return;

        if (player.ins.ship.moving)
        {
            Vector3 velocity = Vector3.right * speed * Time.deltaTime;

            for (int i = 0; i < waters_cnt; i++)
                waters[i].position += velocity;

            // A piece beyond 1.5 times the offset jumps one offset behind the lowest-x piece; with
            // an offset of 10, a piece at 15.2 moves to that lowest x minus 10.
            for (int i = 0; i < waters_cnt; i++)
                if (waters[i].position.x > water_offset * 1.5f)
                {
                    Vector3 first = waters.OrderBy(water => water.position.x).Select(water => water.position).First();
                    waters[i].position = first - Vector3.right * water_offset;
                }
        }
    }


    /// <summary>
    /// Assigning sharedMaterial sets the material asset itself rather than creating a material
    /// instance for each renderer.
    /// </summary>
    public void Set_Quality(Quality quality)
    {
        int cnt = waters_renderer.Count;

        switch (quality)
        {
            case Quality.low:
                for (int i = 0; i < cnt; i++)
                    waters_renderer[i].sharedMaterial = mat_low;
                break;
            case Quality.high:
                for (int i = 0; i < cnt; i++)
                    waters_renderer[i].sharedMaterial = mat_high;
                break;
        }
    }


}
