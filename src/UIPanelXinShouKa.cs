/*
 * Redeems a card number and password through a web call. `Awake` caches the existing
 * `PanelXinShouKa` child's fields and buttons. The confirm button stores the inputs and a start
 * time, then schedules `ExchangeXsk`. That method polls the web interface every 2 seconds while
 * the server answers 120, and stops after 120 seconds, on success or on any other reply. A
 * successful reply adds the returned props to storage and shows them in the get-item panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelXinShouKa : UIPanelBase
{
    public static UIPanelXinShouKa instance;
    private const string TAG = "UIPanelXinShouKa-> ";

    Transform m_trSelfPanel;

    Button m_btnExit;
    Button m_btnSure;

    InputField m_inputKaHao;
    InputField m_inputMiMa;

    /// <summary>
    /// Seconds after the confirm press after which the next poll reports a timeout instead of
    /// calling the server.
    /// </summary>
    float m_fTimeOut = 120f;
    /// <summary>
    /// Seconds between polls while the server answers 120.
    /// </summary>
    float m_fCheckTimeUnit = 2f;
    /// <summary>
    /// Time of the latest confirm press; it also marks which request a response belongs to.
    /// </summary>
    float m_fStartTime;
    float m_fWaitCount;
    string m_sKaHao;
    string m_sMiMa;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Unlike the other panels, there is no prefab fallback here, so this child must already
        // exist under the object.
        m_trSelfPanel = transform.FindChild("PanelXinShouKa");
        Transform trContent = m_trSelfPanel.FindChild("PanelContent");

        SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Scale1);

        Hide(false);

        m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
        m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();

        m_inputKaHao = trContent.FindChild("InputFieldKaHao").GetComponent<InputField>();
        m_inputMiMa = trContent.FindChild("InputFieldMiMa").GetComponent<InputField>();

        m_btnExit.onClick.AddListener(() => { OnClick(m_btnExit); });
        m_btnSure.onClick.AddListener(() => { OnClick(m_btnSure); });

    }

    void OnClick(Button btn)
    {
        AudioCtr.instance.PlayKeySound();
        if (btn == m_btnExit)
        {
            Hide(true);
        }
        else if (btn == m_btnSure)
        {
            // Nothing happens unless both fields have text. The inputs are copied so later edits
            // do not change the polled request, and any pending poll is cancelled before a new one
            // starts right away.
            if (m_inputKaHao.text.Length > 0 && m_inputMiMa.text.Length > 0)
            {
                UIPublicPanelKeepOut.instance.Show();

                m_fStartTime = Time.time;
                m_fWaitCount = 0;
                m_sKaHao = m_inputKaHao.text;
                m_sMiMa = m_inputMiMa.text;
                CancelInvoke("ExchangeXsk");
                Invoke("ExchangeXsk", 0f);
            }
        }
    }

    void ExchangeXsk()
    {
        Debug.Log(TAG + "新手卡等待次数：" + m_fWaitCount);
        // Example: a press at time 10 that keeps getting 120 polls about every 2 seconds; the
        // first call after time 130 hides the overlay and shows the timeout tip.
        if (Time.time - m_fStartTime > m_fTimeOut)
        {
            UIPublicPanelKeepOut.instance.Hide(true);
            UIPublicPanelTip.instance.Show("新手卡兑换超时");
        }
        else
        {
            // Captured so that a response can tell whether a newer press has replaced its request.
            float fStartTime = m_fStartTime;
            WebInterface.instance.ExchangeXsk(m_sKaHao, m_sMiMa, GlobalUnits.s_gUserData.dwUserID.ToString(),
                (sSucData) =>
                {
                    // Every parsed or unparsed success response hides the overlay and the panel,
                    // including a 120 reply, so polling goes on with the panel closed.
                    UIPublicPanelKeepOut.instance.Hide(true);
                    Hide(false);
                    XSKData xsk = new XSKData();
                    if (ReadJson.ReadObj<XSKData>(sSucData, ref xsk))
                    {
                        if (xsk.Result == 10000)//兑换成功
                        {
                            if (xsk.Data != null && xsk.Data.Length > 0)
                            {
                                GlobalDef.tagPropItemInfo[] tagItemArr = new GlobalDef.tagPropItemInfo[xsk.Data.Length];

                                for (int i = 0; i < xsk.Data.Length; i++)
                                {
                                    GlobalDef.tagPropItemInfo item = new GlobalDef.tagPropItemInfo();
                                    item.dwPropID = (uint)xsk.Data[i].ID;
                                    item.dwCount = (uint)xsk.Data[i].Value;
                                    tagItemArr[i] = item;

                                    // Each returned entry updates storage by prop ID and count,
                                    // and the gold and diamond display is refreshed once after the
                                    // loop.
                                    DataStorage.UpdateUserPropCount((int) item.dwPropID, (int) item.dwCount);
                                }
                                UIPlaza.instance.UpdateGoldAndDiamond();

                                UIPublicPanelGetItem.instance.Set(tagItemArr);
                                UIPublicPanelGetItem.instance.Show();
                            }
                        }
                        else if (xsk.Result == 120)//等待资数据接口执行完毕
                        {
                            // Polls again only if no newer press has changed the start time, so a
                            // late reply from an old request does not start a second poll chain.
                            if (fStartTime == m_fStartTime)
                            {
                                m_fWaitCount++;
                                Invoke("ExchangeXsk", m_fCheckTimeUnit);
                            }
                        }
                        else
                        {
                            UIPublicPanelTip.instance.Show(xsk.Message);
                        }
                    }
                    else
                    {
                        UIPublicPanelTip.instance.Show("数据解析失败，请检查网络连接或稍后再试！");
                    }
                },
                (sFailData) =>
                {
                    UIPublicPanelKeepOut.instance.Hide(true);
                    UIPublicPanelTip.instance.Show(sFailData);
                }
            );

        }

    }

    public override void Show()
    {
        // The inputs are cleared each time the panel opens, so stored card details from a previous
        // attempt are not shown.
        base.Show();
        m_inputKaHao.text = string.Empty;
        m_inputMiMa.text = string.Empty;
    }

}
