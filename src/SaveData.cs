/*
 * Saves and restores the hook depth and BaitScript values as float PlayerPrefs keys. Load keeps
 * each current value when its key is absent and truncates the stored floats back to ints. The keys
 * differ from the "LengthValue" and "Money" keys that MoveScript reads.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {
    public GameObject hook;
    public MoveScript moveScp;
    public BaitScript baitScript;


    void Start () {
        hook = GameObject.FindWithTag("Hook");
        moveScp = hook.gameObject.GetComponent<MoveScript>();
        baitScript = hook.gameObject.GetComponentInChildren<BaitScript>();
    }

    public void Save() {
        PlayerPrefs.SetFloat("DepthValue", moveScp.depth);
        PlayerPrefs.SetFloat("StrengthValue", baitScript.maxCatch);
        PlayerPrefs.SetFloat("EarnPerMinValue", baitScript.earnPerMin);
        PlayerPrefs.SetFloat("EarningsValue", baitScript.earnings);
    }

    public void Load() {
        moveScp.depth = PlayerPrefs.GetFloat("DepthValue", moveScp.depth);
        baitScript.maxCatch = (int)PlayerPrefs.GetFloat("StrengthValue", baitScript.maxCatch);
        baitScript.earnPerMin = (int)PlayerPrefs.GetFloat("EarnPerMinValue", baitScript.earnPerMin);
        baitScript.earnings = (int)PlayerPrefs.GetFloat("EarningsValue", baitScript.earnings);
    }
}
