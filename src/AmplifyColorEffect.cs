/*
 * Sealed Amplify Color effect component that also runs in edit mode and the scene view.
 */
using UnityEngine;

[ImageEffectAllowedInSceneView, ImageEffectTransformsToLDR, ExecuteInEditMode, AddComponentMenu( "Image Effects/Amplify Color" )]
public sealed class AmplifyColorEffect : AmplifyColorBase
{

}
