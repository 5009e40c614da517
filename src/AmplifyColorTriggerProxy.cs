/*
 * Tiny kinematic trigger sphere that snaps to its Reference transform every LateUpdate, so 3D
 * volumes receive trigger events for wherever that reference is.
 */
using UnityEngine;

[RequireComponent( typeof( Rigidbody ) ), RequireComponent( typeof( SphereCollider ) ), AddComponentMenu( "" )]
public class AmplifyColorTriggerProxy : AmplifyColorTriggerProxyBase
{
	private SphereCollider sphereCollider;
	private Rigidbody rigidBody;

	void Start()
	{
		sphereCollider = GetComponent<SphereCollider>();
		// A near-zero radius makes the proxy behave as a point.
		sphereCollider.radius = 0.01f;
		sphereCollider.isTrigger = true;

		rigidBody = GetComponent<Rigidbody>();
		rigidBody.useGravity = false;
		rigidBody.isKinematic = true;
	}

	void LateUpdate()
	{
		this.transform.position = Reference.position;
		this.transform.rotation = Reference.rotation;
	}
}
