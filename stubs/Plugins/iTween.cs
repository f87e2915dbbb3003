// Stands in for the iTween plug-in: MoveTo and ColorTo.
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens end at once: the end value is applied and "oncomplete" is sent to "oncompletetarget"
/// (or the tweened object).
/// </summary>
public static class iTween
{
    public enum EaseType
    {
        easeOutExpo
    }

    public enum LoopType
    {
        pingPong
    }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.transform.position = (Vector3)args["position"];
        Complete(target, args);
    }

    public static void ColorTo(GameObject target, Color color, float time)
    {
        ColorTo(target, Hash("color", color, "time", time));
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        Renderer renderer = target.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.material.color = (Color)args["color"];
        }
        Complete(target, args);
    }

    private static void Complete(GameObject target, Hashtable args)
    {
        string method = args["oncomplete"] as string;
        if (method != null)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject;
            (receiver ?? target).SendMessage(method);
        }
    }
}
