/*
 * Loads every data_iap_element asset under Resources "SO/iap" and finds entries by exact asset
 * name.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
//--------------------------------------------------
// IAP데이터
//--------------------------------------------------
public class data_iap {
	public List<data_iap_element> elements;
	public data_iap(){}

	public void LoadAll(){
		this.elements=Resources.LoadAll("SO/iap", typeof(data_iap_element)).Cast<data_iap_element>().ToList();
	}
	/// <summary>
	/// When withPrefix is false, the "iap_" prefix is added, so "gem" looks up "iap_gem".
	/// </summary>
	public data_iap_element Get_element(string name, bool withPrefix){
		if(withPrefix==true){
			return this.Get_element(name);
		}
		return this.Get_element(string.Format("iap_{0}", name));
	}
	public data_iap_element Get_element(string name){
		// LoadAll must run first so that elements is set; First throws if no asset has that name.
		return elements.Where((data_iap_element l) => l.name == name).First();
	}
}
