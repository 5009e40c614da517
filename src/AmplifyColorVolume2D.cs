/*
 * 2D box trigger volume that passes 2D proxies entering and leaving it to each proxy's owning
 * effect. This happens only when that effect uses volumes and its collision mask includes this
 * volume's layer.
 */
using UnityEngine;

[ RequireComponent( typeof( BoxCollider2D ) ), AddComponentMenu( "Image Effects/Amplify Color Volume 2D" ) ]
public class AmplifyColorVolume2D : AmplifyColorVolumeBase
{
	void OnTriggerEnter2D( Collider2D other )
	{
		var proxy = other.GetComponent<AmplifyColorTriggerProxy2D>();
		if( ( proxy != null ) && ( proxy.OwnerEffect.UseVolumes ) && ( ( ( int ) proxy.OwnerEffect.VolumeCollisionMask & ( 1 << this.gameObject.layer ) ) != 0 ) )
		{
			proxy.OwnerEffect.EnterVolume( this );
		}
	}

	/// <summary>
	/// Exit applies the same proxy, UseVolumes and layer-mask checks as entry before calling
	/// ExitVolume.
	/// </summary>
	void OnTriggerExit2D( Collider2D other )
	{
		var proxy = other.GetComponent<AmplifyColorTriggerProxy2D>();
		if( ( proxy != null ) && ( proxy.OwnerEffect.UseVolumes ) && ( ( ( int ) proxy.OwnerEffect.VolumeCollisionMask & ( 1 << this.gameObject.layer ) ) != 0 ) )
		{
			proxy.OwnerEffect.ExitVolume( this );
		}
	}
}
