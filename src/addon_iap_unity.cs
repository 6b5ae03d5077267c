using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using SimpleJSON_Ex;

public class addon_iap_unity : MonoBehaviour, IStoreListener, IGarlicIapInterface
{
    /// <summary>
    /// Deferred purchase handlers, filled by ProcessPurchase and consumed front-first by IE_Update;
    /// Purchase refuses to start while this list is non-empty.
    /// </summary>
    private List<Action> ProcessPurchaseActions = new List<Action>();

    public enum State
    {
        processPending,
        newPurchaseReady,
        newPurchasing,
        newPurchaseBanned,
    }
    public State state { get; private set; }

    public IStoreController controller;
    private bool isPendingProcessDone = false;
    /// <summary>
    /// Holds the running IE_Update coroutine so that OnInitialized starts it only once, even if
    /// initialization is reported again.
    /// </summary>
    IEnumerator cor = null;

    /// <summary>
    /// Set by MyProcessPurchase and cleared in its server callback, so IE_Update waits for each
    /// verification reply before running the next queued purchase.
    /// </summary>
    private bool isMyPurchaseProcessing = false;
    /// <summary>
    /// Runs at most one queued action per frame, and only after all four readiness waits pass; the
    /// action is removed only after it returns.
    /// </summary>
    IEnumerator IE_Update()
    {
        while (true)
        {
            while (!addon.ins.www.isConnected)
            {
                yield return null;
            }

            while (!player.isLoaded)
            {
                yield return null;
            }

            while (!addon.ins.social.isConnected)
            {
                yield return null;
            }

            while (isMyPurchaseProcessing)
            {
                yield return null;
            }

            if (ProcessPurchaseActions.Count > 0)
            {
                ProcessPurchaseActions[0]();
                ProcessPurchaseActions.RemoveAt(0);
            }

            yield return null;
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        addon.ins.iap.isInitialized = true;

        this.controller = controller;
        // Purchases delivered at startup are verified in processPending, the only state in which a
        // server detail code of 5 also counts as success.
        state = State.processPending;

        if (cor == null)
        {
            cor = IE_Update();
            StartCoroutine(cor);
        }

        MyDebug.Log("UnityIAP.OnInitialized");
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        MyDebug.Log("UnityIAP.OnInitializeFailed : " + error);
    }

    // /		PurchaseProcessingResult.Complete:			The PurchaseProcessor has fully processed the purchase event.
    // /		PurchaseProcessingResult.Pending:			The PurchaseProcessor has not fully processed the purchase event.
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        MyDebug.Log("UnityIAP.ProcessPurchase : " + e);
        ProcessPurchaseActions.Add(
            delegate
            {
                MyProcessPurchase(e);
            }
        );
        // Pending keeps the purchase open in Unity IAP until ConfirmPendingPurchase is called from
        // MyProcessPurchase's callback.
        return PurchaseProcessingResult.Pending;
    }
    /// <summary>
    /// Extracts the store payload from the receipt, posts it for server verification, and in the
    /// callback grants the product, raises an alert or marks the player banned.
    /// </summary>
    private void MyProcessPurchase(PurchaseEventArgs e)
    {
        MyDebug.Log("UnityIAP.MyProcessPurchase : " + e + " / State : " + state.ToString());

        isMyPurchaseProcessing = true;
        // Balanced by the decrement in the callback, which runs on every reply path.
        ui.ins.loading.num_loadRequest++;

        string name = e.purchasedProduct.definition.id;
        data_iap_element product = data.ins.iap.Get_element(name, false);

        string playload = "";

        string json = e.purchasedProduct.receipt;
        // The receipt nests JSON as quoted strings; removing backslashes and the quotes around
        // braces turns "Payload":"{\"json\":...}" into "Payload":{"json":...}, so Payload.json can
        // be read as a node.
        json = json.Replace("\\", string.Empty);
        json = json.Replace("\"{", "{");
        json = json.Replace("}\"", "}");
        JSONNode node = JSONNode.Parse(json);
        // ToString serialises the json node back to text, which is parsed again below to embed it
        // as an object.
        playload = node["Payload"]["json"].ToString();

        //1. Create dict
        JSONNode dict = new JSONClass();

        //2.Expand the dictionary by value
        JSONNode PayLoad_Node = JSONNode.Parse(playload);
        dict["purchaseData"] = PayLoad_Node;

        //Prepare callback
        Action<int, string> callback = (int response_status_code, string www_data) =>
        {
            if (response_status_code == 200)
            {
                // A 200 reply with an empty body is treated the same as a failed request: a ban
                // warning and the banned state.
                if (string.IsNullOrEmpty(www_data))
                {
                    ui.ins.warning.Add("warning_iap_banned", "ok", null);
                    state = State.newPurchaseBanned;
                }
                else
                {
                    JSONNode result = JSONNode.Parse(www_data);
                    if (result["success"].AsBool)
                    {
                        onPurchaseSuccess(product);
                    }
                    else
                    {
                        int result_code = result["detail"].AsInt;
                        if (state == State.processPending)
                        {
                            if (result_code == 5)
                            {
                                onPurchaseSuccess(product);
                            }
                            else
                            {
                                ui.ins.alert.alert("alert_ralvaren_iap_fail", true, result_code);
                            }
                        }
                        else
                        {
                            ui.ins.alert.alert("alert_ralvaren_iap_fail", true, result_code);
                        }
                    }

                    // Reached for any non-empty 200 reply, successful or not; on an empty or
                    // non-200 reply the purchase stays pending with the store.
                    controller.ConfirmPendingPurchase(e.purchasedProduct);
                }
            }
            else
            {
                ui.ins.warning.Add("warning_iap_banned", "ok", null);
                state = State.newPurchaseBanned;
            }

            isMyPurchaseProcessing = false;
            ui.ins.loading.num_loadRequest--;

            // Only newPurchasing returns to newPurchaseReady; the banned and processPending states
            // are kept.
            if (state == State.newPurchasing)
                state = State.newPurchaseReady;
        };

        //Post callback
        MyDebug.print("android purchase - sending receipt to ralvaren!");

        addon.ins.ralvaren.Post(0, "verifyGooglePayLoad", dict.ToString(), callback);
    }

