/*
 * Sets up in-app purchasing through Unity IAP as the store listener, starts purchases by list
 * index or product id, and after each successful purchase posts the receipt to Apple's
 * verifyReceipt service, reporting the outcome through _OnPayEnd. InitPurchase registers five
 * products and calls UnityPurchasing.Initialize; the store then calls OnInitialized or
 * OnInitializeFailed, which retries initialization. m_PurchaseInProgress blocks a second purchase
 * until ProcessPurchase or OnPurchaseFailed clears it, and m_LastTransactionID carries the
 * transaction id into the receipt check coroutine. Product UI rows are built from a template only
 * when one is assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
///  IOS内购接口（非沙盒）
/// </summary>
public class IOSShopPay : MonoBehaviour,IStoreListener
{
    //ios工程内购用的apple files文件中的publickey
    public string publicKey = "YOUR_APPLE_PUBLIC_KEY";

    /// <summary>
    /// Called with a success flag, a transaction id and a third string that is always empty in this
    /// class; failure calls pass empty strings for both strings.
    /// </summary>
    public UnityAction<bool, string, string> _OnPayEnd;

    /// <summary>
    /// UI rows keyed by product definition id, filled by AddProductUIs and used to refresh a row
    /// after its purchase.
    /// </summary>
    private Dictionary<string, IAPDemoProductUI> m_ProductUIs = new Dictionary<string, IAPDemoProductUI>();
    //物品列表 （物品id，物品类型）
    List<Products> productsList = new List<Products>();

    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private IUnityChannelExtensions m_UnityChannelExtensions;
    /// <summary>
    /// Set just before InitiatePurchase and cleared in ProcessPurchase or OnPurchaseFailed; while
    /// it is true, both PurchaseButtonClick overloads refuse to start another purchase.
    /// </summary>
    private bool m_PurchaseInProgress;
    //是否已经初始化配置
    private bool m_PurchaseInInitialize;

    //物品UI的模版物体
    public GameObject productUITemplate;
    public RectTransform contentRect;
    //恢复按钮
    public Button RestoreOrder;

    private ConfigurationBuilder builder;

    /// <summary>
    /// Saved in ProcessPurchase and passed to _OnPayEnd by CheckRecipe when verification succeeds.
    /// </summary>
    private string m_LastTransactionID;

    /// <summary>
    /// 初始化成功后的监听
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="extensions"></param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_UnityChannelExtensions = extensions.GetExtension<IUnityChannelExtensions>();
        // Deferred purchases are only logged by OnDeferred.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        if (productUITemplate != null)//初始化物品UI
        {
            // InitUI only clears existing rows; AddProductUIs clears again and then builds one row
            // per store product.
            InitUI(m_Controller.products.all);
            AddProductUIs(m_Controller.products.all);
        }
        // Set only after the controller and Apple extension are stored, which InitAndRestore waits
        // for.
        m_PurchaseInInitialize = true;
    }


    /// <summary>
    /// 支付成功后回调
    /// </summary>
    /// <param name="e">苹果接收到物品</param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        LogModel.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        LogModel.Log("支付成功");
        //把支付的订单交给服务器验证
        m_LastTransactionID = e.purchasedProduct.transactionID;
        // The receipt string is handed to CheckRecipe, which runs as a coroutine over the
        // following frames.
        string s = m_AppleExtensions.GetTransactionReceiptForProduct(e.purchasedProduct);
        StartCoroutine("CheckRecipe", s);
        m_PurchaseInProgress = false;

        if (productUITemplate != null)
        {
            UpdateProductUI(e.purchasedProduct);
        }

        // Complete tells Unity IAP the transaction is finished now, before CheckRecipe has
        // reported; the verification outcome reaches callers only through _OnPayEnd.
        return PurchaseProcessingResult.Complete;
    }
    /// <summary>
    /// 支付失败后监听
    /// </summary>
    /// <param name="item"></param>
    /// <param name="r"></param>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        LogModel.Log("Purchase failed: " + item.definition.id + "reason:" + r);
        if(_OnPayEnd!=null)
        {
            // The failure reason is only logged; listeners get just false with empty strings.
            _OnPayEnd(false, string.Empty, string.Empty);
        }
        m_PurchaseInProgress = false;
    }
    /// <summary>
    /// 支付初始化失败后监听
    /// </summary>
    /// <param name="error"></param>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Clearing the flag lets PurchaseButtonClick and RestorePurchases start initialization
        // again.
        m_PurchaseInInitialize = false;
        LogModel.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.PurchasingUnavailable:
                LogModel.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                LogModel.Log("No products available for purchase!");
                break;
            case InitializationFailureReason.AppNotKnown:
                LogModel.Log("Is your App correctly uploaded on the relevant publisher console?");
                break;
        }

        // Initialization is retried straight away after each failure.
        InitPurchase();
    }

    /// <summary>
    /// 初始化一系列配置
    /// </summary>
    public void Awake()
    {
        // Awake does not start initialization; that first happens on a purchase or restore
        // attempt.
        m_PurchaseInInitialize = false;
    }

    /// <summary>
    /// 根据物品id，type初始化
    /// </summary>
    private void InitPurchase()
    {
        var module = StandardPurchasingModule.Instance();

        // A new builder is made on each call, so a repeated initialization starts from an empty
        // product set.
        builder = ConfigurationBuilder.Instance(module);

        //添加物品(物品ID，类型可被定义的值)
        productsList.Clear();
        // The list is cleared first so retries don't duplicate entries. List order defines the
        // index used by PurchaseButtonClick(int): the four subscriptions are indexes 0 to 3 and
        // the consumable is index 4.
        Products p1 = new Products("com.ixnoro.game.zhuyile.001", (int)ProductType.Subscription);
        Products p2 = new Products("com.ixnoro.game.zhuyile.002", (int)ProductType.Subscription);
        Products p3 = new Products("com.ixnoro.game.zhuyile.003", (int)ProductType.Subscription);
        Products p4 = new Products("com.ixnoro.game.zhuyile.004", (int)ProductType.Subscription);
        Products p17 = new Products("com.ixnoro.game.zhuyile.005", (int)ProductType.Consumable);
        productsList.Add(p1);
        productsList.Add(p2);
        productsList.Add(p3);
        productsList.Add(p4);
        productsList.Add(p17);
        for (int i = 0; i < productsList.Count; i++)
        {
            // Product types are stored as ints in Products and cast back to ProductType here.
            builder.AddProduct(productsList[i].id, (ProductType)productsList[i].productType);
        }
        // The result arrives later through OnInitialized or OnInitializeFailed, not through a
        // return value.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 恢复物品（暂没用到）
    /// </summary>
    /// <param name="success"></param>
    void OnTransactionsRestored(bool success)
    {
        LogModel.Log("Transactions restored.");
    }

    /// <summary>
    /// 收到物品（监听）
    /// </summary>
    /// <param name="item"></param>
	void OnDeferred(Product item)
    {
        LogModel.Log("Purchase deferred: " + item.definition.id);
    }


    /// <summary>
    /// 初始化物体UI
    /// </summary>
    /// <param name="items"></param>
    private void InitUI(IEnumerable<Product> items)
    {
        ClearProductUIs();
    }
    /// <summary>
    /// 销毁UI
    /// </summary>
    void ClearProductUIs()
    {
        // Destroys each row's GameObject before emptying the dictionary so no rows stay in the
        // scroll content.
        foreach (KeyValuePair<string, IAPDemoProductUI> item in m_ProductUIs)
        {
            Destroy(item.Value.gameObject);
        }

        m_ProductUIs.Clear();
    }
    /// <summary>
    /// 添加UI
    /// </summary>
    /// <param name="products"></param>
    private void AddProductUIs(Product[] products)
    {
        ClearProductUIs();

        // Rows are stacked downward from the template's own position, one template height apart:
        // for three products and a 100-unit template, rows sit at y, y-100 and y-200, and the
        // content is sized to 300.
        var baseRecTransform = productUITemplate.GetComponent<RectTransform>();
        float height = baseRecTransform.rect.height;
        var pos = baseRecTransform.localPosition;

        contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, products.Length * height);

        foreach (Product p in products)
        {
            // Instantiate a prefab representation of the product
            GameObject productUIGo = Instantiate(productUITemplate.gameObject);
            // Passing false keeps the local layout, so the localPosition set next is relative to
            // the template's parent.
            productUIGo.transform.SetParent(productUITemplate.transform.parent, false);

            RectTransform rectTransform = productUIGo.GetComponent<RectTransform>();
            rectTransform.localPosition = pos;
            pos = pos + Vector3.down * height;
            // Activated explicitly because the clone copies the template's active state.
            productUIGo.SetActive(true);

            // Setup the UI
            IAPDemoProductUI ui = productUIGo.GetComponent<IAPDemoProductUI>();
            ui.SetProduct(p, PurchaseButtonClick);
            // Indexer assignment overwrites an existing entry, so a repeated product id keeps only
            // its last row.
            m_ProductUIs[p.definition.id] = ui;
        }
    }

    private void UpdateProductUI(Product p)
    {
        // Products without a row are ignored.
        if (m_ProductUIs.ContainsKey(p.definition.id))
        {
            m_ProductUIs[p.definition.id].SetProduct(p, PurchaseButtonClick);
        }
    }


    private void UpdateProductPendingUI(Product p, int secondsRemaining)
    {
        if (m_ProductUIs.ContainsKey(p.definition.id))
        {
            m_ProductUIs[p.definition.id].SetPendingTime(secondsRemaining);
        }
    }

    /// <summary>
    /// 商店物品对应按钮(按钮点击)
    /// </summary>
    /// <param name="index"></param>
    public void PurchaseButtonClick(int index)
    {
        // Indexes at or past the list length are ignored.
        if(index>=productsList.Count)
        {
            return;
        }
        string productId = productsList[index].id;
        if (m_PurchaseInProgress)
        {
            LogModel.Log("Please wait, purchase in progress");
            return;
        }
        // The missing-product check applies only once the controller exists; before initialization
        // it is skipped.
        if (m_Controller != null && m_Controller.products.WithID(productId) == null)
        {
            LogModel.Log("No product has id " + productId);
            return;
        }
        //没初始化就执行一次初始化
        if (!m_PurchaseInInitialize)
        {
            // OnInitialized arrives later, not during this call, so a first click before
            // initialization only starts setup and then returns at the controller check below.
            InitPurchase();
        }
        if (m_Controller == null)
        {
            LogModel.Log("Purchasing is not initialized");
            return;
        }
        m_PurchaseInProgress = true;
        // The result arrives later through ProcessPurchase or OnPurchaseFailed.
        m_Controller.InitiatePurchase(m_Controller.products.WithID(productId));
    }

    /// <summary>
    /// Same guards as the index overload, but takes the store product id directly without checking
    /// it against productsList.
    /// </summary>
    public void PurchaseButtonClick(string productID)
    {
        if (m_PurchaseInProgress)
        {
            LogModel.Log("Please wait, purchase in progress");
            return;
        }
        if (m_Controller != null && m_Controller.products.WithID(productID) == null)
        {
            LogModel.Log("No product has id " + productID);
            return;
        }
        //没初始化就执行一次初始化
        if (!m_PurchaseInInitialize)
        {
            InitPurchase();
        }
        if (m_Controller == null)
        {
            LogModel.Log("Purchasing is not initialized");
            return;
        }
        m_PurchaseInProgress = true;
        m_Controller.InitiatePurchase(m_Controller.products.WithID(productID));
    }
    /// <summary>
    /// 恢复按钮点击
    /// </summary>
    public void RestorePurchases() 
    {
        // Restore is attempted only on iOS and macOS players; other platforms do nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
         Application.platform == RuntimePlatform.OSXPlayer)
        {
			//没初始化就执行一次初始化
			if(!m_PurchaseInInitialize)
            {
                InitPurchase();
            }

            StartCoroutine("InitAndRestore");
        }
	}



    IEnumerator InitAndRestore()
    {
        if(!m_PurchaseInInitialize)
        {
            StopCoroutine("InitAndRestore");
        }
        // Waits frame by frame until OnInitialized has stored both the controller and the Apple
        // extension, so a restore can follow a fresh InitPurchase.
        yield return new WaitUntil(()=> 
        {
            return m_Controller!=null&&m_AppleExtensions!=null; 
        });

        // The callback only logs the result; restored purchases are delivered through
        // ProcessPurchase.
        m_AppleExtensions.RestoreTransactions((result) =>{
            //Following text only appears in the device console logs
            //(Usual Apple "no further messages" disclaimer also applies to both restore platforms).
            LogModel.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            if (result==true)
            {
                LogModel.Log("物品都恢复");
            }
            else
            {
                LogModel.Log(" 恢复失败");
            }
            StopCoroutine("InitAndRestore");
        });
    }


    /// <summary>
    /// 发送苹果支付数据包到应用程序服务器
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    IEnumerator CheckRecipe(string s)
    {
        string jsonData;
        bool bSendToSandBox = false;
        // The receipt is wrapped in a one-field JSON body by concatenation and sent as UTF-8
        // bytes; the same bytes are reused if a sandbox retry is needed.
        jsonData = "{\"receipt-data\":\"" + s + "\"}";
        //转utf8
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);

        LogModel.Log("第二次验证");
        //线上正式服务器地址
        string urlReal = "https://buy.itunes.apple.com/verifyReceipt";
        using (UnityWebRequest www = new UnityWebRequest(urlReal, "POST"))
        {
            www.uploadHandler = new UploadHandlerRaw(postBytes);
            www.downloadHandler = new DownloadHandlerBuffer();
            // 配置header
            www.SetRequestHeader("Content-Type", "application/json");
            // Each request gives up after 20 seconds.
            www.timeout = 20;
            yield return www.Send();
            // Network errors are only logged and non-200 responses are passed over; in both cases
            // _OnPayEnd is not called.
            if (www.isError)
            {
                LogModel.Log("网络错误:" + www.error);
            }
            else
            {
                if (www.responseCode == 200)
                {
                    JSONObject myData = new JSONObject(www.downloadHandler.text);
                    // The parsed status is compared in its string form; 0 means the receipt
                    // verified on the production server.
                    if (myData["status"].ToString() == "0")
                    {
                        LogModel.Log("验证成功");
                        if(_OnPayEnd!=null)
                        {
                            _OnPayEnd(true, m_LastTransactionID, string.Empty);
                        }
                    }
                    else if (myData["status"].ToString() == "21007")
                    {
                        // Status 21007 marks a sandbox receipt sent to production; instead of
                        // reporting, the flag sends the same bytes to the sandbox server below.
                        LogModel.Log("验证是沙盒模式");
                        bSendToSandBox = true;
                    }
                    else
                    {
                        LogModel.Log("验证失败:" + myData["status"].ToString());
                        if (_OnPayEnd != null)
                        {
                            _OnPayEnd(false, string.Empty, string.Empty);
                        }
                    }
                }
            }
        }

        //苹果内购沙盒验证服务器
        if (bSendToSandBox)
        {
            // Reached only after a 21007 status; success or failure here is reported once through
            // _OnPayEnd, as in the production branch.
            string urlSandBox = "https://sandbox.itunes.apple.com/verifyReceipt";
            using (UnityWebRequest www = new UnityWebRequest(urlSandBox, "POST"))
            {
                www.uploadHandler = new UploadHandlerRaw(postBytes);
                www.downloadHandler = new DownloadHandlerBuffer();
                // 配置header
                www.SetRequestHeader("Content-Type", "application/json");
                www.timeout = 20;
                yield return www.Send();
                if (www.isError)
                {
                    LogModel.Log("网络错误:" + www.error);
                }
                else
                {
                    if (www.responseCode == 200)
                    {
                        JSONObject myData = new JSONObject(www.downloadHandler.text);
                        if (myData["status"].ToString() == "0")
                        {
                            LogModel.Log("SandBox验证成功");
                            if (_OnPayEnd != null)
                            {
                                _OnPayEnd(true, m_LastTransactionID, string.Empty);
                            }
                        }
                        else
                        {
                            LogModel.Log("验证失败:" + myData["status"].ToString());
                            if (_OnPayEnd != null)
                            {
                                _OnPayEnd(false, string.Empty, string.Empty);
                            }
                        }
                    }
                }
            }
        }
        StopCoroutine("CheckRecipe");
    }



}
