using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves the time when the game pauses or quits; at the next start, each whole minute away earns
/// earnPerMin, offered on MoveScript's collect-earning bar.
/// </summary>
public class OfflineEarningTimer : MonoBehaviour {

    public static int totalEarned;

    void Start()
    {
        if (!PlayerPrefs.HasKey("OfflineTime"))
        {
            return;
        }
        DateTime leftAt = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("OfflineTime")));
        int minutesAway = (int)(DateTime.Now - leftAt).TotalMinutes;
        BaitScript baitScript = GameObject.FindWithTag("Bait").GetComponent<BaitScript>();
        totalEarned = minutesAway * baitScript.earnPerMin;

        if (totalEarned > 0)
        {
            MoveScript.instance.collectEarningBar.SetActive(true);
            MoveScript.instance.collectEarningBar.GetComponentInChildren<Text>().text = "$" + totalEarned.ToString();
            MoveScript.instance.ui.SetActive(false);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SaveTime();
        }
    }

    void OnApplicationQuit()
    {
        SaveTime();
    }

    private void SaveTime()
    {
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.ToBinary().ToString());
        PlayerPrefs.Save();
    }
}
