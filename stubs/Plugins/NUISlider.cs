// Stands in for the NUISlider slider plug-in.
using UnityEngine;

public class NUISlider : MonoBehaviour
{
    public float sliderValue;
}
