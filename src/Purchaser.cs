/*
 * Connects the gold shop to Unity IAP. On Awake it registers four gold packs under per-store
 * product IDs and starts store initialization, and Buy and RestorePurchases only act once the
 * store reports ready. UI click events reach Buy and RestorePurchases through subscriptions made
 * in OnEnable. The purchase and restore callbacks close the wait view and tell EventManager that
 * purchasing has stopped, and a successful purchase also grants gold from the settings reward list
 * at the matching index. The controller, extensions and flags are static, so they are shared by
 * every instance, and instance points at the object that woke most recently.
 */
using System;
using System.Collections.Generic;
using UI;
using UI.Shop.Gold;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


[AddComponentMenu("Unity IAP/Demo")]
public class Purchaser : MonoBehaviour, IStoreListener
{
    public delegate void Alert();

    public delegate void PurchaseComplete( string idPurchase );

    public delegate void PurchaseInProgress( bool isProgress );

    /// <summary>
    /// These are the product IDs given to the builder. An index into this array is the purchase id
    /// used by Buy and ProcessPurchase, and it lines up with each store ID table and with
    /// purchasesGoldRewards.
    /// </summary>
    private static readonly string[] purchaseNames = new string[]
    {
        "Handful of Gold",
        "Bag of gold",
        "Chest of gold",
        "Treasure of gold"
    };

    private static readonly string[] purchaseNamesCHINA = new string[]
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    public MarketType marketType;
    private int removeAdsID;


    public static Purchaser instance;

    private ConfigurationBuilder builder;

    //IAP
    public static IStoreController m_Controller;
    public static IAppleExtensions m_AppleExtensions;

    public static Action<string> buy;
    public static Action restorePurchases;
    public static Action crossPurchase;

    /// <summary>
    /// Set when a purchase is sent to the store and cleared by ProcessPurchase or OnPurchaseFailed;
    /// while it is set, Buy sends no further purchase.
    /// </summary>
    private static bool m_PurchaseInProgress;

    private static Action<bool> purchaseStateCallback;

    /// <summary>
    /// Nothing fills this array, so each product is registered with the enum's default type.
    /// </summary>
    private readonly ProductType[] purchaseTypes = new ProductType[4];

    private readonly string[] googleStoreIds =
    {
        "sniper.gold.50",
        "sniper.gold.250",
        "sniper.gold.600",
        "sniper.gold.1250"
    };


    private readonly string[] iosStoreIds =
    {
        "sniper.gold.50",
        "sniper.gold.250",
        "sniper.gold.600",
        "sniper.gold.1250"
    };

    private readonly string[] macStoreIds =
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    private readonly string[] windowsStoreIds =
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    private readonly string[] amazonStoreIds =
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    private readonly string[] iosStoreIdsCHINA =
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    private readonly string[] windowsStoreIdsCHINA =
    {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    private Selectable m_InteractableSelectable;
    private bool isShowMessage;
    public static bool isInitialized = false;
    public static bool isRestorePurchases = false;

    public static event Alert showNoInternet;

    public static event Alert showWait;

    public static event Alert closeWait;

    /// <summary>
    /// Starts with an empty handler so ProcessPurchase can raise it without a null check.
    /// </summary>
    public static event PurchaseComplete purchaseComplete = delegate { };

    public static event PurchaseInProgress purchaseInProgress = delegate { };

    public void Awake()
    {
        instance = this;
        //IAP
        var module = StandardPurchasingModule.Instance();
        // This only affects the simulated store used when no real store is available.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        builder = ConfigurationBuilder.Instance( module );

        var iosStores = new string[10];
        var windowsStores = new string[10];
        // Picks the Apple and Windows ID tables by market; the other stores use the same table for
        // every market.
        switch ( marketType )
        {
            case MarketType.China:
                iosStores = iosStoreIdsCHINA;
                windowsStores = windowsStoreIdsCHINA;
                break;
            case MarketType.Standart:
                iosStores = iosStoreIds;
                windowsStores = windowsStoreIds;
                break;
        }

        for ( var i = 0; i < purchaseNames.Length; i++ )
        {
            // Each product is keyed by its name and carries one store-specific ID per platform,
            // all taken from the same index i.
            builder.AddProduct( purchaseNames[i], purchaseTypes[i],
                new IDs
                {
                    {googleStoreIds[i], GooglePlay.Name},
                    {iosStores[i], AppleAppStore.Name},
                    {macStoreIds[i], MacAppStore.Name},
                    {windowsStores[i], WinRT.Name},
                    {amazonStoreIds[i], AmazonApps.Name}
                } );
        }

        // Initialization finishes later through OnInitialized or OnInitializeFailed. Until then
        // isInitialized stays false, and Buy takes its no-internet branch.
        Initialize();
    }

    private void Start()
    {
        if ( !AppData.HasAds() )
        {
            DisableAd();
        }
    }

    public void Initialize()
    {
        UnityPurchasing.Initialize( this, builder );
    }

    private void OnEnable()
    {
        // OnDisable removes these same handlers, so a disabled or destroyed shop stops receiving
        // clicks.
        PurchaseClick.buyClick += Buy;
        RestorePurchasesClick.restoreClick += RestorePurchases;
    }

    private void OnDisable()
    {
        PurchaseClick.buyClick -= Buy;
        RestorePurchasesClick.restoreClick -= RestorePurchases;
    }

    //In-Game Methods
    public void Buy( int id )
    {
        EventManager.SendIsPurchasingNow();
        // A purchase needs both a connection and a ready store; otherwise the wait view closes and
        // the no-internet alert is raised.
        if ( InternetChecker.internetOn && isInitialized )
        {
            // id indexes purchaseNames; for example, 2 selects "Chest of gold".
            var idProduct = purchaseNames[id];
            ShowWait();

            //IAP
            if ( m_PurchaseInProgress )
            {
                return;
            }

            // The result arrives later through ProcessPurchase, OnPurchaseFailed or OnDeferred.
            m_Controller.InitiatePurchase( m_Controller.products.WithID( idProduct ) );
            m_PurchaseInProgress = true;
            if ( purchaseInProgress != null )
            {
                purchaseInProgress( m_PurchaseInProgress );
            }
        }
        else
        {
            CloseWait();
            if ( showNoInternet != null )
            {
                showNoInternet();
            }
        }
    }

    private void ShowWait()
    {
        if ( showWait != null )
        {
            showWait();
        }
    }

    private static void CloseWait()
    {
        if ( closeWait != null )
        {
            closeWait();
        }
    }

    /// <summary>
    /// The controller and Apple extensions are kept in static fields for Buy and RestorePurchases,
    /// and deferred purchases are routed to OnDeferred.
    /// </summary>
    public void OnInitialized( IStoreController controller, IExtensionProvider extensions )
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener( OnDeferred );
        isInitialized = true;
        Debug.Log( "Initialized OK" );
    }

