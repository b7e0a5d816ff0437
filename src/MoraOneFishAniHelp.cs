/*
 * Passes the OnShowPunch animation event on FishBody to the callback set by MoraOneFish.
 */
using UnityEngine;
using System;

public class MoraOneFishAniHelp : MonoBehaviour
{
    public Action AcShowPunchCallBack { get; set; }

    public void OnShowPunch()
    {
        if (AcShowPunchCallBack != null)
        {
            AcShowPunchCallBack();
        }
    }
}
