/*
 * A mail carrying one currency reward, a text and a timestamp, read from and written to JSON. Time
 * is stored as an OLE Automation date double. The reward currency is saved by name and resolved
 * through data.ins.currecny on load.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using System;
using UnityEngine;



public class player_mail_element
{
    public CurNumPair reward;
    public string text;
    public DateTime time;

    public player_mail_element(JSONNode json)
    {
        // Defaults to an empty pair, so a JSON-loaded mail never has a null reward.
        reward = new CurNumPair();
        if (json["reward"] != null) reward = new CurNumPair(data.ins.currecny.Get_Dic(json["reward"]["cur"]), json["reward"]["num"].AsDouble);
        if (json["text"] != null) text = json["text"];
        // A mail without a saved time takes the load moment as its time.
        if (json["time"] != null) time = DateTime.FromOADate(json["time"].AsDouble);
        else time = DateTime.Now;
    }

    public player_mail_element(CurNumPair reward, string text, DateTime time)
    {
        this.reward = reward;
        this.text = text;
        this.time = time;
    }

    public JSONNode toJson()
    {
        JSONNode json = new JSONClass();
        if (text != null) json["text"] = text;

        json["time"].AsDouble = time.ToOADate();

        // Only the three-argument constructor can leave reward null; then the reward block is left
        // out of the JSON.
        if (reward != null)
        {
            json["reward"]["cur"] = reward.currency.name;
            json["reward"]["num"].AsDouble = reward.num;
        }


        return json;
    }
}
