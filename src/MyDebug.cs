/*
 * Wraps Unity logging so messages are written only when Main.ins exists and its
 * BuildOptions.Debug_Log is true; otherwise they are dropped.
 */
using UnityEngine;

public class MyDebug
{
    public static void Log(string s)
    {
        if (Main.ins != null)
        {

            if (Main.ins.BuildOptions.Debug_Log == true)
            {
                Debug.Log(s);
            }
        }

    }

    public static void Log(object obj)
    {
        // The text is built with ToString even when logging is off.
        Log(obj.ToString());
    }
    

    public static void print(string s)
    {
        if (Main.ins != null)
        {
            if (Main.ins.BuildOptions.Debug_Log == true)
            {
                MonoBehaviour.print(s);
            }
        }

    }

    public static void print(object obj)
    {
        print(obj.ToString());
    }
}
