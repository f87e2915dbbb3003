/*
 * Spins this object about its own forward axis each frame, using RealTime timing.
 */
using UnityEngine;

public class LoadingCircle : MonoBehaviour
{
    private RealTime realTime;
    public float multiplier = 1f;

    protected void Awake()
    {
        this.realTime = new RealTime();
    }

    protected void Update()
    {
        // The angle is independentTime times multiplier, so a multiplier of 2 doubles the spin.
        base.transform.RotateAroundLocal(base.transform.forward, this.realTime.independentTime * this.multiplier);
    }
}