    public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs e )
    {
        Debug.Log( "Purchase OK: " + e.purchasedProduct.definition.id );
        Debug.Log( "Receipt: " + e.purchasedProduct.receipt );
        m_PurchaseInProgress = false;
        if ( purchaseInProgress != null )
        {
            purchaseInProgress( m_PurchaseInProgress );
        }

        var idPurch = e.purchasedProduct.definition.id;
        // Matches the bought ID to its index. For example, "Bag of gold" matches i = 1, so the
        // reward is purchasesGoldRewards[1]. An unknown ID grants nothing, but the purchase still
        // completes.
        for ( var i = 0; i < purchaseNames.Length; i++ )
        {
            if ( idPurch == purchaseNames[i] )
            {
                EventManager.SendAddGoldCurrency( AppData.settings.goldShopSettings.purchasesGoldRewards[i] );
                Metrica.ReportEvent( "Purchasing", new Dictionary<string, object>
                {
                    {"Gold", idPurch}
                } );
            }
        }

        purchaseComplete( idPurch );
        CloseWait();
        EventManager.SendIsNOTPurchasingNow();
        EventManager.SendUpdateView();
        // Complete tells Unity IAP that this purchase needs no further processing.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed( Product item, PurchaseFailureReason r )
    {
        Debug.Log( "Purchase failed: " + item.definition.id );
        Debug.Log( r );
        // A failed purchase of the product at removeAdsID brings the full-screen banner back.
        if ( item.definition.id == purchaseNames[removeAdsID] )
        {
            EventManager.SendShowFSBanner();
        }

        m_PurchaseInProgress = false;
        if ( purchaseInProgress != null )
        {
            purchaseInProgress( m_PurchaseInProgress );
        }

        CloseWait();
        EventManager.SendIsNOTPurchasingNow();
    }

    /// <summary>
    /// isInitialized stays false, so Buy and RestorePurchases keep refusing; the reason is only
    /// logged.
    /// </summary>
    public void OnInitializeFailed( InitializationFailureReason error )
    {
        isInitialized = false;
        Debug.Log( "Billing failed to initialize!" );
        switch ( error )
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError( "Is your App correctly uploaded on the relevant publisher console?" );
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log( "Billing disabled!" );
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log( "No products available for purchase!" );
                break;
        }
    }

    /// <summary>
    /// Goes through the normal Buy path, with its connection and in-progress checks.
    /// </summary>
    public void CrossPurchase()
    {
        Buy( removeAdsID );
    }

    public static void DisableAd()
    {
        AppData.SetNoAds();
    }

    private void RestorePurchases()
    {
        EventManager.SendIsPurchasingNow();
        if ( InternetChecker.internetOn && isInitialized )
        {
            Debug.Log( "Now restoring purchases......" );
            ShowWait();
            isRestorePurchases = true;
            // OnTransactionsRestored receives the outcome, and isRestorePurchases stays true until
            // it does.
            m_AppleExtensions.RestoreTransactions( OnTransactionsRestored );
        }
        else if ( showNoInternet != null )
        {
            showNoInternet();
        }
    }

    /// <summary>
    /// A successful restore is recorded in AppData; the wait view closes either way.
    /// </summary>
    public static void OnTransactionsRestored( bool success )
    {
        isRestorePurchases = false;
        Debug.Log( "Transactions restored." );

        if ( success )
        {
            AppData.SetRestorePurchases();
        }

        CloseWait();
        EventManager.SendIsNOTPurchasingNow();
    }

    /// <summary>
    /// A deferred purchase waits for approval outside the app, so the wait view is closed now
    /// instead of blocking the shop.
    /// </summary>
    private void OnDeferred( Product item )
    {
        Debug.Log( "Purchase deferred: " + item.definition.id );
        CloseWait();
        EventManager.SendIsNOTPurchasingNow();
    }
}
