// Stand-in for Unity's NavMeshAgent (Unity 5): walks straight to the destination, facing it, until stoppingDistance.
using System;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3 target;
		bool stopped;

		public bool hasPath { get; private set; }
		public Vector3 velocity { get; private set; }
		public Vector3 destination { get { return target; } set { SetDestination(value); } }

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			stopped = false;
			return true;
		}

		public void Stop()
		{
			stopped = true;
			velocity = Vector3.zero;
		}

		/// <summary>
		/// Unlike Unity, there is no pathfinding or acceleration: the agent moves at full speed
		/// along a straight line and turns instantly.
		/// </summary>
		internal void Move()
		{
			velocity = Vector3.zero;
			if (!isActiveAndEnabled || !hasPath || stopped) return;
			Vector3 d = target - transform.position;
			float dist = d.magnitude;
			if (dist <= stoppingDistance) return;
			Vector3 dir = d / dist;
			transform.position += dir * Math.Min(speed * Time.deltaTime, dist - stoppingDistance);
			velocity = dir * speed;
			Vector3 flat = new Vector3(d.x, 0f, d.z);
			if (flat.sqrMagnitude > 1E-08f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
