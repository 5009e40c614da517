// Stand-in for Amplify Color's base classes, a Unity asset that no registry serves. It keeps the
// colour-grading volumes that the camera stands in; no grading is rendered.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmplifyColorBase : MonoBehaviour
{
    public bool UseVolumes;
    public LayerMask VolumeCollisionMask = ~0;
    private readonly List<AmplifyColorVolumeBase> EnteredVolumes = new List<AmplifyColorVolumeBase>();

    // The last volume entered that the camera still stands in, or null.
    public AmplifyColorVolumeBase ActiveVolume => EnteredVolumes.Count == 0 ? null : EnteredVolumes[EnteredVolumes.Count - 1];

    // Creates the trigger proxies that follow this camera into 3D and 2D volumes.
    protected virtual void Start()
    {
        foreach (Type proxyType in new[] { typeof(AmplifyColorTriggerProxy), typeof(AmplifyColorTriggerProxy2D) })
        {
            var proxy = (AmplifyColorTriggerProxyBase)new GameObject(proxyType.Name).AddComponent(proxyType);
            proxy.Reference = transform;
            proxy.OwnerEffect = this;
        }
    }

    public void EnterVolume(AmplifyColorVolumeBase volume)
    {
        EnteredVolumes.Remove(volume);
        EnteredVolumes.Add(volume);
    }

    public void ExitVolume(AmplifyColorVolumeBase volume) => EnteredVolumes.Remove(volume);
}

public class AmplifyColorVolumeBase : MonoBehaviour { }

public class AmplifyColorRenderMaskBase : MonoBehaviour { }
