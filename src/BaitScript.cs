using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the bait (the hook's first child). Holds the money and the catch of the current cast, and
/// hooks each fish it touches while the hook reels up, until maxCatch.
/// </summary>
public class BaitScript : MonoBehaviour {

    public int earnings;
    public int totalEarningSingleCatch;
    public int catchCount;
    public int maxCatch;
    public int earnPerMin;
    public List<GameObject> Catched = new List<GameObject>();

    private MoveScript moveScript;

    void Awake()
    {
        // The same keys as SaveData and ButtonScript; a first game catches one fish and earns one
        // per minute away.
        this.maxCatch = (int)PlayerPrefs.GetFloat("StrengthValue", 1);
        this.earnPerMin = (int)PlayerPrefs.GetFloat("EarnPerMinValue", 1);
    }

    void Start()
    {
        this.moveScript = this.transform.parent.GetComponent<MoveScript>();
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        FishScript fish = otherCollider.gameObject.GetComponent<FishScript>();
        if (fish != null && !fish.baited
            && moveScript.HOOK_STATE == "caughting"
            && catchCount < maxCatch)
        {
            fish.baited = true;
            Catched.Add(fish.gameObject);
            catchCount++;
            totalEarningSingleCatch += fish.price;

            // MoveScript lets these joints go when the hook is back at the surface.
            HingeJoint2D joint = this.gameObject.AddComponent<HingeJoint2D>();
            joint.connectedBody = fish.GetComponent<Rigidbody2D>();
        }
    }
}
