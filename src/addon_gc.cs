/*
 * Runs asset cleanup from two countdown timers checked every frame, and resets both timers and the
 * fish counter after each run. Cleanup either saves the player and unloads unused assets, or, when
 * a memory logger is attached, writes profiler snapshots before and after the unload.
 */
using UnityEngine;

using System.Collections;

public class addon_gc : MonoBehaviour {

    private const float TIME_REFRESH_MAX = 900f;
    private const float time_refresh_min = 300f;

    public GarlicMemoryLogger memoryLogger;

    [HideInInspector]
    public int fish_num;

    private float time_now;
    private float time_min;

    public addon_gc()
    {
    }

    private void Update()
    {
        // Both timers start at 0, so cleanup runs on the first frame. After that it runs once 300
        // s have passed if fish_num is above 20, or else once the 900 s timer has also run out.
        if ((time_min <= 0f && fish_num > 20) || (time_now <= 0f && time_min <= 0f))
        {
            GC();
            time_now = TIME_REFRESH_MAX;
            time_min = time_refresh_min;
            fish_num = 0;
        }
        else
        {
            time_now -= Time.deltaTime;
            time_min -= Time.deltaTime;
        }
    }

    public void GC()
    {
        if (memoryLogger != null)
        {
            // In this branch the player is not saved; the unload runs with one-second pauses on
            // each side so the before and after snapshots are taken apart.
            StartCoroutine(GCCoroutine());
        }
        else
        {
            player.ins.Save();
            Resources.UnloadUnusedAssets();
        }
    }

    private IEnumerator GCCoroutine()
    {
        memoryLogger.SaveTextureMemoryProfilerFile("texMemoryBeforeGC");
        memoryLogger.SaveUnityObjectProfilerFile("unityObjectMemoryBeforeGC");
        yield return new WaitForSeconds(1f);

        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(1f);

        memoryLogger.SaveTextureMemoryProfilerFile("texMemoryAfterGC");
        memoryLogger.SaveUnityObjectProfilerFile("unityObjectMemoryAfterGC");
    }
}
