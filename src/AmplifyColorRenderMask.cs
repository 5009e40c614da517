/*
 * Render mask component that needs a Camera and an AmplifyColorEffect on the same object, and runs
 * in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent( typeof( Camera ) ), RequireComponent( typeof( AmplifyColorEffect ) ), AddComponentMenu( "Image Effects/Amplify Color Render Mask" )]
public class AmplifyColorRenderMask : AmplifyColorRenderMaskBase
{

}
