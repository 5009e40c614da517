using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;
public class BoxManager : MonoBehaviour
{
    List<Pushable> BoxesInWorld;
    // Start is called before the first frame update
    void Start()
    {
        // Only Pushables present when this starts are collected; any created later are not reset.
        BoxesInWorld = new List<Pushable>();
        foreach (Pushable BoxObj in FindObjectsOfType(typeof(Pushable)))
        {
            BoxesInWorld.Add(BoxObj);
        }

        Debug.Log(BoxesInWorld.Count);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Resets every collected box at once, in list order.
    /// </summary>
    public virtual void ResetAllBoxs()
    {
        foreach(var sbox in BoxesInWorld)
        {
            sbox.ResetPushable();
        }
    }
}
