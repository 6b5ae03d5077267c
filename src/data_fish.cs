/*
 * Loads every data_fish_element asset under the Resources path SO/fish, keeping those without
 * prevent_load in list and in dic by asset name.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_fish {    

    public List< data_fish_element > list;

    public Dictionary< string , data_fish_element > dic {
        get;
        protected set;
    }

    public void Set_Dic () {
        var objs = Resources.LoadAll( "SO/fish" , typeof( data_fish_element ) );
        list = new List< data_fish_element >();
        dic = new Dictionary< string , data_fish_element >();
        foreach ( data_fish_element item in objs )
        {
            if ( item.prevent_load == false )
            {
                list.Add( item );
                // If two assets share a name, the first one loaded stays in dic while both remain
                // in list.
                if ( !dic.ContainsKey( item.name ) ) {
                    dic.Add( item.name , item );
                }
            }
        }
    }

    public enum Type { 
        nor,rare,boss,legend,hidden, infinite
    }
}
