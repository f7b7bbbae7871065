// Stand-in of Unity 4's physics (UnityEngine): plain components that keep the values set on them.
// Nothing is simulated: a wheel's rpm and ground contact are whatever was set, rays hit nothing,
// and a path runs straight from start to target.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		public float angularDrag;

		/// <summary>A force over one fixed step changes the velocity (a kinematic body ignores it).</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public struct JointSpring
	{
		public float spring, damper;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public float rpm, motorTorque, brakeTorque, steerAngle, suspensionDistance, mass;
		public float radius = 0.5f;
		public bool isGrounded;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		/// <summary>The contact below the wheel while it is on the ground.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { point = transform.position - Vector3.up * radius };
			return isGrounded;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}
}
