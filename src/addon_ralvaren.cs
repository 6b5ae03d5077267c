using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SimpleJSON_Ex;
using UnityEngine;

/// <summary>
/// Client of the game server: purchase payloads, cloud save and load by social id, coupons and
/// notices. Every call is a JSON POST to server_url + api; the answer is JSON with "success" and,
/// on failure, a "detail" code.
/// </summary>
public class addon_ralvaren : MonoBehaviour
{
    /// <summary>Base address of the game server; each api is a path under it.</summary>
    public string server_url = "http://game.server.example/api/";

    public addon_ralvaren_notice notice = new addon_ralvaren_notice();

    void OnEnable()
    {
        // New notice gifts are fetched after every load of the save.
        Refresher.Initiate.AddListener(notice.Connect);
    }

    void OnDisable()
    {
        Refresher.Initiate.RemoveListener(notice.Connect);
    }

    #region Post
    /// <summary>
    /// The callback gets the HTTP status (0 when no answer came) and the body. Every caller passes
    /// retry 0: one try.
    /// </summary>
    public void Post(int retry, string api, string jsonBody, Action<int, string> callback)
    {
        StartCoroutine(IE_Post(api, jsonBody, callback));
    }

    IEnumerator IE_Post(string api, string jsonBody, Action<int, string> callback)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        WWW www = new WWW(server_url + api, Encoding.UTF8.GetBytes(jsonBody), headers);
        yield return www;
        callback(Status_of(www), www.text);
    }

    static int Status_of(WWW www)
    {
        string line;
        if (www.responseHeaders != null && www.responseHeaders.TryGetValue("STATUS", out line))
        {
            // "HTTP/1.1 200 OK"
            string[] parts = line.Split(' ');
            int code;
            if (parts.Length > 1 && int.TryParse(parts[1], out code))
            {
                return code;
            }
        }
        return 0;
    }

    /// <summary>The parsed body of a 200 answer, or null.</summary>
    static JSONNode Answer_of(int status, string body)
    {
        if (status != 200 || string.IsNullOrEmpty(body))
        {
            return null;
        }
        return JSONNode.Parse(body);
    }
    #endregion

    #region Cloud
    /// <summary>Asks first, then uploads the save under the signed-in id.</summary>
    public void Cloud_Save_Warn()
    {
        if (!Can_Save(true))
        {
            return;
        }
        ui.ins.warning.Add("warning_ralvaren_cloud_save", "agree", "cancel", () => Cloud_Save(true));
    }

    /// <summary>Uploads without asking or alerting (the autosave option).</summary>
    public void Cloud_Save_Auto()
    {
        if (!Can_Save(false))
        {
            return;
        }
        Cloud_Save(false);
    }

    /// <summary>
    /// Needs a sign-in and a loaded save that belongs to the signed-in account, so one account's
    /// record never overwrites another's cloud copy.
    /// </summary>
    bool Can_Save(bool alert)
    {
        if (!player.isLoaded || player.ins.isCheated)
        {
            return false;
        }
        if (!addon.ins.social.isConnected)
        {
            if (alert)
            {
                ui.ins.alert.alert("alert_ralvaren_needConnect", true);
                addon.ins.social.SignIn();
            }
            return false;
        }
        if (!player.ins.setting.Check_GPGS_id(addon.ins.social.id))
        {
            if (alert)
            {
                ui.ins.alert.alert("alert_ralvaren_cloud_id", true);
            }
            return false;
        }
        return true;
    }

    void Cloud_Save(bool alert)
    {
        // Save writes the current state into player.ins.json, the same text the device keeps.
        player.ins.Save();

        JSONNode node = new JSONClass();
        node["userId"] = addon.ins.social.id;
        node["data"] = player.ins.json.ToString();

        if (alert)
        {
            ui.ins.loading.num_loadRequest++;
        }
        Post(0, "saveCloud", node.ToString(), (status, body) =>
        {
            if (!alert)
            {
                return;
            }
            ui.ins.loading.num_loadRequest--;
            JSONNode answer = Answer_of(status, body);
            if (answer == null)
            {
                ui.ins.alert.alert("alert_ralvaren_needConnect", true);
            }
            else if (answer["success"].AsBool)
            {
                ui.ins.alert.alert("alert_ralvaren_cloud_save_done", false);
            }
            else
            {
                ui.ins.alert.alert("alert_ralvaren_cloud_fail", true, answer["detail"].AsInt);
            }
        });
    }

    /// <summary>Asks first, then replaces the local save with that id's cloud copy and restarts.</summary>
    public void Cloud_Load_Warn(string userId)
    {
        if (string.IsNullOrEmpty(userId))
        {
            ui.ins.alert.alert("alert_ralvaren_needConnect", true);
            return;
        }
        ui.ins.warning.Add("warning_ralvaren_cloud_load", "agree", "cancel", () => Cloud_Load(userId));
    }

    void Cloud_Load(string userId)
    {
        JSONNode node = new JSONClass();
        node["userId"] = userId;

        ui.ins.loading.num_loadRequest++;
        Post(0, "loadCloud", node.ToString(), (status, body) =>
        {
            ui.ins.loading.num_loadRequest--;
            JSONNode answer = Answer_of(status, body);
            if (answer == null)
            {
                ui.ins.alert.alert("alert_ralvaren_needConnect", true);
            }
            else if (answer["success"].AsBool)
            {
                player.ins.LoadCloud(answer["data"].Value);
            }
            else
            {
                ui.ins.alert.alert("alert_ralvaren_cloud_fail", true, answer["detail"].AsInt);
            }
        });
    }
    #endregion

    #region Coupon
    /// <summary>
    /// The server answers the coupon's reward once per account; it is mailed. Every caller passes
    /// alert true: the outcome is always reported.
    /// </summary>
    public void Coupon_Request(string code, bool alert)
    {
        if (!addon.ins.social.isConnected)
        {
            ui.ins.alert.alert("alert_ralvaren_needConnect", true);
            return;
        }

        JSONNode node = new JSONClass();
        node["userId"] = addon.ins.social.id;
        node["code"] = code;

        ui.ins.loading.num_loadRequest++;
        Post(0, "useCoupon", node.ToString(), (status, body) =>
        {
            ui.ins.loading.num_loadRequest--;
            JSONNode answer = Answer_of(status, body);
            if (answer == null)
            {
                ui.ins.alert.alert("alert_ralvaren_needConnect", true);
                return;
            }
            if (!answer["success"].AsBool)
            {
                ui.ins.alert.alert("alert_ralvaren_coupon_fail", true, answer["detail"].AsInt);
                return;
            }

            string title = answer["info"][addon_setting.lang_type_string];
            foreach (string key in answer["reward"].Keys)
            {
                player.ins.mail.Add(new CurNumPair(data.ins.currecny.Get_Dic(key), answer["reward"][key].AsInt), title);
            }
            ui.ins.alert.alert("alert_ralvaren_coupon_done", false);
            Refresher.UI.Invoke();
        });
    }
    #endregion

    #region Notice
    /// <summary>
    /// The notice JSON: live, testermod and godmod branches, each with numbered gifts. The only
    /// caller passes no onFail; a failed request is dropped.
    /// </summary>
    public void Get_Notice(Action<JSONNode> onSuccess, Action onFail)
    {
        Post(0, "getNotice", "{}", (status, body) =>
        {
            JSONNode answer = Answer_of(status, body);
            if (answer != null)
            {
                onSuccess(answer);
            }
        });
    }
    #endregion
}
