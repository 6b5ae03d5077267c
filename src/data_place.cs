/*
 * Loads every data_place_element asset under the Resources path SO/place into list and indexes
 * them by asset name in dic.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class data_place {
    public List< data_place_element > list {
        get;
        private set;
    }

    public Dictionary< string , data_place_element > dic {
        get;
        private set;
    }

    public enum Type {
        harbor, field , special, monument, legend, farm
    }

    public void Set_Dic () {
        list = Resources.LoadAll( "SO/place" , typeof( data_place_element ) ).Cast<data_place_element>().ToList();

        dic = new Dictionary<string , data_place_element>();
        foreach ( var item in list )
        {
            // Unlike list, dic skips prevent_load assets, and the first asset with a given name
            // wins.
            if ( item.prevent_load == false && !dic.ContainsKey( item.name ) ) 
            {
                dic.Add( item.name , item );
            }
        }
    }
}
