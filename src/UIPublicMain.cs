/*
 * Keeps one public UI root alive across scene loads and attaches the shared panel components to
 * its CanvasPublic child. Awake destroys any later copy, so the static flag and instance are set
 * by the first copy only. ShowChildCanvas toggles the whole canvas.
 */
using UnityEngine;

public class UIPublicMain : MonoBehaviour
{
    static public bool s_bExist = false;
    public static UIPublicMain instance = null;

    GameObject goCanvasPublic;

    void Awake()
    {
        if (s_bExist == true)
        {
            Destroy(this.gameObject);
            return;
        }
        // The s_bExist check above stops a scene that loads this object again from adding a second
        // persistent copy.
        DontDestroyOnLoad(this.gameObject);
        s_bExist = true;
        instance = this;

        AddUIComponent();
    }
    

    void AddUIComponent()
    {
        // A CanvasPublic child is required; if it is missing, FindChild returns null and reading
        // gameObject throws.
        goCanvasPublic = transform.FindChild("CanvasPublic").gameObject;

        Util.AddAnyComponent<UIPublicPanelGameSet>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelKeepOut>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelTip>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelTipMore>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelTipExit>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicSmallTip>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelGetItem>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicRollMessage>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicRollMsgRedPacket>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelOrderPay>(goCanvasPublic);

        Util.AddAnyComponent<UIPublicPanelXSYD>(goCanvasPublic);

        Util.AddAnyComponent<UIPanelShiMingRenZheng>(goCanvasPublic);
    }

    public void ShowChildCanvas(bool bShow)
    {
        // Unity's null check also skips the call when Awake has not assigned the canvas yet or the
        // canvas has been destroyed.
        if (goCanvasPublic)
        {
            goCanvasPublic.SetActive(bShow);
        }
    }
}
