// Stand-in for the Android Native plugin (events, AdMob, billing, popups), written from this game's calls for the console Player.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

public interface IDispatcher
{
}

public class CEvent
{
    public IDispatcher dispatcher;

    public CEvent(IDispatcher dispatcher)
    {
        this.dispatcher = dispatcher;
    }
}

public class EventDispatcher : MonoBehaviour, IDispatcher
{
    Dictionary<string, List<EventHandlerFunction>> listeners;
    Dictionary<string, List<DataEventHandlerFunction>> dataListeners;

    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        if (listeners == null)
        {
            listeners = new Dictionary<string, List<EventHandlerFunction>>();
        }
        List<EventHandlerFunction> l;
        if (!listeners.TryGetValue(eventName, out l))
        {
            l = new List<EventHandlerFunction>();
            listeners[eventName] = l;
        }
        if (!l.Contains(handler))
        {
            l.Add(handler);
        }
    }

    public void addEventListener(string eventName, DataEventHandlerFunction handler)
    {
        if (dataListeners == null)
        {
            dataListeners = new Dictionary<string, List<DataEventHandlerFunction>>();
        }
        List<DataEventHandlerFunction> l;
        if (!dataListeners.TryGetValue(eventName, out l))
        {
            l = new List<DataEventHandlerFunction>();
            dataListeners[eventName] = l;
        }
        if (!l.Contains(handler))
        {
            l.Add(handler);
        }
    }

    public void removeEventListener(string eventName, EventHandlerFunction handler)
    {
        List<EventHandlerFunction> l;
        if (listeners != null && listeners.TryGetValue(eventName, out l))
        {
            l.Remove(handler);
        }
    }

    public void removeEventListener(string eventName, DataEventHandlerFunction handler)
    {
        List<DataEventHandlerFunction> l;
        if (dataListeners != null && dataListeners.TryGetValue(eventName, out l))
        {
            l.Remove(handler);
        }
    }

    public void dispatch(string eventName)
    {
        dispatch(eventName, null);
    }

    public void dispatch(string eventName, object data)
    {
        List<EventHandlerFunction> l;
        if (listeners != null && listeners.TryGetValue(eventName, out l))
        {
            foreach (EventHandlerFunction h in l.ToArray())
            {
                h();
            }
        }
        List<DataEventHandlerFunction> dl;
        if (dataListeners != null && dataListeners.TryGetValue(eventName, out dl))
        {
            CEvent e = new CEvent(this);
            foreach (DataEventHandlerFunction h in dl.ToArray())
            {
                h(e);
            }
        }
    }

    protected IEnumerator DispatchNextFrame(string eventName)
    {
        yield return null;
        dispatch(eventName);
    }
}

public enum GADBannerSize { BANNER }

public enum GoogleGenger { Unknown }

public interface GoogleMobileAdBanner
{
    int id { get; }
    TextAnchor anchor { get; }
    bool IsLoaded { get; }
    bool IsOnScreen { get; }
    bool ShowOnLoad { get; set; }
    void Show();
    void Hide();
}

public class StandInAdBanner : GoogleMobileAdBanner
{
    int bannerId;
    TextAnchor bannerAnchor;
    bool onScreen;

    public StandInAdBanner(int id, TextAnchor anchor)
    {
        bannerId = id;
        bannerAnchor = anchor;
    }

    public int id
    {
        get { return bannerId; }
    }

    public TextAnchor anchor
    {
        get { return bannerAnchor; }
    }

    public bool IsLoaded
    {
        // This is always true here, whereas a real banner reports true only once its ad has
        // loaded. Nothing is fetched.
        get { return true; }
    }

    public bool IsOnScreen
    {
        get { return onScreen; }
    }

    public bool ShowOnLoad { get; set; }

    public void Show()
    {
        if (!onScreen)
        {
            onScreen = true;
            Debug.Log("AdMob: banner " + bannerId + " shown (" + bannerAnchor + ")");
        }
    }

    public void Hide()
    {
        if (onScreen)
        {
            onScreen = false;
            Debug.Log("AdMob: banner " + bannerId + " hidden");
        }
    }
}

public class AndroidAdMobController : Singletone<AndroidAdMobController>
{
    List<GoogleMobileAdBanner> bannerList = new List<GoogleMobileAdBanner>();
    Dictionary<int, GoogleMobileAdBanner> bannerById = new Dictionary<int, GoogleMobileAdBanner>();

