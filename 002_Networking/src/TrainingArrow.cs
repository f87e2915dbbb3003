/*
 * Fades the object's colour to transparent grey and back endlessly with an iTween ping-pong, each
 * leg lasting timeToAnim seconds.
 */
using UnityEngine;

public class TrainingArrow : MonoBehaviour
{
    public float timeToAnim = 1f;
    private Color transparentWhite = new Color(0.5f, 0.5f, 0.5f, 0f);

    private void Start()
    {
        iTween.ColorTo(
            gameObject,
            iTween.Hash("color", transparentWhite, "time", timeToAnim, "looptype", iTween.LoopType.pingPong));
    }
}
