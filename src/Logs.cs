/*
 * Static logger that joins its arguments with ", " into one message, writing "null" for null
 * entries, and sends it to the Unity console. Each level method first compares its own level with
 * the shared m_Level threshold. Debug is switched only by its own flag. Warning and Error add a
 * text prefix, and Error also hands the joined text to SDKUtilsWrap.SdkLogError.
 */
using UnityEngine;
using System.Text;

public class Logs
{
    /// <summary>
    /// Gates Debug only; Debug output ignores m_Level entirely.
    /// </summary>
    public static bool m_enableDebug = false;

    public enum Level
    {
        Info = 1,
        Log = 2,
        Warning = 3,
        Error = 4,
    }

    /// <summary>
    /// A method prints only when its level is at or above this threshold. With the default Log,
    /// Info calls return early while Log, Warning and Error print; setting Warning would also drop
    /// Log.
    /// </summary>
    public static Level m_Level = Level.Log;

    public Logs()
    {
    }

    public static void Debug(params object[] msgs)
    {
	    if (!m_enableDebug) {
		    return;
		}
        StringBuilder builder = new StringBuilder();

        int i = 0;
        foreach (var obj in msgs)
        {
            // Puts a separator before every element but the first, so ("a", null, 3) becomes "a,
            // null, 3".
            if (i != 0)
            {
                builder.Append(", ");
            }
            if (obj == null)
            {
                builder.Append("null");
            }
            else
            {
                builder.Append(obj.ToString());
            }
            ++i;
        }
        UnityEngine.Debug.Log(builder.ToString());
    }

    public static void Info(params object[] msgs)
    {
        if (m_Level > Level.Info)
        {
            return;
        }

        StringBuilder builder = new StringBuilder();

        int i = 0;
        foreach (var obj in msgs)
        {
            if (i != 0)
            {
                builder.Append(", ");
            }
            if (obj == null)
            {
                builder.Append("null");
            }
            else
            {
                builder.Append(obj.ToString());
            }
            ++i;
        }
        UnityEngine.Debug.Log(builder.ToString());
    }

    public static void Log(params object[] msgs)
    {
        if (m_Level > Level.Log)
        {
            return;
        }

        StringBuilder builder = new StringBuilder();
        int i = 0;
        foreach (var obj in msgs)
        {
            if (i != 0)
            {
                builder.Append(", ");
            }
            if (obj == null)
            {
                builder.Append("null");
            }
            else
            {
                builder.Append(obj.ToString());
            }
            ++i;
        }
        UnityEngine.Debug.Log(builder.ToString());
    }

    public static void Warning(params object[] msgs)
    {
        if (m_Level > Level.Warning)
        {
            return;
        }

        StringBuilder builder = new StringBuilder();
        int i = 0;
        foreach (var obj in msgs)
        {
            if (i != 0)
            {
                builder.Append(", ");
            }
            if (obj == null)
            {
                builder.Append("null");
            }
            else
            {
                builder.Append(obj.ToString());
            }
            ++i;
        }
        // Still written through Debug.Log rather than a warning call, so this prefix is the only
        // marker.
        UnityEngine.Debug.Log("~~## Warning ##~~" + builder.ToString());
    }

    public static void Error(params object[] msgs)
    {
        // Error is the highest defined value, so this passes for every named level; only a value
        // cast above 4 suppresses it.
        if (m_Level > Level.Error)
        {
            return;
        }

        StringBuilder builder = new StringBuilder();
        int i = 0;
        foreach (var obj in msgs)
        {
            if (i != 0)
            {
                builder.Append(", ");
            }
            if (obj == null)
            {
                builder.Append("null");
            }
            else
            {
                builder.Append(obj.ToString());
            }
            ++i;
        }
        UnityEngine.Debug.Log("~~## ERROR ##~~" + builder.ToString());
        // The SDK receives the joined text without the console prefix.
        SDKUtilsWrap.SdkLogError("logerror", builder.ToString());
    }
}
