// Small working replacement for the SWS waypoint mover (splineMove, navMove), not SWS itself: straight
// segments between waypoints at a set speed, facing the way it goes. Written from the scripts' calls.
using DG.Tweening;
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5;
		public Tween tween;

		/// <summary>Makes the tween that moves this object along the path, starting at its first waypoint.</summary>
		public void StartMove()
		{
			float length = 0;
			for (int i = 1; i < waypoints.Length; i++)
				length += Vector3.Distance(waypoints[i - 1], waypoints[i]);
			tween = new Tween(this, length / speed, (from, to) => Place(to * speed));
			Place(0);
		}

		void Place(float distance)
		{
			int i = 1;
			while (i < waypoints.Length - 1 && distance > Vector3.Distance(waypoints[i - 1], waypoints[i]))
				distance -= Vector3.Distance(waypoints[i - 1], waypoints[i++]);
			var direction = waypoints[i] - waypoints[i - 1];
			transform.position = waypoints[i - 1] + direction.normalized * Mathf.Clamp(distance, 0, direction.magnitude);
			transform.rotation = Quaternion.LookRotation(direction);
		}

		/// <summary>0 holds the walker until Resume; more holds it for that many seconds.</summary>
		public void Pause(float seconds = 0)
		{
			tween.playing = false;
			if (seconds > 0)
				Invoke("Resume", seconds);
		}

		public void Resume() => tween.playing = !tween.complete;
	}

	public class navMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5;
		int next;
		bool stopped;

		/// <summary>Walks from waypoint to waypoint, round again after the last, until Stop.</summary>
		void Update()
		{
			if (stopped || waypoints == null || waypoints.Length == 0)
				return;
			var way = waypoints[next] - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude > step)
				transform.position += way.normalized * step;
			else
			{
				transform.position = waypoints[next];
				next = (next + 1) % waypoints.Length;
			}
		}

		public void Stop() => stopped = true;
	}
}
