/*
 * Loads all data_skill_element assets under the Resources path SO/skill, with no prevent_load
 * filter, into list and a name-keyed dic, and exposes lookups for three skills by fixed asset
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_skill {

    public List< data_skill_element > list;

    public Dictionary< string , data_skill_element > dic {
        get;
        protected set;
    }

    public void Set_Dic () {
        var objs = Resources.LoadAll( "SO/skill" , typeof( data_skill_element ) );
        list = new List< data_skill_element >();
        dic = new Dictionary< string , data_skill_element >();
        foreach ( data_skill_element item in objs ) {
            list.Add( item );
            if ( !dic.ContainsKey( item.name ) )
            {
                dic.Add( item.name , item );
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing, so fish, speed and haste are null when
    /// their asset is absent.
    /// </summary>
    public data_skill_element Get_Dic ( string name ) {
        if ( dic.ContainsKey( name ) ) {
            return dic[ name ];
        }
        else {
            return null;
        }
    }

    public data_skill_element fish {
        get { return Get_Dic("skill_fish"); }
    }

    public data_skill_element speed {
        get { return Get_Dic("skill_speed");}   
    }

    public data_skill_element haste {
        get { return Get_Dic("skill_haste"); }
    }
}
