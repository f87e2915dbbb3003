using UnityEngine;
/// <summary>
/// Measures real elapsed time, unaffected by Game.Pause setting timeScale to 0.
/// </summary>
public class RealTime
{
    private float time;

    public RealTime()
    {
        time = UnityEngine.Time.realtimeSinceStartup;
    }

    //Time in seconds since last user of this propery
    public float independentTime
    {
        get
        {
            // Each read returns seconds since the previous read and resets the mark.
            float Value = UnityEngine.Time.realtimeSinceStartup - time;
            time = UnityEngine.Time.realtimeSinceStartup;
            return Value;
        }
    }
}
