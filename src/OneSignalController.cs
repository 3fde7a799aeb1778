/*
 * Starts the OneSignal push notification SDK 45 real-time seconds after the scene starts, with an
 * empty opened-notification handler, and shows notifications even while the app is in focus.
 */
using UnityEngine;
using System.Collections;

public class OneSignalController : MonoBehaviour {

    public string AppID;



    // Use this for initialization
    void Start () {

        StartCoroutine(SlowStart());
       
	}

    static void HandleNotificationOpened(OSNotificationOpenedResult result) {
    }

    private IEnumerator SlowStart()
    {
        // Realtime waiting is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(45f);
        OneSignal.StartInit(AppID, null).HandleNotificationOpened(HandleNotificationOpened).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

    }
    


}
