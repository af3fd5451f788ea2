/*
 * Runs the in-app purchase screen for three products. The static Init hooks up the Unibiller
 * events once, and Awake stores the scene instance and looks up the three PurchasableItem objects.
 * A pane click goes to RequestItem, which shows the overlay and starts a purchase. The completion
 * callback maps the bought item back to an index string for TransactionSuccesful, which folds it
 * into one cash status, saves it through Global and hides panes that no longer apply. Cancel and
 * failure callbacks only hide the overlay, and all static callbacks reach the scene through
 * instance.
 */
using UnityEngine;

public class CashShopController : MonoBehaviour
{
    public static CashShopController instance;
    public PaneController[] panes;
    public GameObject overlay;
    public TextMesh overlayTM;

    /// <summary>
    /// Set in Awake and compared by reference in onPurchased to tell which product was bought.
    /// </summary>
    static PurchasableItem disableAds;
    static PurchasableItem unlockTeams;
    static PurchasableItem doublePack;

    /// <summary>
    /// The index of each entry is the number used by RequestItem, TransactionSuccesful and the pane
    /// num fields.
    /// </summary>
    string[] ids = { "com.zensazo_entertainment.realleaguefootball.disableads",
                   "com.zensazo_entertainment.realleaguefootball.unlockteams",
                   "com.zensazo_entertainment.realleaguefootball.doublepack"};

    public GoBackFromCashShop goBack;
/// <summary>
/// Local copy of Global.cashStatus taken in Start: 0 means nothing bought, 1 follows item 0, 2
/// follows item 1, and 3 means everything; it changes on each completed purchase.
/// </summary>
private int     cashStatus;
private int     pendingASRequest = -1;

    public string GetPurchaseIDstring(int index)
    {
        return ids[index];
    }

    void Awake()
    {
        Global.startOver = false;
        instance = this;
        disableAds = Unibiller.GetPurchasableItemById(ids[0]);
        unlockTeams = Unibiller.GetPurchasableItemById(ids[1]);
        doublePack = Unibiller.GetPurchasableItemById(ids[2]);
    }

    /// <summary>
    /// Static so it can run before the shop scene exists. The handlers are subscribed before
    /// Initialise so the ready event reaches onInitialised, and calling it twice would add each
    /// handler twice.
    /// </summary>
    public static void Init()
    {
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseComplete += onPurchased;
        Unibiller.onBillerReady += onInitialised;
        Unibiller.Initialise();
    }

    private void InitIAB()
    {
        string _public_key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        GoogleIAB.init(_public_key);
        GoogleIAB.enableLogging(false);
    }

    private void QueryInventory()
    {
        GoogleIAB.queryInventory(ids);
    }

    void Start()
    {
        // The counter stops increasing once it equals 4.
        if (Global.sceneAddCounter != 4)
            Global.sceneAddCounter++;
        cashStatus = Global.cashStatus;
        UpdateOfferStatus();
    }

    public void RequestItem(int num)
    {
        // With no connection the message stays for 4 seconds; Invoke finds HideOverlay by name.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowOverlayWithText("Connection is not available");
            instance.Invoke("HideOverlay", 4f);
        }
        else
        {
            ShowOverlayWithText("Retrieving product info\nPlease wait");
            // Numbers other than 0, 1 or 2 start no purchase and leave the overlay showing.
            if (num == 0)
                Unibiller.initiatePurchase(disableAds);
            else if (num == 1)
                Unibiller.initiatePurchase(unlockTeams);
            else if (num == 2)
                Unibiller.initiatePurchase(doublePack);
        }
    }

    void TransactionSuccesful(string response)
    {
        // Example: from status 0, buying item 0 gives 1, and buying item 1 after that gives 3,
        // since any status other than 0 becomes 3; item 2 always gives 3.
        switch (response)
        {
            case "0":
                if (cashStatus == 0)
                    cashStatus = 1;
                else
                    cashStatus = 3;

                break;
            case "1":
                if (cashStatus == 0)
                    cashStatus = 2;
                else
                    cashStatus = 3;

                break;
            case "2":
                cashStatus = 3;
                break;
        }
        // Global is updated before UpdateOfferStatus, which reads Global.cashStatus rather than
        // the local field.
        Global.UpdateCashStatus(cashStatus);
        UpdateOfferStatus();
        HideOverlay();
    }

    void CallBackMethod(string s)
    {
    }

    /// <summary>
    /// Only hides panes and never shows them, so status 0 leaves all three as they are; the double
    /// pack pane goes as soon as either single item is owned.
    /// </summary>
    public void UpdateOfferStatus()
    {
        switch (Global.cashStatus)
        {
            case 1:
                panes[(int)CashItem.DISABLE_ADS].Hide();
                panes[(int)CashItem.DOUBLE_PACK].Hide();
                break;
            case 2:
                panes[(int)CashItem.UNLOCK_TEAMS].Hide();
                panes[(int)CashItem.DOUBLE_PACK].Hide();
                break;
            case 3:
                panes[(int)CashItem.DISABLE_ADS].Hide();
                panes[(int)CashItem.UNLOCK_TEAMS].Hide();
                panes[(int)CashItem.DOUBLE_PACK].Hide();
                break;
            default:
                break;
        }
    }

    void LoadingProducts()
    {
        ShowOverlayWithText("Contacting AppStore\nPlease wait");
    }

    void LoadedProducts()
    {
        HideOverlay();
        Global.appstoreInit = true;
        if (pendingASRequest == 999)
            pendingASRequest = -1;
        else if (pendingASRequest > -1)
        {
            pendingASRequest = -1;
        }

    }

    /// <summary>
    /// Showing and hiding set only the sign of the overlay's local z (positive shows, negative
    /// hides), so repeated calls keep the same position whatever the current state.
    /// </summary>
    public void ShowOverlayWithText(string s)
    {
        Vector3 p = overlay.transform.localPosition;
        p.z = Mathf.Abs(p.z);
        overlay.transform.localPosition = p;
        overlayTM.text = s;
    }

    public void HideOverlay()
    {
        Vector3 p = overlay.transform.localPosition;
        p.z = - Mathf.Abs(p.z);
        overlay.transform.localPosition = p;
    }

    void RestoreAction()
    {
        GoogleIAB.consumeProducts(ids);
    }


    public static void onInitialised(UnibillState result)
    {
        Debug.Log(result);
    }

    public static void onTransactionsRestored(bool success)
    {}

    /// <summary>
    /// The casts to object force a reference comparison with the items stored in Awake; an item
    /// matching none of them is ignored.
    /// </summary>
    public static void onPurchased(PurchasableItem item)
    {
        if ((object)item == (object)disableAds)
        {
            instance.TransactionSuccesful("0");
        }
        else if ((object)item == (object)unlockTeams)
        {
            instance.TransactionSuccesful("1");
        }
        else if ((object)item == (object)doublePack)
        {
            instance.TransactionSuccesful("2");
        }
    }

    public static void onCancelled(PurchasableItem item)
    {
        instance.HideOverlay();
    }

    public static void onFailed(PurchasableItem item)
    {
        instance.HideOverlay();
    }

    /// <summary>
    /// Escape, which is also the Android back button, leaves the shop the same way as the on-screen
    /// back button.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            goBack.GoBack();
        }
    }
}
