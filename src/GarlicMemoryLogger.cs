using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Debug memory snapshots: a small text file per call under persistentDataPath/memory_log.
/// </summary>
public class GarlicMemoryLogger : MonoBehaviour
{
    public void SaveTextureMemoryProfilerFile(string fileTag)
    {
        Write(fileTag, string.Format("managed heap bytes: {0}", System.GC.GetTotalMemory(false)));
    }

    public void SaveUnityObjectProfilerFile(string fileTag)
    {
        Write(fileTag, string.Format("collections gen0/gen1/gen2: {0}/{1}/{2}",
            System.GC.CollectionCount(0), System.GC.CollectionCount(1), System.GC.CollectionCount(2)));
    }

    void Write(string fileTag, string text)
    {
        string dir = Path.Combine(Application.persistentDataPath, "memory_log");
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, string.Format("{0}_{1:yyyyMMdd_HHmmss}.txt", fileTag, DateTime.Now));
        File.WriteAllText(file, text);
    }
}
