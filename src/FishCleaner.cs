using UnityEngine;

/// <summary>
/// Once MoveScript reports the hook at its depth, removes the fish deeper than that throw.
/// </summary>
public class FishCleaner : MonoBehaviour {

    public static bool CanClean;

    void Update()
    {
        if (CanClean)
        {
            FishController.instance.CleanTheUnreachedZone(MoveScript.instance.GetThrowDepth());
            CanClean = false;
        }
    }
}
