/*
 * Runs a phone-binding dialog. On first access the singleton finds or builds its panel, wires its
 * buttons and hides it. The get-code button checks the number and asks the server for a code. On
 * result 10000 it swaps the button for a countdown label driven by a timer registered under a
 * fixed key. The confirm button sends the code and number, and on 10000 marks the phone as bound
 * and closes the dialog. m_nLeftTime is shared by the server reply and the timer ticks, and
 * OnDestroy removes the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPanelShouJiBangDing : UIPanelBase 
{
	const string TAG = "UIPanelShouJiBangDing-> ";
	/// <summary>
	/// Only the first Awake stores itself here; later instances leave it unchanged.
	/// </summary>
	private static UIPanelShouJiBangDing _instance;

	//=== Self Defines
	Transform m_trSelfPanel;

	Button m_btnExit;
	Button m_btnBlack;
	Button m_btnSure;
	Button m_btnGetYZM;
	
	InputField m_inputPhoneNum;
	InputField m_inputYZMNum;

	Text m_txTime;

	/// <summary>
	/// Last whole second written to the countdown label, and -1 until a server reply sets it.
	/// Comparing each tick against it keeps the label from being rewritten on every 0.2s tick.
	/// </summary>
	int m_nLeftTime = -1;

	/// <summary>
	/// Guards Init, so repeated instance access adds each button listener only once.
	/// </summary>
	bool m_bInited = false;

	public static UIPanelShouJiBangDing instance
	{
		get 
		{
			// Every access runs Init, which returns at once after the first call. This relies on
			// Awake having stored _instance.
			_instance.Init();

			return _instance;
		}
	}
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	public void Init()
	{
		if (m_bInited)
		{
			return;
		}
		m_bInited = true;

		// Reuses a child that is already present. Otherwise it loads the prefab, gives it the same
		// name so a later lookup finds it, and centres it as a 1284x742 rect under this object.
		m_trSelfPanel = transform.FindChild("PanelBangDingShouJi");
		if (m_trSelfPanel == null)
		{
			GameObject goPrefeb = AssetsLoadCtr.GetUIPrefab("Plaza/PanelBangDingShouJi");
			GameObject itemGo = (GameObject)Instantiate(goPrefeb);
			itemGo.SetActive(false);
			itemGo.name = "PanelBangDingShouJi";
			itemGo.transform.SetParent(transform);
			itemGo.transform.localScale = Vector3.one;
			RectTransform rt = itemGo.GetComponent<RectTransform>();
			rt.anchorMin = new Vector2(0.5f,0.5f);
			rt.anchorMax = new Vector2(0.5f,0.5f);
			rt.sizeDelta = new Vector2(1284f, 742f);
			rt.anchoredPosition3D = new Vector3(0, 0, 0); 
			
			m_trSelfPanel = itemGo.transform;
		}
		
		Transform trContent = m_trSelfPanel.FindChild("PanelContent");
		SetSelfAndContent(m_trSelfPanel, trContent, EmShowType.Shadow, DG.Tweening.Ease.Linear);
		Hide(false);
		
		m_btnExit = trContent.FindChild("ButtonExit").GetComponent<Button>();
		m_btnBlack =  trContent.FindChild("ButtonBlack").GetComponent<Button>();
		m_btnSure = trContent.FindChild("ButtonSure").GetComponent<Button>();
		m_btnGetYZM = trContent.FindChild("ButtonGetYZM").GetComponent<Button>();
		// Each delegate passes its own button, so OnClick can branch by reference.
		m_btnGetYZM.onClick.AddListener(delegate { OnClick(m_btnGetYZM); });
		m_txTime = trContent.FindChild("TextTime").GetComponent<Text>();
		m_txTime.gameObject.SetActive(false);

		m_inputPhoneNum = trContent.FindChild("InputFieldShouJiHao").GetComponent<InputField>();
		m_inputYZMNum = trContent.FindChild("InputFieldYanZhengMa").GetComponent<InputField>();

		m_btnExit.onClick.AddListener(delegate { OnClick(m_btnExit); });
		m_btnBlack.onClick.AddListener(delegate { OnClick(m_btnBlack); });
		m_btnSure.onClick.AddListener(delegate { OnClick(m_btnSure); });


	}	

	void OnClick(Button btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn == m_btnExit || btn == m_btnBlack)
		{
			Hide(false);
		}
		else if (btn == m_btnGetYZM)
		{
			string sPhoneNum = m_inputPhoneNum.text.Trim();
			if (!Util.CheckPhoneNumber(sPhoneNum.ToCharArray()))
			{
				UIPublicPanelTip.instance.Show("请输入正确的手机号");
				return;
			}
			WebInterface.instance.GetYZM(sPhoneNum, delegate(string strGetYZMResult)
			{
				Debug.Log("strGetYZMResult::" + strGetYZMResult);
				GetYZMResult getYZMResult = new GetYZMResult();
				// If the reply fails to parse, nothing is shown and the button stays usable.
				if (ReadJson.ReadGetYZMResult(strGetYZMResult, ref getYZMResult))
				{
					if (getYZMResult.Result == 10000)
					{
						// The server's Seconds value seeds both the label and the timer. A value
						// of zero or less skips the countdown, so the button stays enabled.
						m_nLeftTime = getYZMResult.Seconds;
						if (m_nLeftTime > 0)
						{
							m_txTime.text = m_nLeftTime.ToString() + "s";
							SetEnabelGetYZMBtn(false);
							// The timer reports the remaining time every 0.2s as a float.
							// Truncating it means 59.8 and 59.2 both give 59, so the label changes
							// once per second. Its key must match the one in StopTimeDone.
							TimerUnAffectMgr.Register("UIPanelShouJiBangDing-> JihuoYZM", m_nLeftTime, 0.2f, delegate(float fLeftTime)
							{
								SetTimeDoneText((int)fLeftTime);
							}, delegate 
							{
								SetEnabelGetYZMBtn(true);
							});
						}
					}
					else
					{
						Debug.Log("isCertification.Message::" + getYZMResult.Message);
						UIPublicPanelTip.instance.Show(getYZMResult.Message);
					}
				}
			}, delegate(string sFailResult)
			{
				UIPublicPanelTip.instance.Show(sFailResult);
			});
		}
		else if (btn == m_btnSure)
		{
			string sPhoneNum = m_inputPhoneNum.text.Trim();
			string sYanzhengma = m_inputYZMNum.text.Trim();
			// The empty check runs before the format check, so a blank field gets its own message.
			if (sPhoneNum.Length == 0 || sYanzhengma.Length == 0)
			{
				UIPublicPanelTip.instance.Show("请输入手机号和验证码");
				return;
			}
			if (!Util.CheckPhoneNumber(sPhoneNum.ToCharArray()))
			{
				UIPublicPanelTip.instance.Show("请输入正确的手机号");
				return;
			}
			WebInterface.instance.BangDingShouJi(sYanzhengma, sPhoneNum, delegate(string strBangDingShouJiResult)
			{
				Debug.Log("strShiMingRenZhengResult::" + strBangDingShouJiResult);
				BangDingShouJiResult bangDingShouJiResult = new BangDingShouJiResult();
				if (ReadJson.ReadBangDingShouJiResult(strBangDingShouJiResult, ref bangDingShouJiResult))
				{
					if (bangDingShouJiResult.Result == 10000)
					{
						// The binding is recorded globally before the dialog closes.
						DataStorage.AlreadyBangDingShouJi = true;
						Hide(false);
						UIPublicPanelTip.instance.Show("绑定手机成功");
					}
					else
					{
						Debug.Log("isCertification.Message::" + bangDingShouJiResult.Message);
						UIPublicPanelTip.instance.Show(bangDingShouJiResult.Message);
					}
				}
			}, delegate(string sFailResult)
			{
				UIPublicPanelTip.instance.Show(sFailResult);
			});
		}
	}

	// 设置计数文本
	void SetTimeDoneText(int nSecond)
	{
		if (nSecond != m_nLeftTime)
		{
			m_nLeftTime = nSecond;
			m_txTime.text = nSecond.ToString() + "s";
		}
	}

	//=== 显示接口
	public void ShowInfo()
	{
		// Clears both inputs on each show, but leaves any running countdown as it is.
		m_inputPhoneNum.text = string.Empty;
		m_inputYZMNum.text = string.Empty;
		Show();
	}

	void SetEnabelGetYZMBtn(bool benable)
	{
		m_btnGetYZM.gameObject.SetActive(benable);
		// The get-code button and the countdown label are always shown one at a time, never both.
		m_txTime.gameObject.SetActive(!benable);
	}

	void OnDestroy()
	{
		// Removes the timer so its callbacks no longer touch this panel's components after it is
		// destroyed.
		StopTimeDone();
	}

	void StopTimeDone()
	{
		TimerUnAffectMgr.UnRegister("UIPanelShouJiBangDing-> JihuoYZM");
	}
}
