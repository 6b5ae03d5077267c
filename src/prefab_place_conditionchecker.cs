/*
 * Keeps one object of conditions_list visible, chosen again on enable and on each UI refresh
 * broadcast.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class prefab_place_conditionchecker : MonoBehaviour
{
    [Serializable]
    public class PlaceActivateCondition
    {
        public GameObject obj;
        public DimensionalConditionChecker condition_checker;

        public bool check_condition() { return condition_checker.check_condition(); }
    }

    public List<PlaceActivateCondition> conditions_list;

    void OnEnable()
    {
       
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
    }

    void OnDisable()
    {
       
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        // An empty list leaves every object as it is.
        if (conditions_list.Count == 0)
            return;

        //현재 차원에 부합하도록 하기
        var condition =
            (from l in conditions_list
             where l.check_condition()
             orderby conditions_list.IndexOf(l) descending
             select l.obj).ToArray();
        // Among entries whose condition passes, the one with the highest index wins: with entries
        // 0 and 2 passing, entry 2's object is shown. If none passes, First throws
        // InvalidOperationException before any object is toggled.
        var shown_object =
            (from l in conditions_list
             where l.check_condition()
             orderby conditions_list.IndexOf(l) descending
             select l.obj).First();
        
        //숨기기 작업
        foreach(PlaceActivateCondition l in conditions_list)
        {
            l.obj.SetActive(l.obj == shown_object);
           
        }
    }
    
}
