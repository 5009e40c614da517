/*
 * 2D counterpart of the trigger proxy: a tiny kinematic trigger circle that copies its Reference
 * position and rotation every LateUpdate, so 2D volumes detect it.
 */
using UnityEngine;

[RequireComponent( typeof( Rigidbody2D ) ), RequireComponent( typeof( CircleCollider2D ) ), AddComponentMenu( "" )]
public class AmplifyColorTriggerProxy2D : AmplifyColorTriggerProxyBase
{
	private CircleCollider2D circleCollider;
	private Rigidbody2D rigidBody;

	void Start()
	{
		circleCollider = GetComponent<CircleCollider2D>();
		circleCollider.radius = 0.01f;
		circleCollider.isTrigger = true;

		rigidBody = GetComponent<Rigidbody2D>();
		// Zero gravity scale plus kinematic stops physics from moving the body, leaving LateUpdate
		// alone to place it.
		rigidBody.gravityScale = 0;
		rigidBody.isKinematic = true;
	}

	void LateUpdate()
	{
		this.transform.position = Reference.position;
		this.transform.rotation = Reference.rotation;
	}
}
