/// <summary>
/// Pairs a purchase's data asset with whether its reward has already been given.
/// </summary>
public class player_iap_element{
	public data_iap_element iap_data{get;private set;}
	public bool rewarded;
	public player_iap_element(data_iap_element iap_data, bool rewarded){
		this.iap_data=iap_data;
		this.rewarded=rewarded;
	}
}