    public List<GoogleMobileAdBanner> banners
    {
        get { return bannerList; }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Init(string bannersUnitId, string interstitialUnitId)
    {
        // This only logs. Both unit ids are ignored and no ad request is made, unlike the plugin,
        // which sets up its ad units with them.
        Debug.Log("AdMob: init");
    }

    public void SetGender(GoogleGenger gender)
    {
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        StandInAdBanner b = new StandInAdBanner(bannerList.Count + 1, anchor);
        bannerList.Add(b);
        bannerById[b.id] = b;
        return b;
    }

    public GoogleMobileAdBanner GetBanner(int id)
    {
        GoogleMobileAdBanner b;
        return bannerById.TryGetValue(id, out b) ? b : null;
    }

    public void DestroyBanner(int id)
    {
        GoogleMobileAdBanner b = GetBanner(id);
        if (b != null)
        {
            b.Hide();
            bannerById.Remove(id);
        }
    }

    public void LoadInterstitialAd()
    {
        // The loaded event follows one frame later with no network request. The plugin dispatches
        // it only after an ad has actually been fetched.
        StartCoroutine(DispatchNextFrame("on_interstitial_ad_loaded"));
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("AdMob: interstitial shown");
        StartCoroutine(DispatchNextFrame("on_interstitial_ad_closed"));
    }
}

public class AndroidInventory
{
    public bool IsProductPurchased(string sku)
    {
        // This is always false, so no product ever counts as bought. The plugin answers from the
        // inventory it loaded from the store.
        return false;
    }
}

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager>
{
    AndroidInventory inv = new AndroidInventory();

    public AndroidInventory inventory
    {
        get { return inv; }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void purchase(string sku)
    {
        Debug.Log("Billing: purchase " + sku + " requested");
        // No store dialog opens, and every purchase ends as not purchased after a second of real
        // time. The plugin reports the outcome of the user's actual purchase.
        StartCoroutine(AnswerNotPurchased());
    }

    // The store's answer for an unpaid user, once its dialog (a second of real time) closes: not bought.
    IEnumerator AnswerNotPurchased()
    {
        float closed = Time.realtimeSinceStartup + 1f;
        while (Time.realtimeSinceStartup < closed)
        {
            yield return null;
        }
        dispatch("on_product_not_purchased");
    }
}

// Native OK dialog. The Player closes it with AndroidMessage.CloseCurrent() (or Current.Close()).
public class AndroidMessage : EventDispatcher
{
    static readonly List<AndroidMessage> open = new List<AndroidMessage>();

    public string title;
    public string message;

    public static AndroidMessage Create(string title, string message)
    {
        // No native dialog is shown. The message goes to the log and stays open until Close is
        // called, whereas the plugin's dialog closes when its OK button is pressed.
        GameObject go = new GameObject("AndroidPopUp");
        DontDestroyOnLoad(go);
        AndroidMessage m = go.AddComponent<AndroidMessage>();
        m.title = title;
        m.message = message;
        open.Add(m);
        Debug.Log("AndroidMessage: " + title + " - " + message + " [OK]");
        return m;
    }

    public static List<AndroidMessage> Open
    {
        get
        {
            open.RemoveAll(m => m == null);
            return open;
        }
    }

    public static AndroidMessage Current
    {
        get
        {
            List<AndroidMessage> l = Open;
            return l.Count > 0 ? l[l.Count - 1] : null;
        }
    }

    public static bool CloseCurrent()
    {
        AndroidMessage m = Current;
        if (m == null)
        {
            return false;
        }
        m.Close();
        return true;
    }

    public void Close()
    {
        open.Remove(this);
        Debug.Log("AndroidMessage: closed");
        dispatch("complete", null);
        Destroy(gameObject);
    }
}

public class GPaymnetManagerExample : MonoBehaviour
{
    static bool inited;

    public static bool isInited
    {
        get { return inited; }
    }

    public static void init()
    {
        if (!inited)
        {
            inited = true;
            Debug.Log("Billing: connected");
            AndroidInAppPurchaseManager.instance.addEventListener("on_product_not_purchased", OnProductNotPurchased);
        }
    }

    static void OnProductNotPurchased()
    {
        Debug.Log("Billing: not purchased");
        InAppMaxi.Instance.clearBlurobj();
    }
}
