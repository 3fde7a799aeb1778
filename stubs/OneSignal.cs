// Stand-in for the OneSignal push SDK: nothing is registered or sent; the init chain and the
// in-focus display setting are written to the log.
using UnityEngine;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { Notification }

    static OSInFocusDisplayOption display;

    public static OSInFocusDisplayOption inFocusDisplayType
    {
        get { return display; }
        set { display = value; Debug.Log("OneSignal in-focus display: " + value); }
    }

    public static UnityBuilder StartInit(string appId, string googleProjectNumber)
    {
        return new UnityBuilder { appId = appId };
    }

    public class UnityBuilder
    {
        internal string appId;
        NotificationOpened opened;

        public UnityBuilder HandleNotificationOpened(NotificationOpened handler)
        {
            opened = handler;
            return this;
        }

        public void EndInit() { Debug.Log("OneSignal initialised: " + appId + (opened != null ? ", handling opened notifications" : "")); }
    }
}
