using SWS;
using UnityEngine;

/*
 * This class demonstrate the input controlled moving of the minimalMove component.
 */
public class PathInputDemo : MonoBehaviour
{
    /// <summary>
    /// Normalized 0..1 position along the path, driven by input instead of the paused tween.
    /// </summary>
    public float progress;
    public float speedMultiplier = 10f;

    private minimalMove move;
    private Animator animator;

    /*
     * A more customizable way to get controll over the minimalMove feature.
     * 
     * Note: Nonstop using of the controll buttons will slow down the performance of
     * the minimalMove component. 
     */
    private void Start()
    {
        animator = GetComponent<Animator>();

        // get minimalMove component
        move = GetComponent<minimalMove>();
        // path move does not start automaticly. Use StartMove to start or
        // StartPath(100) to start at a specific waypoint
        move.StartMove();
        // When handling over minimalMove to the input control, it's a good behaviour to
        // pause the tween, or the object will run to the end worldposition of the waypointpath
        move.Pause();

        // progress of the tween object
        progress = 0f;
    }


    private void Update()
    {
        // With speedMultiplier 10 this gives 0.1 progress per second, so holding a key crosses the
        // whole path in 10 seconds.
        float newSpeed = speedMultiplier / 100f;

        // right/left controlls the wolrdposition
        if (Input.GetKey("right"))
        {
            // tween duration is allway 100f. To get a better controll, use progress as
            // object wich moving the component.
            progress += Time.deltaTime * newSpeed;
            // clamp progress, so no exception can occur
            progress = Mathf.Clamp01(progress);
            // alter object worldposition based on the progress
            transform.position = move.tween.GetPointOnPath(progress);

            // change orientation manually
            if (move.orientToPath == minimalMove.OrientToPathType.to3D)
            {
                // The look-ahead is at least 0.01 of the path, so the look target stays ahead of
                // the current point except where the clamp meets the path end.
                float lookAheadValue = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAheadValue)));
            }
        }

        if (Input.GetKey("left"))
        {
            // tween duration is allway 100f. To get a better controll, use progress as
            // object wich moving the component.
            progress -= Time.deltaTime * newSpeed;
            // clamp progress, so no exception can occur
            progress = Mathf.Clamp01(progress);
            // alter object worldposition based on the progress
            transform.position = move.tween.GetPointOnPath(progress);

            // change orientation manually
            if (move.orientToPath == minimalMove.OrientToPathType.to3D)
            {
                float lookAheadValue = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                // Negated so that moving left faces the object back along the path.
                lookAheadValue = -lookAheadValue;
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAheadValue)));
            }
        }

        // up/down controlls the orientation
        if (Input.GetKey("up"))
        {
            // tween duration is allway 100f. To get a better controll, use progress as
            // object wich moving the component.
            progress += Time.deltaTime * newSpeed;
            // clamp progress, so no exception can occur
            progress = Mathf.Clamp01(progress);
            // alter object worldposition based on the progress
            transform.position = move.tween.GetPointOnPath(progress);

            // change orientation manually
            if (move.orientToPath == minimalMove.OrientToPathType.to3D)
            {
                // change orientation manually
                transform.Rotate(0f, Time.deltaTime, 0f);

                float lookAheadValue = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAheadValue)));
            }
        }

        if (Input.GetKey("down"))
        {
            // tween duration is allway 100f. To get a better controll, use progress as
            // object wich moving the component.
            progress += Time.deltaTime * newSpeed;
            // clamp progress, so no exception can occur
            progress = Mathf.Clamp01(progress);
            // alter object worldposition based on the progress
            transform.position = move.tween.GetPointOnPath(progress);

            // change orientation manually
            if (move.orientToPath == minimalMove.OrientToPathType.to3D)
            {
                // change orientation manually
                transform.Rotate(0f, -Time.deltaTime, 0f);

                float lookAheadValue = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
                transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + lookAheadValue)));
            }
        }

        // The walk animation plays only for left or right and only strictly inside the path. At
        // either end the speed drops to 0.
        if (Input.GetKey("right") || Input.GetKey("left"))
        {
            //walk animation
            if (progress != 0f && progress != 1f)
            {
                // Feeds the component's speed into the animator, not newSpeed.
                animator.SetFloat("Speed", move.speed);
            }
            else
            {
                animator.SetFloat("Speed", 0f);
            }
        }
        else
        {
            animator.SetFloat("Speed", 0f);
        }
    }
}
