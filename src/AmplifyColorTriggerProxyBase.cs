/*
 * Data shared by both trigger proxies: the transform followed and the owning effect.
 */
using UnityEngine;

[ AddComponentMenu( "" ) ]
public class AmplifyColorTriggerProxyBase : MonoBehaviour
{
	public Transform Reference;
	public AmplifyColorBase OwnerEffect;
}
