// Stand-in for the Unity engine (UnityEngine): NavMeshAgent (Unity 4); walks in a straight line to its destination at its speed.
using System;

namespace UnityEngine
{
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updatePosition = true;
		public bool updateRotation = true;
		public bool autoTraverseOffMeshLink = true;

		Vector3 target;
		Vector3 agentPosition;
		Vector3 currentVelocity;
		bool placed;
		bool walking;
		bool hasTarget;

		public Vector3 destination { get { return target; } set { SetDestination(value); } }
		public Vector3 velocity { get { return currentVelocity; } }
		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasTarget = true;
			walking = true;
			return true;
		}

		public void Stop()
		{
			walking = false;
			currentVelocity = Vector3.zero;
		}

		public void Resume()
		{
			walking = hasTarget;
		}

		void Update()
		{
			if (updatePosition || !placed)
			{
				agentPosition = transform.position;
				placed = true;
			}
			float dt = Time.deltaTime;
			if (!walking || dt <= 0f || Vector3.Distance(agentPosition, target) <= Math.Max(stoppingDistance, 1e-4f))
			{
				currentVelocity = Vector3.zero;
				return;
			}
			Vector3 next = Vector3.MoveTowards(agentPosition, target, speed * dt);
			currentVelocity = (next - agentPosition) / dt;
			agentPosition = next;
			if (updatePosition)
				transform.position = next;
			if (updateRotation && (currentVelocity.x != 0f || currentVelocity.z != 0f))
				transform.rotation = Quaternion.Euler(0f, (float)Math.Atan2(currentVelocity.x, currentVelocity.z) * Mathf.Rad2Deg, 0f);
		}
	}
}
