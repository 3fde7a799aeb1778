/*
 * Turns on fish zones as play reaches their depth and respawns the ones already active;
 * ActivateZones only ever enables zones, so a zone stays on once reached.
 */
using UnityEngine;

public class FishZoneActivator : MonoBehaviour
{
    public static FishZoneActivator instance;
    [SerializeField]
    private FishZone[] listOfZones;
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void RespawnActiveZones()
    {
        foreach(FishZone fz in listOfZones)
        {
            if (fz.gameObject.activeInHierarchy)
            {
                fz.Respawn();
            }
        }
    }

    public void ActivateZones(float depth)
    {
        // The depth is negated; for example, depth -45 gives 45, which enables every zone with
        // minDepth 45 or less.
        float reachedDepth = depth * -1;
        foreach(FishZone fz in listOfZones)
        {
            if(reachedDepth >= fz.minDepth)
            {
                fz.gameObject.SetActive(true);
            }
        }
    }
}
