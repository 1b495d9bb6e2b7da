using Holoville.HOTween;
using UnityEngine;

/*
 * This customized class only helps to demonstrate the navigation next to 
 * each other and with rotation
 */
public class RotationHelper : MonoBehaviour
{
    public float duration;
    public int rotation;

    //This component is not important for SplineMove.
    private void Start()
    {
        // Loops(-1) repeats forever, and Incremental continues each cycle from the previous end
        // instead of restarting.
        HOTween.To(transform, duration, new TweenParms().Prop("rotation", new Vector3(rotation, 0f, 0f)).Ease(EaseType.Linear).Loops(-1, LoopType.Incremental));
    }
}
