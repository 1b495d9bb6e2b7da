using Holoville.HOTween;
using SWS;
using UnityEngine;

/*
 * This is an example for how to customize the default input 
 * of a paused splineMove
 */
public class CameraInputDemo : MonoBehaviour
{
    public string infoText = "Welcome to this customized input example";

    private splineMove myMove;

    private void Start()
    {
        // StartMove then Pause leaves a created but halted tween, which Update resumes with the up
        // arrow.
        myMove = gameObject.GetComponent<splineMove>();
        myMove.StartMove();
        myMove.Pause();
    }

    private void Update()
    {
        if (myMove.tween != null && myMove.tween.isPaused)
        {
            // arrow map to resume the tween
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                myMove.Resume();
            }
        }
    }

    // little gui for big infos about what to do
    private void OnGUI()
    {
        // The info box also shows before the tween exists, not only while it is paused.
        if (myMove.tween == null || myMove.tween.isPaused)
        {
            GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
            Rect r = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
            GUI.Label(r, infoText);
        }
    }

    /// <summary>
    /// Replaces the text shown in the info box.
    /// </summary>
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
