/*
 * Box trigger volume that reports 3D trigger proxies entering and leaving it to each proxy's
 * owning effect. A report is made only when that effect has UseVolumes set and its collision mask
 * includes this volume's layer.
 */
using UnityEngine;

[ RequireComponent( typeof( BoxCollider ) ), AddComponentMenu( "Image Effects/Amplify Color Volume" ) ]
public class AmplifyColorVolume : AmplifyColorVolumeBase
{
	void OnTriggerEnter( Collider other )
	{
		var proxy = other.GetComponent<AmplifyColorTriggerProxy>();
		// Layer test example: a volume on layer 8 passes only if bit value 256 (1 << 8) is set in
		// the mask.
		if( ( proxy != null ) && ( proxy.OwnerEffect.UseVolumes ) && ( ( ( int ) proxy.OwnerEffect.VolumeCollisionMask & ( 1 << this.gameObject.layer ) ) != 0 ) )
		{
			proxy.OwnerEffect.EnterVolume( this );
		}
	}

	void OnTriggerExit( Collider other )
	{
		var proxy = other.GetComponent<AmplifyColorTriggerProxy>();
		if( ( proxy != null ) && ( proxy.OwnerEffect.UseVolumes ) && ( ( ( int ) proxy.OwnerEffect.VolumeCollisionMask & ( 1 << this.gameObject.layer ) ) != 0 ) )
		{
			proxy.OwnerEffect.ExitVolume( this );
		}
	}
}
