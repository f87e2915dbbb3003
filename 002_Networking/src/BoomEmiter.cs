/*
 * A MonoBehaviour with an Awake hook and a public Boom method, both empty.
 */
using UnityEngine;

public class BoomEmiter : MonoBehaviour
{
    protected void Awake()
    {

    }

    public void Boom()
    {

    }
}
