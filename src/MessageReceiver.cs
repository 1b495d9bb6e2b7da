using System.Collections;
using SWS;
using UnityEngine;

/*
 * This class contains some methodes which get called from navMove
 */
public class MessageReceiver : MonoBehaviour
{
    // Method for testing
    private void MyMethod()
    {
    }

    // Logging some text
    private void PrintText(string text)
    {
        Debug.Log(text);
    }

    // rotate the quad to show the rotation
    private void RotateSprite(float newRot)
    {
        // Only the y Euler angle changes, while x and z are kept.
        Vector3 rotation = transform.eulerAngles;
        rotation.y = newRot;
        transform.eulerAngles = rotation;
    }

    /// <summary>
    /// Leaves the path to walk to target with the NavMeshAgent, waits 4 seconds there, then resumes
    /// the path at speed 1.5. target must be a GameObject or the cast throws.
    /// </summary>
    IEnumerator SetDestination(Object target)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        navMove myMove = GetComponent<navMove>();
        GameObject tar = (GameObject) target;

        // pause path movement and set speed
        myMove.Pause (false);
		myMove.ChangeSpeed (4);
        // tell navMeshAgent to pathfind to target
        agent.SetDestination(tar.transform.position);

        // wait some frames because pathpending do not update instantly
        while (agent.pathPending)
        {
            yield return null;
        }

        // update remain distance with udpate agend remaining distance
        float remain = agent.remainingDistance;
        // While we haven't reached the target: store current remaining distance, wait a
        // frame, and compare if remaining distance changed
        while (remain == Mathf.Infinity || remain - agent.stoppingDistance > Mathf.Epsilon ||
               agent.pathStatus != NavMeshPathStatus.PathComplete)
        {
            remain = agent.remainingDistance;
            yield return null;
        }
        // Pause at the target before the path continues.
        yield return new WaitForSeconds(4);
		myMove.ChangeSpeed (1.5f);
        // reached target destination: continue pathing
        myMove.Resume();
    }

    /// <summary>
    /// Shows target for 6 seconds and then hides it. target must be a GameObject or the cast
    /// throws.
    /// </summary>
    IEnumerator ActivateForTime(Object target)
    {
        GameObject tar = (GameObject)target;
        tar.SetActive (true);

        yield return new WaitForSeconds(6);
        tar.SetActive (false);
    }
}
