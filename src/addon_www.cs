/*
 * Polls a version endpoint for server time and an update flag. It tries the last working URL
 * first, then two fixed ones. A good reply is text of the form seconds/flag: the seconds set time,
 * and the flag sets updateState. Together they decide whether an update prompt appears and whether
 * the event list for that date is loaded. Once player data is loaded, Update repeats the check
 * every COOLTIME seconds, and a change in connection state or a refresh request refreshes the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
public class addon_www : MonoBehaviour
{
	public enum UpdateState
	{
		none,
		soft,
		hard,
	}

	public const float COOLTIME = 60f;
	public List<data_events_element> events = new List<data_events_element>();
	public ObscuredBool isConnected { get; private set; }
	public System.DateTime time { get; private set; }
	public int time_in_seconds
	{
		get
		{
			System.TimeSpan span = time - (new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc));
			return (int)span.TotalSeconds;
		}
	}
	public ObscuredFloat version { get; private set; }
	public UpdateState updateState { get; private set; }


	string url
	{
		get
		{
			// The build version is formatted with three decimals in the invariant culture, so
			// version 1.5 becomes 1.500 in the path on every device locale.
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://version.host.example/ocn/google/{0:f3}.php", Main.ins.BuildOptions.Version);
		}
	}

	string url2
	{
		get
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "http://gm.backup.example/google/{0:f3}.php", Main.ins.BuildOptions.Version);
		}
	}

	bool updateCanceled = false;
	string url_lastSuccess = null;
	float cooltime = 0f;







	public void Connect(bool alert, bool refresh)
	{
		StartCoroutine(IE_Connect(alert, refresh));
		cooltime = COOLTIME;
	}

	public System.DateTime UnixTimeStampToDateTime(double unixTimeStamp)
	{
		// Unix timestamp is seconds past epoch
		System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
		dtDateTime = dtDateTime.AddSeconds(unixTimeStamp);
		return dtDateTime;
	}

	public IEnumerator IE_Connect(bool alert, bool refresh)
	{
		cooltime = COOLTIME;
		WWW www = null;
		string lasturl = string.Empty;
		bool success1 = false,
			success2 = false;

		bool beforeConnect = isConnected;
		// Trying the last working URL first skips a known failing primary. A request counts as
		// good only when it has no error and a non-empty body.
		if (!string.IsNullOrEmpty(url_lastSuccess))
		{
			www = new WWW(url_lastSuccess);
			lasturl = url_lastSuccess;
			yield return www;

			success1 = string.IsNullOrEmpty(www.error);
			success2 = !string.IsNullOrEmpty(www.text);
		}


		if (!(success1 && success2))
		{
			www = new WWW(url);
			lasturl = url;
			yield return www;

			success1 = string.IsNullOrEmpty(www.error);
			success2 = !string.IsNullOrEmpty(www.text);
		}

		if (!(success1 && success2))
		{
			www = new WWW(url2);
			lasturl = url2;
			yield return www;

			success1 = string.IsNullOrEmpty(www.error);
			success2 = !string.IsNullOrEmpty(www.text);
		}

		if (success1 && success2)
		{
			isConnected = true;
			url_lastSuccess = lasturl;

			var splited = www.text.Split('/');
			// The reply needs at least two '/'-separated fields: seconds since the epoch, then the
			// numeric UpdateState. For example, '60/1' gives one minute past the epoch and soft.
			time = UnixTimeStampToDateTime(double.Parse(splited[0]));
			updateState = (UpdateState)int.Parse(splited[1]);

			Action showAlert = () =>
			{
				// updateCanceled limits the update prompt to at most once per component lifetime.
				if (updateCanceled == false)
				{
					updateCanceled = true;
					ui.ins.warning.Add("warning_addon_www_version", "continue", "cancel", () =>
						addon.ins.url.Open_Market());
				}
			};

			Action removeEvents = () =>
			{
				events = data.ins.events.Get_element_byDate(time);
				player.ins.www.reward_hottime();
				player.ins.www.store_refill_auto();
			};


			switch (updateState)
			{
				case UpdateState.none:
					removeEvents();
					break;
				case UpdateState.soft:
					showAlert();
					removeEvents();
					break;
				// A hard update empties the event list and skips the hot-time reward and store
				// refill.
				case UpdateState.hard:
					showAlert();
					events = new List<data_events_element>();
					break;
			}
		}
		else
		{
			if (alert)
			{
				ui.ins.alert.alert("alert_www_connect");
			}
			MyDebug.Log(www.error);
			isConnected = false;
			// Clearing the last-success URL makes the next attempt start from the primary URL.
			url_lastSuccess = string.Empty;
			time = DateTime.MinValue;
			events = new List<data_events_element>();
		}

		Debug.Log(url_lastSuccess);

		if (beforeConnect != isConnected || refresh != false)
		{
			if (player.isLoaded)
			{
				Refresher.UI.Invoke();
			}
		}
	}
   

    void Update()
	{
		if (player.isLoaded == false)
			return;
		// The countdown runs only after player data is loaded, and Connect resets it to COOLTIME.
		cooltime -= Time.deltaTime;
		if (cooltime <= 0f)
		{
			Connect(false, true);
			cooltime = COOLTIME;
		}
	}

	public int date
	{
		get
		{
			var t = time;
			// Packs the date as a yyyymmdd integer, so month 3 and day 7 give a value ending in
			// 0307.
			return t.Year * 10000 + t.Month * 100 + t.Day;
		}
	}

	public data_events_element events_skin
	{
		get
		{
			// Returns the first event that has a currency, or null when there is none.
			return this.events.Where(events => events.currency != null).FirstOrDefault();
		}
	}

	public data_quest_element events_quest
	{
		get
		{
			return this.events.Where(events => events.quest != null).Select(events => events.quest).FirstOrDefault();
		}
	}
}
