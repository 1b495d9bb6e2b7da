// Stand-in for the Simple Waypoint System movers (SWS): splineMove, minimalMove and navMove follow
// the scene's waypoints at speed. A waypoint may carry one message, a method name and a value, sent
// with SendMessage when the mover reaches it.
using Holoville.HOTween;
using UnityEngine;

namespace SWS
{
	public class Mover : MonoBehaviour
	{
		public Vector3[] waypoints;
		public string[] messages;
		public object[] values;
		public bool onStart;
		public float speed;
		public Tweener tween;
		protected int next;

		protected void Start ()
		{
			if (onStart)
				StartMove ();
		}

		public void StartMove ()
		{
			tween = new Tweener { path = waypoints };
			transform.position = waypoints[0];
			Reach (0);
		}

		protected void Reach (int waypoint)
		{
			next = waypoint + 1;
			if (messages != null && waypoint < messages.Length && messages[waypoint] != null)
				gameObject.SendMessage (messages[waypoint], values == null ? null : values[waypoint]);
		}

		protected void Update ()
		{
			if (tween != null && !tween.isPaused && next < waypoints.Length)
				Walk ();
		}

		protected virtual void Walk ()
		{
			for (float step = speed * Time.deltaTime; step > 0 && next < waypoints.Length;) {
				float d = (waypoints[next] - transform.position).magnitude;
				transform.position = Vector3.MoveTowards (transform.position, waypoints[next], step);
				if (d > step)
					return;
				step -= d;
				Reach (next);
			}
		}

		public void Pause ()
		{
			tween.isPaused = true;
		}

		public void Resume ()
		{
			tween.isPaused = false;
		}

		public void Stop ()
		{
			tween = null;
		}

		public void ChangeSpeed (float value)
		{
			speed = value;
		}

		public float getCurrentSpeed ()
		{
			return speed;
		}
	}

	public class splineMove : Mover
	{
	}

	public class minimalMove : Mover
	{
		public enum OrientToPathType { to3D }

		public OrientToPathType orientToPath;
		public float lookAhead;
	}

	// Walks from waypoint to waypoint with the object's NavMeshAgent.
	public class navMove : Mover
	{
		protected override void Walk ()
		{
			NavMeshAgent agent = GetComponent<NavMeshAgent> ();
			if ((agent.destination - waypoints[next]).magnitude > 0)
				agent.SetDestination (waypoints[next]);
			else if (!agent.pathPending && agent.remainingDistance == 0)
				Reach (next);
		}

		// The agent is left free, to take another destination.
		public void Pause (bool stopAgent)
		{
			Pause ();
		}

		public new void ChangeSpeed (float value)
		{
			speed = value;
			GetComponent<NavMeshAgent> ().speed = value;
		}
	}
}
