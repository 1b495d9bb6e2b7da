// Stand-in for HOTween (Holoville.HOTween): a property tween over time, and the path tween that the
// SWS movers hold.
using System.Collections;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear }

	public enum LoopType { Incremental }

	public class TweenParms
	{
		internal string property;
		internal Vector3 endValue;

		public TweenParms Prop (string propName, Vector3 endVal)
		{
			property = propName;
			endValue = endVal;
			return this;
		}

		public TweenParms Ease (EaseType easeType)
		{
			return this;
		}

		public TweenParms Loops (int loops, LoopType loopType)
		{
			return this;
		}
	}

	public class Tweener
	{
		public bool isPaused;
		internal Vector3[] path;

		// The point at fraction t of the path's length.
		public Vector3 GetPointOnPath (float t)
		{
			float left = 0;
			for (int i = 1; i < path.Length; i++)
				left += (path[i] - path[i - 1]).magnitude * t;
			for (int i = 1; i < path.Length; i++) {
				float d = (path[i] - path[i - 1]).magnitude;
				if (left <= d)
					return Vector3.MoveTowards (path[i - 1], path[i], left);
				left -= d;
			}
			return path[path.Length - 1];
		}
	}

	public static class HOTween
	{
		// Tweens a rotation property by Euler angles, linear and looped endlessly and incrementally:
		// all that its one caller asks.
		public static void To (object target, float duration, TweenParms parms)
		{
			Engine.StartCoroutine ((Component)target, Rotate (target, duration, parms));
		}

		static IEnumerator Rotate (object target, float duration, TweenParms parms)
		{
			var property = target.GetType ().GetProperty (parms.property);
			Vector3 from = ((Quaternion)property.GetValue (target)).eulerAngles;
			for (float time = 0; ; time += Time.deltaTime) {
				property.SetValue (target, Quaternion.Euler (from + (parms.endValue - from) * (time / duration)));
				yield return null;
			}
		}
	}
}
