using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

public class addon_android : MonoBehaviour
{
    //안드로이드 버전에 따라 런타임 권한 요청에

    private static Action OnAfterCheckPermission;

    private string string_prefix = "android.permission.";
    private string[] _permissionNames = new string[0];

    private bool isDone = false;

    public IEnumerator IE_Check()
    {
        isDone = false;
        MadPlugin.instance.setPluginDebug(false);
        try
        {
            requestPermission();
        }
        catch (Exception ex)
        {
            MyDebug.Log(ex);
        }
        while (!isDone)
        {
            yield return null;
        }
    }

    public void requestPermission()
    {
        List<string> requestPermissions = checkPermission(_permissionNames);
        if (requestPermissions.Count <= 0)
        {
            onRequestPermissionResult(true, null);
        }
        else
        {
            //설명을 띄울 퍼미션 검사
            List<string> needPermission = getNeedDescriptionPermission(requestPermissions);

            if (needPermission.Count > 0)
            {
                //설명을 띄울 퍼미션이있으면 사용자 요청에 따라 설명을 띄운 다음 퍼미션 요청하고
                MyDebug.Log("need description count for permission:  " + needPermission.Count);
                showPermissionDescription(requestPermissions);
            }
            else
            {
                //아니면 바로 퍼미션 요청
                requestPermission(requestPermissions);
            }
        }
    }

    /// <summary>
    /// 퍼미션 허가 안 된 거 만 추려내기
    /// </summary>
    /// <param name="permissionNames"></param>
    /// <returns></returns>
    private List<string> checkPermission(string[] permissionNames)
    {
        List<string> requestPermissions = new List<string>();
        foreach (string permission in permissionNames)
        {
            if (!MadPlugin.instance.checkPermission(permission))
            {
                requestPermissions.Add(permission);
            }
        }
        return requestPermissions;
    }

    /// <summary>
    /// 설명을 띄울 퍼미션 만 추려내기
    /// </summary>
    /// <returns>The need description permission.</returns>
    /// <param name="requestPermissionNames">Request permission names.</param>
    private List<string> getNeedDescriptionPermission(List<string> requestPermissionNames)
    {
        MyDebug.Log("getNeedDescriptionPermission() ss");
        List<string> result = new List<string>();
        foreach (string permission in requestPermissionNames)
        {
            bool isNeedPermission = false;
#if PLATFORM_ANDROID
            if (isNeedPermission = MadPlugin.instance.shouldShowRequestPermissionRationale(permission))
            {
                MyDebug.Log("shouldShowRequestPermissionRationale()  " + permission + "-" + isNeedPermission);
                result.Add(permission);
            }
#endif
        }
        MyDebug.Log("getNeedDescriptionPermission() ee result count : " + result.Count);
        return result;
    }

    private void requestPermission(List<string> requestPermissionNames)
    {
        string permissionString = string.Empty;
        if (requestPermissionNames.Count <= 0)
        { return; }

#if PLATFORM_ANDROID
        permissionString = string.Join(",", requestPermissionNames.ToArray());
        MadPlugin.instance.requestPermission(permissionString, new MadPlugin.RequestPermissionResult(onRequestPermissionResult));
#endif
    }

    private void onRequestPermissionResult(bool success, string[] failPermission)
    {
        if (success)
        {
            isDone = true;
            return;
        }
        else
        {//설정화면 보여주고 실행 종료
            showGameNotiQuit();
        }
    }

    /// <summary>
    /// 퍼미션 설명
    /// </summary>
    /// <param name="needPermission"></param>
    private void showPermissionDescription(List<string> needPermission)
    {
        int need_permission_count = needPermission.Count;

        if (need_permission_count > 0)
        {
            string[] permission_discriptions = new string[need_permission_count];

            for (int i = 0; i < need_permission_count; i++)
            {
                string permission_tag = needPermission[i].Replace(string_prefix, string.Empty);
                permission_discriptions[i] += stringFormat.get_language("warning_android_" + permission_tag);
            }
            string discription = string.Join("\n", permission_discriptions);

            ui.ins.warning.Add("warning_android_info", "next", string.Empty, () => { requestPermission(needPermission); }, discription);
        }
        else
        {
            ui.ins.warning.Add("warning_android_info_none", "next", string.Empty, () => { requestPermission(needPermission); });
        }
    }

    private void showGameNotiQuit()
    {
        ui.ins.warning.Add("warning_android_quit", "quit", string.Empty, () => { Application.Quit(); });
    }
}
