/*
 * Keeps the player's purchase records and a list of verification entries, and writes both into
 * player.ins.json under "iap" and reads them back when Refresher's Save and Load events fire.
 * purchased holds one element per granted product with a rewarded flag. verifyInfos holds payload,
 * product id and receipt strings, with helpers that add a payload only when it is not already
 * present and remove an entry by its payload.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;

public class player_iap : MonoBehaviour
{
    public List<player_iap_element> purchased = new List<player_iap_element>();

    public class VerifyInfo
    {
        public string payload;
        public string product_id;
        public string receipt;

        /// <summary>
        /// Null arguments are stored as empty strings, so Save and the Equals lookups never see
        /// null fields.
        /// </summary>
        public VerifyInfo(string payload, string product_id, string receipt)
        {
            this.payload = payload ?? string.Empty;
            this.product_id = product_id ?? string.Empty;
            this.receipt = receipt ?? string.Empty;
        }

        /// <summary>
        /// Null for an empty product id; otherwise looked up by that id in the IAP data.
        /// </summary>
        public data_iap_element product
        {
            get
            {
                if (string.IsNullOrEmpty(product_id))
                {
                    return null;
                }
                return data.ins.iap.Get_element(product_id, false);
            }
        }
    }
    /// <summary>
    /// Created once in Awake, before any Load.
    /// </summary>
    public List<VerifyInfo> verifyInfos { get; private set; }

    void Awake()
    {
        // Registered in Awake, so loading and saving happen only through these events.
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);

        verifyInfos = new List<VerifyInfo>();
    }

    void Load()
    {
        // Replaced on every Load, so records from an earlier load are dropped.
        purchased = new List<player_iap_element>();

        // Consume's verify info
        if (player.ins.json["iap"]["purchased"] != null)
        {
            int count = player.ins.json["iap"]["purchased"].Count;
            for (int i = 0; i < count; i++)
            {
                // item_code holds the name without prefix, as written by Save.
                data_iap_element product = data.ins.iap.Get_element(player.ins.json["iap"]["purchased"][i]["item_code"].Value, false);
                player_iap_element ele = new player_iap_element(product, player.ins.json["iap"]["purchased"][i]["rewarded"].AsBool);
                purchased.Add(ele);
            }
        }

        // By XSolla Payload infos
        if (player.ins.json["iap"]["verifyinfos"] != null)
        {
            int count = player.ins.json["iap"]["verifyinfos"].Count;
            for (int i = 0; i < count; i++)
            {
                string i1 = player.ins.json["iap"]["verifyinfos"][i]["payload"];
                string i2 = player.ins.json["iap"]["verifyinfos"][i]["product_id"];
                string i3 = player.ins.json["iap"]["verifyinfos"][i]["receipt"];

                verifyInfos.Add(new VerifyInfo(i1, i2, i3));
            }
        }
    }
    void Save()
    {
        // Consume's verify info
        int count = purchased.Count;
        // Each Save replaces both arrays, so entries removed from the lists do not remain in the
        // saved JSON.
        player.ins.json["iap"]["purchased"] = new JSONArray();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                player.ins.json["iap"]["purchased"][i]["item_code"] = purchased[i].iap_data.name_withoutPrefix;
                player.ins.json["iap"]["purchased"][i]["rewarded"].AsBool = purchased[i].rewarded;
            }
        }

        // By XSolla Payload infos
        count = verifyInfos.Count;
        player.ins.json["iap"]["verifyinfos"] = new JSONArray();
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                player.ins.json["iap"]["verifyinfos"][i]["payload"] = verifyInfos[i].payload;
                player.ins.json["iap"]["verifyinfos"][i]["product_id"] = verifyInfos[i].product_id;
                player.ins.json["iap"]["verifyinfos"][i]["receipt"] = verifyInfos[i].receipt;
            }
        }
    }

    /// <summary>
    /// Compares by reference, so it matches only records that point to the same data element.
    /// </summary>
    public bool bought_item(data_iap_element iap_data)
    {
        foreach (var bought in purchased)
        {
            if (bought.iap_data == iap_data)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An existing payload is only logged, so the list holds each payload added here once.
    /// </summary>
    public void add_verifyinfo_xsolla(string value)
    {
        if (verifyinfos_contains_payload(value) != -1)
        {
            UnityEngine.Debug.Log("payload already exists");
        }
        else
        {
            verifyInfos.Add(new VerifyInfo(value, string.Empty, string.Empty));
        }
    }

    /// <summary>
    /// Removes the first entry with this payload and does nothing when there is none.
    /// </summary>
    public void remove_verifyinfo_xsolla(string value)
    {
        int index = verifyinfos_contains_payload(value);
        if (index != -1)
        {
            verifyInfos.RemoveAt(index);
        }
    }

    //ISSUE #2970 중복구매 방지
    #region [ ISSUE #2970 ]
    private int verifyinfos_contains_payload(string payload)
    {
        for (int i = 0; i < verifyInfos.Count; i++)
        {
            if (payload.Equals(verifyInfos[i].payload))
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Same search as above, but matching on the receipt.
    /// </summary>
    private int verifyinfos_contains_receipt(string receipt)
    {
        for (int i = 0; i < verifyInfos.Count; i++)
        {
            if (receipt.Equals(verifyInfos[i].receipt))
                return i;
        }

        return -1;
    }
    #endregion
}
