/*
 * Shows a popup, before the player leaves, with progress toward the next golden raffle tier. The
 * instance property builds the panel once through Init. Init loads or finds the prefab, caches its
 * texts, bars and buttons, and clones one reward row per raffle tier. Each Show runs Check, which
 * picks a tier in Type and then fills the reward rows, both progress bars and the hint texts from
 * that tier. Type must run first because every later step reads m_type, m_bFish and m_bMoney. The
 * leave button hides the panel and exits the game; the other two buttons only hide it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGamePanelTuichuTrue : UIPanelBase
{
	private const string TAG = "UIGamePanelTuichuTrue-> ";

	private Transform m_trFish;

	private Transform m_trMoney;

	/// <summary>
	/// Set by the first Awake only; later copies leave it unchanged.
	/// </summary>
	private static UIGamePanelTuichuTrue _instance;

	private Button m_btnTuichu;

	private Button m_btnExit;

	private Button m_btnBlack;

	private Image m_imgMoneyProgress;

	private Image m_imgFishNumberProgress;

	private Text m_txMoney;

	private Text m_txFishNumber;

	private Text m_txShowFish;

	private Text m_txShowMoney;

	private Text m_txShowTrue;

	/// <summary>
	/// Index into DataStorage.GoldenRaffleStepList of the tier being shown, chosen by Type.
	/// </summary>
	private int m_type;

	/// <summary>
	/// Fish still needed for the chosen tier (target minus current), written by UpdateFish and used
	/// in the fish hint text.
	/// </summary>
	private int m_Fish;

	/// <summary>
	/// Pool amount still needed for the chosen tier (target minus current), written by UpdateMoney
	/// and used in the money hint text.
	/// </summary>
	private int m_Money;

	/// <summary>
	/// Whether the fish bar and its hint are visible; Type sets this and m_bMoney, and Change
	/// applies them.
	/// </summary>
	private bool m_bFish = true;

	private bool m_bMoney = true;

	/// <summary>
	/// Reward rows cloned in Init, one per raffle tier at that moment; Item fills the first
	/// reward_count_ of them.
	/// </summary>
	private List<GameObject> m_dtyGameObjItemModel = new List<GameObject>();

	private System.Action AcSureCallBack;

	private bool m_bInited;

	/// <summary>
	/// Every access calls Init on the stored instance, and m_bInited lets only the first call build
	/// the UI. This depends on Awake having stored _instance first.
	/// </summary>
	public static UIGamePanelTuichuTrue instance
	{
		get
		{
			_instance.Init();
			return UIGamePanelTuichuTrue._instance;
		}
	}

	private void Awake()
	{
		if (UIGamePanelTuichuTrue._instance == null)
		{
			UIGamePanelTuichuTrue._instance = this;
		}
	}

	public void Init()
	{
		// Guard so the prefab load, row cloning and listener registration run once; a second run
		// would add duplicate rows and listeners.
		if (!this.m_bInited)
		{
			this.m_bInited = true;
			Transform trPanel = base.transform.FindChild("PanelTuichuTrue");
			// When no child panel exists, the prefab is loaded and placed centred on this
			// transform at 1284 by 742, pushed to z -400.
			if (trPanel == null)
			{
				GameObject prefab = AssetsLoadCtr.GetUIPrefab("Game/PanelTuichuTrue");
				GameObject goPanel = UnityEngine.Object.Instantiate<GameObject>(prefab);
				goPanel.SetActive(false);
				goPanel.name = "PanelTuichuTrue";
				goPanel.transform.SetParent(base.transform);
				goPanel.transform.localScale = Vector3.one;
				RectTransform rectTransform = goPanel.GetComponent<RectTransform>();
				rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
				rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
				rectTransform.sizeDelta = new Vector2(1284f, 742f);
				rectTransform.anchoredPosition3D = new Vector3(0f, 0f, -400f);
				trPanel = goPanel.transform;
			}
			trPanel.gameObject.SetActive(true);
			Transform trContent = trPanel.FindChild("PanelContent");
			base.SetSelfAndContent(trPanel, trContent, UIPanelBase.EmShowType.Shadow, Ease.Linear);
			// Hidden without animation so the panel starts closed right after SetSelfAndContent.
			base.Hide(false);
			this.m_trMoney = trContent.FindChild("PanelNewMoney");
			this.m_trFish = trContent.FindChild("PanelFishNumber");
			this.m_imgMoneyProgress = this.m_trMoney.FindChild("ImageProgress").GetComponent<Image>();
			this.m_txMoney = this.m_trMoney.FindChild("TextExp").GetComponent<Text>();
			this.m_imgFishNumberProgress = this.m_trFish.FindChild("ImageProgress").GetComponent<Image>();
			this.m_txFishNumber = this.m_trFish.FindChild("TextExp").GetComponent<Text>();
			this.m_txShowFish = this.m_trFish.FindChild("TextFish").GetComponent<Text>();
			this.m_txShowMoney = this.m_trMoney.FindChild("TextMoney").GetComponent<Text>();
			this.m_txShowTrue = trContent.FindChild("PlanelTrue").FindChild("TextTrue").GetComponent<Text>();
			Transform trScrollList = trContent.FindChild("PanelScrollViewList");
			Transform trScrollView = trScrollList.FindChild("ScrollView");
			ScrollRect scrollRect = trScrollView.gameObject.GetComponent<ScrollRect>();
			// The first child of the scroll content is a template: it is hidden and cloned, never
			// filled itself.
			GameObject goItemModel = scrollRect.content.GetChild(0).gameObject;
			goItemModel.SetActive(false);
			List<CMD_GameScene.CMD_S_Golden_Raffle_Step> goldenRaffleStepList = DataStorage.GoldenRaffleStepList;
			for (int i = 0; i < goldenRaffleStepList.Count; i++)
			{
				GameObject goItem = UnityEngine.Object.Instantiate<GameObject>(goItemModel);
				goItem.transform.SetParent(goItemModel.transform.parent);
				goItem.transform.localScale = Vector3.one;
				Vector3 localPosition = goItem.transform.localPosition;
				// Zero z so clones lie on the content plane whatever the template's depth.
				localPosition.z = 0f;
				goItem.transform.localPosition = localPosition;
				goItem.SetActive(true);
				this.m_dtyGameObjItemModel.Add(goItem);
			}
			this.m_btnExit = trContent.FindChild("PanelBtns").FindChild("ButtonJixuwan").GetComponent<Button>();
			this.m_btnTuichu = trContent.FindChild("PanelBtns").FindChild("ButtonTuichu").GetComponent<Button>();
			this.m_btnBlack = trContent.FindChild("ButtonBlack").GetComponent<Button>();
			this.m_btnExit.onClick.AddListener(delegate
			{
				this.OnClick(this.m_btnExit);
			});
			this.m_btnBlack.onClick.AddListener(delegate
			{
				this.OnClick(this.m_btnBlack);
			});
			this.m_btnTuichu.onClick.AddListener(delegate
			{
				this.OnClick(this.m_btnTuichu);
			});
		}
	}

	private void OnClick(Button btn)
	{
		AudioCtr.instance.PlayKeySound();
		if (btn == this.m_btnExit || btn == this.m_btnBlack)
		{
			base.Hide(true);
		}
		else if (btn == this.m_btnTuichu)
		{
			base.Hide(true);
			UICtr.instance.ExitGame();
		}
	}

	/// <summary>
	/// Type chooses m_type and the visibility flags, and each following step reads them, so it must
	/// run first.
	/// </summary>
	private void Check()
	{
		this.Type();
		this.Item();
		this.UpdateMoney();
		this.UpdateFish();
		this.Change();
	}

	/// <summary>
	/// Scans tiers from highest index to lowest, overwriting m_type each pass, so the last pass
	/// before a break decides. Example with fish targets 10, 50, 100, pool targets 100, 500, 1000,
	/// and a player at 60 fish and 200 pool. Tier 2 picks the fish bar and tier 1 picks the money
	/// bar. Tier 0 is fully met, so m_type becomes 1; because 60 &lt; 50 is false, the money bar
	/// shows, and the loop breaks. With no tier met the result is tier 0.
	/// </summary>
	private void Type()
	{
		for (int i = DataStorage.GoldenRaffleStepList.Count - 1; i >= 0; i--)
		{
			if (DataStorage.GoldenParam.fish_count_ >= (long)((ulong)DataStorage.GoldenRaffleStepList[i].fish_count_))
			{
				if (DataStorage.GoldenParam.golden_pool_ >= (long)((ulong)DataStorage.GoldenRaffleStepList[i].golden_pool_))
				{
					// Top tier fully met: nothing is left to reach, so both bars hide and Change
					// shows the ready message.
					if (i == DataStorage.GoldenRaffleStepList.Count - 1)
					{
						this.m_type = i;
						this.m_bFish = false;
						this.m_bMoney = false;
					}
					else
					{
						// Meeting both targets on a lower tier points at the next tier up and
						// shows the bar for whichever of its targets is still short.
						this.m_type = i + 1;
						this.m_bFish = DataStorage.GoldenParam.fish_count_ < (long)((ulong)DataStorage.GoldenRaffleStepList[i + 1].fish_count_);
						this.m_bMoney = !this.m_bFish;
					}
					break;
				}
			}
			// Fish met but pool short: the money bar shows for this tier, and lower tiers are
			// still checked.
			if (DataStorage.GoldenParam.fish_count_ >= (long)((ulong)DataStorage.GoldenRaffleStepList[i].fish_count_))
			{
				if (DataStorage.GoldenParam.golden_pool_ < (long)((ulong)DataStorage.GoldenRaffleStepList[i].golden_pool_))
				{
					this.m_type = i;
					this.m_bFish = false;
					this.m_bMoney = true;
					continue;
				}
			}
			// Fish short: the fish bar shows for this tier, and lower tiers are still checked.
			if (DataStorage.GoldenParam.fish_count_ < (long)((ulong)DataStorage.GoldenRaffleStepList[i].fish_count_))
			{
				this.m_type = i;
				this.m_bFish = true;
				this.m_bMoney = false;
			}
		}
	}

	private void Item()
	{
		List<CMD_GameScene.CMD_S_Golden_Raffle_Step> goldenRaffleStepList = DataStorage.GoldenRaffleStepList;
		// Rows are filled only when m_type is a valid tier; rows past reward_count_ keep whatever
		// they showed before.
		if (this.m_type < goldenRaffleStepList.Count)
		{
			for (int i = 0; i < (int)goldenRaffleStepList[this.m_type].reward_count_; i++)
			{
				UIItemChouJiang item = Util.AddAnyComponent<UIItemChouJiang>(this.m_dtyGameObjItemModel[i]);
				item.Set(i, goldenRaffleStepList[this.m_type]);
			}
		}
	}

	private void UpdateMoney()
	{
		long lPool = DataStorage.GoldenParam.golden_pool_;
		if (this.m_type < DataStorage.GoldenRaffleStepList.Count)
		{
			long lTarget = (long)((ulong)DataStorage.GoldenRaffleStepList[this.m_type].golden_pool_);
			// Example: pool 200 and target 500 give m_Money 300, text 200/500 and fill 0.4; a
			// target of 0 or less fills the bar fully.
			this.m_Money = (int)(lTarget - lPool);
			this.m_txMoney.text = lPool + "/" + lTarget;
			float fRate = (lTarget <= 0L) ? 1f : ((float)lPool / (float)lTarget);
			this.m_imgMoneyProgress.fillAmount = fRate;
		}
	}

	private void UpdateFish()
	{
		long lFishCount = DataStorage.GoldenParam.fish_count_;
		if (this.m_type < DataStorage.GoldenRaffleStepList.Count)
		{
			long lTarget = (long)((ulong)DataStorage.GoldenRaffleStepList[this.m_type].fish_count_);
			// Same scheme as UpdateMoney: 60 fish of a target of 100 give m_Fish 40, text 60/100
			// and fill 0.6.
			this.m_Fish = (int)(lTarget - lFishCount);
			this.m_txFishNumber.text = lFishCount + "/" + lTarget;
			float fRate = (lTarget <= 0L) ? 1f : ((float)lFishCount / (float)lTarget);
			this.m_imgFishNumberProgress.fillAmount = fRate;
		}
	}

	private void Change()
	{
		List<CMD_GameScene.CMD_S_Golden_Raffle_Step> goldenRaffleStepList = DataStorage.GoldenRaffleStepList;
		// Both hint texts are rebuilt every time, but only the panel whose flag is set is shown.
		this.m_trMoney.gameObject.SetActive(this.m_bMoney);
		this.m_txShowMoney.text = string.Concat(new object[]
		{
			"只要再累积",
			this.m_Money,
			"奖金池就可以",
			DataConvert.ByteToString(goldenRaffleStepList[this.m_type].name_, true),
			"抽奖了"
		});
		this.m_trFish.gameObject.SetActive(this.m_bFish);
		this.m_txShowFish.text = string.Concat(new object[]
		{
			"只要再累积",
			this.m_Fish,
			"条奖金鱼就可以",
			DataConvert.ByteToString(goldenRaffleStepList[this.m_type].name_, true),
			"抽奖了"
		});
		// Both flags are false only when Type found the top tier fully met.
		if (!this.m_bMoney && !this.m_bFish)
		{
			this.m_txShowTrue.gameObject.SetActive(true);
			this.m_txShowTrue.text = "您已满足" + DataConvert.ByteToString(goldenRaffleStepList[this.m_type].name_, true) + "抽奖，还不快去抽取大奖吗？";
		}
		else
		{
			this.m_txShowTrue.gameObject.SetActive(false);
		}
	}

	public override void Show()
	{
		// Data is refreshed before the base class opens the panel, so it never appears with stale
		// values.
		this.Check();
		base.Show();
	}

	public override void Hide(bool bHasAni = true)
	{
		// Skips hiding when already hidden, so no close animation plays on a closed panel.
		if (base.ShowState)
		{
			base.Hide(bHasAni);
		}
	}
}
