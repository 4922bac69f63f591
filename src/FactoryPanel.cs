/*
 * Runs a slide-in upgrade panel for the factory level. Three selector buttons choose a step of 1,
 * 5 or 25 levels, and a buy button spends the quoted price and raises myData.factoryLevel by that
 * step. refreshData reads level data for the current and target levels, fills the labels, stores
 * the price in cur_price and keeps the current level data in myData.levelDataFactory.
 * refreshButton then allows buying only while cur_price does not exceed myData.money. Show and
 * Hide move the panel with DOTween between off-screen and centre positions, and isShow and isAnim
 * let overlapping calls end in a consistent state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class FactoryPanel : MonoBehaviour
{
	private MyData myData;
	private MyDef myDef;
	private MyI18N myI18N;
	private CanvasGroup canvasGroup;
	private Button CloseButton;
	/// <summary>
	/// isShow is the requested end state and isAnim is true while a move tween runs; Hide clears
	/// isShow even mid-animation so the pending completion can react to it.
	/// </summary>
	private bool isShow;
	private bool isAnim;
	private RectTransform rect;
	private Vector3 pos0;
	private Vector3 pos1;
	private Vector3 pos2;
	private float refreshLastTime;
	private TextMeshProUGUI levelText;
	private TextMeshProUGUI niuText;
	private TextMeshProUGUI text11;
	private TextMeshProUGUI text12;
	private TextMeshProUGUI text21;
	private TextMeshProUGUI text22;
	private Button btn1;
	private Button btn2;
	private Button btn3;
	private Button btn4;
	private TextMeshProUGUI btn4_text;
	/// <summary>
	/// Values 0, 1 and 2 stand for steps of 1, 5 and 25 levels in refreshData and in the buy
	/// handler.
	/// </summary>
	private int button_select;
	/// <summary>
	/// Price quoted by the last refreshData for the selected step; the buy button deducts exactly
	/// this value, so refreshData must run after any change to level or selection.
	/// </summary>
	private float cur_price;
	private readonly Color color_disable = new Color(0.5377f, 0.5377f, 0.5377f);
	private readonly Color color_enable = new Color(0.0666f, 0.7725f, 0.2313f);

	void Awake()
	{
		this.myData = MyData.Instance;
		this.myDef = MyDef.Instance;
		this.myI18N = MyI18N.Instance;
		this.canvasGroup = this.GetComponent<CanvasGroup>();
		this.CloseButton = transform.GetChild(1).gameObject.GetComponent<Button>();
		CloseButton.onClick.AddListener(Hide);
		this.rect = this.GetComponent<RectTransform>();
		var s = rect.lossyScale;
		// Screen-pixel positions: pos0 puts the panel's centre half its scaled height below the
		// bottom edge, pos1 at screen centre, and pos2 half its height above the top, so it enters
		// from below and leaves upward; the x scale is used for the height.
		this.pos0 = new Vector3(Screen.width / 2, -rect.rect.height*s.x / 2, 0);
		this.pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		this.pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height*s.x/ 2, 0);

		// Seeds the shared level data in Awake so it matches the saved level before the panel is
		// first opened.
		MyDef.LevelDataFactory l = myDef.getLevelDataFactory(myData.factoryLevel);
		myData.levelDataFactory = l;
	}

	void Start()
	{
		this.levelText = transform.GetChild(2).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
		this.niuText = transform.GetChild(2).GetChild(2).GetComponent<TextMeshProUGUI>();
		this.text11 = transform.GetChild(3).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
		this.text12 = transform.GetChild(3).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
		this.text21 = transform.GetChild(4).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
		this.text22 = transform.GetChild(4).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
		this.btn1 = transform.GetChild(5).GetChild(0).gameObject.GetComponent<Button>();
		this.btn2 = transform.GetChild(5).GetChild(1).gameObject.GetComponent<Button>();
		this.btn3 = transform.GetChild(5).GetChild(2).gameObject.GetComponent<Button>();
		this.btn4 = transform.GetChild(5).GetChild(3).gameObject.GetComponent<Button>();
		this.btn4_text = btn4.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
		// The single-level step is selected by default.
		this.button_select = 0;
		btn1.GetComponent<Image>().color = color_enable;
		btn2.GetComponent<Image>().color = color_disable;
		btn3.GetComponent<Image>().color = color_disable;

		this.btn1.onClick.AddListener(() =>
		{
			btn1.GetComponent<Image>().color = color_enable;
			btn2.GetComponent<Image>().color = color_disable;
			btn3.GetComponent<Image>().color = color_disable;
			button_select = 0;
			refreshData();
			refreshButton();
		});
		this.btn2.onClick.AddListener(() =>
		{
			btn1.GetComponent<Image>().color = color_disable;
			btn2.GetComponent<Image>().color = color_enable;
			btn3.GetComponent<Image>().color = color_disable;
			button_select = 1;
			refreshData();
			refreshButton();
		});
		this.btn3.onClick.AddListener(() =>
		{
			btn1.GetComponent<Image>().color = color_disable;
			btn2.GetComponent<Image>().color = color_disable;
			btn3.GetComponent<Image>().color = color_enable;
			button_select = 2;
			refreshData();
			refreshButton();
		});
		this.btn4.onClick.AddListener(() =>
		{
			// Level and achievement counter index 1 rise by the same step; the refresh afterwards
			// quotes the price for the new level.
			myData.money -= cur_price;
			if (button_select == 0)
			{
				myData.factoryLevel += 1;
				myData.achv_counts[1] += 1;
			}
			else if (button_select == 1)
			{
				myData.factoryLevel += 5;
				myData.achv_counts[1] += 5;
			}
			else if (button_select == 2)
			{
				myData.factoryLevel += 25;
				myData.achv_counts[1] += 25;
			}
			refreshData();
			refreshButton();
		});
	}

	void Update()
	{
		// Polls twice a second, only while shown, so the buy button follows money as it changes;
		// refreshLastTime starts at 0.
		if (Time.realtimeSinceStartup - refreshLastTime > 0.5 && isShow)
		{
			refreshLastTime = Time.realtimeSinceStartup;
			refreshButton();
		}
	}

	private void refreshData()
	{
		//title
		transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("factory_title");
		//level
		transform.GetChild(2).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("level");

		//first
		transform.GetChild(3).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("factory_MoneyBonus");

		//second
		transform.GetChild(4).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("factory_tapPower");

		MyDef.LevelDataFactory l = myDef.getLevelDataFactory(myData.factoryLevel);

		levelText.text = l.level + "";
		niuText.text = l.nextNiu;

		text11.text = l.mulMoneyRate + "%";
		text21.text = MyUtils.formatNumber(l.atk);

		MyDef.LevelDataFactory n;

		if (button_select == 0)
		{
			// For one level the price is the current level's own payMoney. Example with step 5 at
			// level 10: n is level 15's data, the price comes from
			// getLevelDataFactory_payMoney(10, 5), and the "+" labels show the gain from level 10
			// to 15.
			n = myDef.getLevelDataFactory(myData.factoryLevel + 1);
			btn4_text.text = MyUtils.formatNumber(l.payMoney);
			cur_price = l.payMoney;
		}
		else if (button_select == 1)
		{
			n = myDef.getLevelDataFactory(myData.factoryLevel + 5);
			float payMoney = myDef.getLevelDataFactory_payMoney(myData.factoryLevel, 5);
			btn4_text.text = MyUtils.formatNumber(payMoney);
			cur_price = payMoney;
		}
		else
		{
			n = myDef.getLevelDataFactory(myData.factoryLevel + 25);
			float payMoney = myDef.getLevelDataFactory_payMoney(myData.factoryLevel, 25);
			btn4_text.text = MyUtils.formatNumber(payMoney);
			cur_price = payMoney;
		}

		text12.text = "+" + MyUtils.format2dec(n.mulMoneyRate - l.mulMoneyRate) + "%";
		text22.text = "+" + MyUtils.formatNumber(n.atk - l.atk);

		myData.levelDataFactory = l;
	}

	private void refreshButton()
	{
		// A price equal to the money held counts as affordable.
		if(cur_price > myData.money)
		{
			btn4.interactable = false;
		}
		else
		{
			btn4.interactable = true;
		}
	}

	public void Show()
	{
		// Calls arriving while any tween runs, including a slide-out, are ignored.
		if (isAnim == false)
		{
			isShow = true;
			isAnim = true;
			// Labels and price are refreshed before sliding in; alpha is restored because a
			// finished Hide sets it to 0.
			refreshData();
			canvasGroup.alpha = 1;
			canvasGroup.interactable = true;
			canvasGroup.blocksRaycasts = true;
			transform.position = pos0;
			transform.DOMove(pos1, 0.6f).OnComplete(delegate
			{
				isAnim = false;
				// A Hide requested during the slide-in was deferred; it runs here once the panel
				// reaches the centre.
				if (isShow == false) Hide();
			});
		}
	}

	public void Hide()
	{
		isShow = false;
		if (isAnim == false)
		{
			isAnim = true;
			canvasGroup.interactable = false;
			canvasGroup.blocksRaycasts = false;
			transform.DOMove(pos2, 0.6f).OnComplete(delegate
			{
				isAnim = false;
				if (isShow == false)
				{
					// The panel stays at pos2, invisible; the next Show snaps it back to pos0
					// first.
					canvasGroup.alpha = 0;
				}
			});
		}
	}
}