    //[2019/07/17] IOS에서 영수증 인증 관련해서 보안 이슈에 현지화 가격 필요해졌음.
    public string localizedPriceString(string iap_item_name_withoutPrefix)
    {
        // Looks the product up by the same id without prefix that initialize registered it under.
        return controller.products.WithID(iap_item_name_withoutPrefix).metadata.localizedPriceString;
    }

    //[2019/07/17] IOS에서 영수증 인증 관련해서 보안 이슈에 현지화 가격 필요해졌음.
    public decimal localizedPrice(string iap_item_name_withoutPrefix)
    {
        return controller.products.WithID(iap_item_name_withoutPrefix).metadata.localizedPrice;
    }

    /// <summary>
    /// Must run before any purchase: Unity IAP reports back through OnInitialized or
    /// OnInitializeFailed on this object.
    /// </summary>
    public void initialize()
    {
        //Create Product Catalog
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (data_iap_element ele in data.ins.iap.elements)
        {
            builder.AddProduct(ele.name_withoutPrefix, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Checks run in order: initialized, signed in (otherwise sign-in starts and the caller must
    /// try again), purchasable, no queued verifications, no purchase in progress, not banned.
    /// </summary>
    public void Purchase(data_iap_element product)
    {
        if (!addon.ins.iap.isInitialized)
        {
            MyDebug.Log("UnityIAP.Purchase : Not Initialized");
            return;
        }

        if (!addon.ins.social.isConnected)
        {
            MyDebug.Log("UnityIAP.Purchase : Need Social SignIn");
            addon.ins.social.SignIn();
            return;
        }
        else if (!product.isPurchasable)
        {
            MyDebug.Log("UnityIAP.Purchase : Cannot Purchase");
            return;
        }

        else if (ProcessPurchaseActions.Count > 0)
        {
            MyDebug.Log("UnityIAP.Purchase : Has Process Purchase List : " + ProcessPurchaseActions.Count);
            return;
        }
        else if (state == State.newPurchasing)
        {
            MyDebug.Log("UnityIAP.Purchase : " + state.ToString());
            return;
        }
        else if (state == State.newPurchaseBanned)
        {
            ui.ins.warning.Add("warning_iap_banned", "ok", null);
            MyDebug.Log("UnityIAP.Purchase : " + state.ToString());
            return;
        }

        // Set before the server request so that a second Purchase call is rejected while the
        // payload is being fetched.
        state = State.newPurchasing;
        ui.ins.loading.num_loadRequest++;

        //여기서 결제 전처리
        //developerPayload값 가져오기

        JSONNode node = new JSONClass();
        node["userId"] = addon.ins.social.id;
        // The item id is the product's index in data.ins.iap.elements, so the server must use the
        // same element order.
        node["itemId"].AsInt = data.ins.iap.elements.IndexOf(product);
        // The price is truncated to an int, e.g. 1.99 becomes 1.
        node["price"].AsInt = (int)product.price;

        Action<int, string> ralvaren_callback = (response_status_code, www_data) =>
        {
            if (response_status_code == 200)
            {
                JSONNode return_var = JSONNode.Parse(www_data);

                MyDebug.print(return_var["developerPayLoad"].Value);

                // The result of this store purchase arrives later through ProcessPurchase or
                // OnPurchaseFailed.
                controller.InitiatePurchase(product.name_withoutPrefix, return_var["developerPayLoad"].Value);
            }
            else
            {
                Debug.Log("purchase fail");

                ui.ins.alert.alert("alert_ralvaren_needConnect", true);

                if (state == State.newPurchasing)
                    state = State.newPurchaseReady;
            }

            // Matches the increment made before the payload request, on both reply paths.
            ui.ins.loading.num_loadRequest--;
        };

        addon.ins.ralvaren.Post(0, "getGooglePayLoad", node.ToString(), ralvaren_callback);
    }

    /// <summary>
    /// Mails the product's rewards when it has any and is purchasable, and records the purchase
    /// with rewarded set to false.
    /// </summary>
    public void onPurchaseSuccess(data_iap_element product)
    {
        MyDebug.Log("Purchase Success / product : " + product);
        if (product != null)
        {
            MyDebug.Log("Purchase Success / product : " + product.name_withoutPrefix);
        }

        if (product.reward != null && product.reward.Count > 0 && product.isPurchasable)
        {
            player.ins.currency.Adds_Mail(product.reward, Vector3.zero, true, stringFormat.get_language("mail_shop_overflow"));
            player.ins.iap.purchased.Add(new player_iap_element(product, false));
        }

        // While a skin event is active, products event_001 to event_012 also add every skin of the
        // event, and any product mails the event currency.
        data_events_element eve = addon.ins.www.events_skin;
        if (eve != null)
        {
            MyDebug.Log("Event_now : " + eve.name + ", product name : " + product.name + ", name_withoutprefix : " + product.name_withoutPrefix);
            double num = 0;
            switch (product.name_withoutPrefix)
            {
                case "event_001":
                case "event_002":
                case "event_003":
                case "event_004":
                case "event_005":
                case "event_006":
                case "event_007":
                case "event_008":
                case "event_009":
                case "event_010":
                case "event_011":
                case "event_012":
                    {
                        if (eve.skins != null && eve.skins.Count > 0)
                        {
                            int i = 0;
                            int count = eve.skins.Count;
                            while (i < count)
                            {
                                player.ins.skin.Add(eve.skins[i], new Vector3?(Vector3.zero), true);
                                i++;
                            }
                        }
                        break;
                    }
            }

            MyDebug.Log("Event_num: " + num);
            CurNumPair item = new CurNumPair(eve.currency, num);
            player.ins.currency.Add_Mail(item, new Vector3?(Vector3.zero), true, stringFormat.get_language("mail_shop_overflow"));
        }

        // Every successful purchase also logs the purchase, sets the remove-ad setting, issues a
        // cloud save warning and refreshes the UI.
        addon.ins.facebook.LogPurchase(product);
        player.ins.setting.Set_RemoveAD();
        addon.ins.ralvaren.Cloud_Save_Warn();

        Refresher.UI.Invoke();
    }
    public void onPurchaseFailed(data_iap_element product)
    {
    }

    public void tryRestore()
    {
    }

    private void doRestore()
    {
    }
    /// <summary>
    /// Returning to newPurchaseReady lets Purchase be called again; any other state is kept.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        MyDebug.Log("UnityIAP.OnPurchaseFailed : " + string.Format("{0} Failed : {1}", i.metadata.localizedTitle, p));

        if (state == State.newPurchasing)
            state = State.newPurchaseReady;
    }
}
