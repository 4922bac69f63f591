/*
 * Offers timed rewards from a side button. About once a minute Update may slide in a money or
 * diamond button whose fill drains over 30 seconds before it slides away. Clicking it opens a
 * popup with the amount and a button that plays a rewarded ad for myData.placement_give. When that
 * placement finishes, OnUnityAdsDidFinish pays out according to giveType, giveMoney and
 * giveDiamond, which describe the most recent offer, and shows a floating +amount bar. The Unity
 * Ads listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;
using DG.Tweening;

public class GivePanel : MonoBehaviour, IUnityAdsListener
{
    MyData myData;
    MyI18N myI18N;
    /// <summary>
    /// Seconds between offer rolls in Update.
    /// </summary>
    float interval = 60f;
    float refreshLastTime;
    Vector3 screenCenter;
    /// <summary>
    /// pos0 is the local resting spot of hidden buttons and pos1 the shown spot; both buttons move
    /// between these two.
    /// </summary>
    private Vector3 pos0 = new Vector3(0+296, -38, 0);
	private Vector3 pos1 = new Vector3(-180, -20, 0);
    private Vector3 scale0Vec = new Vector3(0.01f, 0.01f, 0.01f);
	private Vector3 scale1Vec = new Vector3(1.1f, 1.1f, 1.1f);
    /// <summary>
    /// 1 means money and 2 diamond; each new offer overwrites it, and the ad callback reads it when
    /// paying.
    /// </summary>
    int giveType = 1;
    Button button1;
    Image button1_image;
    Button button2;
    Image button2_image;
    GameObject panel;
    TextMeshProUGUI p_title;
    Button p_close_button;
    TextMeshProUGUI p_text1;
    TextMeshProUGUI p_text2;
    Button p_button;
    TextMeshProUGUI p_button_text;
    /// <summary>
    /// Amounts of the latest offer, shown in the popup and credited after a finished ad.
    /// </summary>
    float giveMoney;
    int giveDiamond;
    GameObject UI_MoneyBar;
    GameObject UI_DiamondBar;

    void Awake()
    {
        myData = MyData.Instance;
        myI18N = MyI18N.Instance;
        // Prefabs for the floating reward bars created by InitMoneyBar and InitDiamondBar.
        UI_MoneyBar = Resources.Load<GameObject>(R.UI_MoneyBar);
        UI_DiamondBar = Resources.Load<GameObject>(R.UI_DiamondBar);
        button1 = transform.GetChild(0).GetComponent<Button>();
        button1_image = button1.transform.GetChild(0).GetComponent<Image>();
        button2 = transform.GetChild(1).GetComponent<Button>();
        button2_image = button2.transform.GetChild(0).GetComponent<Image>();
        panel = transform.GetChild(2).gameObject;
        p_title = panel.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        p_close_button = panel.transform.GetChild(1).GetComponent<Button>();
        p_text1 = panel.transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        p_text2 = panel.transform.GetChild(3).GetComponent<TextMeshProUGUI>();
        p_button = panel.transform.GetChild(4).GetComponent<Button>();
        p_button_text = p_button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

        // Integer division, e.g. a width of 1081 gives x = 540.
        screenCenter = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        panel.SetActive(false);

        button1.onClick.AddListener(delegate ()
        {

            // The popup starts at 0.01 scale at screen centre and grows to full size in 0.5 s;
            // both buttons share it, so all its texts are rewritten on each opening.
            panel.SetActive(true);
            panel.transform.localScale = scale0Vec;
			panel.transform.position = screenCenter;
			panel.transform.DOScale(Vector3.one, 0.5f);

			p_title.text = myI18N.getLang("give_title");
			p_text1.text = myI18N.getLang("give_moneytext");
			p_text2.text = MyUtils.formatMoney(giveMoney);
			// Cleared first, like p_button below, so the close button holds one hidePanel listener.
			p_close_button.onClick.RemoveAllListeners();
			p_close_button.onClick.AddListener(hidePanel);

			p_button_text.text = myI18N.getLang("button_obtain");
            // Keeps a single ShowRewardedVideo listener however often the popup is opened.
            p_button.onClick.RemoveAllListeners();
			p_button.onClick.AddListener(ShowRewardedVideo);
        });
        button2.onClick.AddListener(delegate ()
        {
			panel.SetActive(true);
            panel.transform.localScale = scale0Vec;
			panel.transform.position = screenCenter;
			panel.transform.DOScale(Vector3.one, 0.5f);

			p_title.text = myI18N.getLang("give_title");
			p_text1.text = myI18N.getLang("give_diamondtext");
			// Diamonds appear as a plain integer, while money goes through formatMoney.
			p_text2.text = "" + giveDiamond;
			p_close_button.onClick.RemoveAllListeners();
			p_close_button.onClick.AddListener(hidePanel);

			p_button_text.text = myI18N.getLang("button_obtain");
            p_button.onClick.RemoveAllListeners();
			p_button.onClick.AddListener(ShowRewardedVideo);
        });

        button1.transform.localPosition = pos0;
        button2.transform.localPosition = pos0;
        // Replaces the initial value: the punch strength becomes half the button's world x scale.
        scale1Vec = new Vector3(0.5f, 0.5f, 0.5f) * button1.transform.lossyScale.x;
        // Both buttons stay hidden until Update rolls an offer.
        button1.gameObject.SetActive(false);
        button2.gameObject.SetActive(false);
    }

    void Start()
    {
        Advertisement.AddListener(this);

        // Initial state only; afterwards this class only sets it to true, from OnUnityAdsReady.
        p_button.interactable = Advertisement.IsReady(myData.placement_give);
    }

    private void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }

    void Update()
    {
        // refreshLastTime starts at 0, so the first roll comes interval seconds after startup.
        if(Time.realtimeSinceStartup - refreshLastTime > interval)
        {
            refreshLastTime = Time.realtimeSinceStartup;
            // Integer Random.Range excludes its upper bound: values 6 to 9 of 0 to 9 give a
            // 4-in-10 chance per roll, then 0 or 1 picks money or diamond equally.
            if(Random.Range(0, 10) >= 6)
            {
                if(Random.Range(0, 2) == 1)//money
                {
                    giveType = 1;
                    // A money offer is worth 20 times myData.dps.
                    giveMoney = myData.dps * 20;
                    button1.transform.localPosition = pos0;
                    button1.gameObject.SetActive(true);
                    button1_image.fillAmount = 1f;
                    button1.transform.DOLocalMove(pos1, 0.7f);
                    // After the 0.7 s slide-in the fill drains from 1 to 0 over 30 s, then the
                    // button slides back and is deactivated; a new offer resets position and fill
                    // first.
                    button1_image.DOFillAmount(0f, 30f).SetDelay(0.7f).OnComplete(delegate {
                        hideButton(button1.gameObject);
                    });
                    button1.transform.DOPunchScale(scale1Vec, 0.5f, 5, 0.2f).SetDelay(1f);
                }
                else//diamond
                {
                    giveType = 2;
                    if(myData.factoryLevel < 100)
                    {
                        // Upper bound exclusive: 20 to 59 diamonds below factory level 100, 50 to
                        // 149 from level 100.
                        giveDiamond = Random.Range(20, 60);
                    }
                    else
                    {
                        giveDiamond = Random.Range(50, 150);
                    }
                    button2.transform.localPosition = pos0;
                    button2.gameObject.SetActive(true);
                    button2_image.fillAmount = 1f;
                    button2.transform.DOLocalMove(pos1, 0.7f);
                    button2_image.DOFillAmount(0f, 30f).SetDelay(0.7f).OnComplete(delegate {
                        hideButton(button2.gameObject);
                    });
                    button2.transform.DOPunchScale(scale1Vec, 0.5f, 5, 0.2f).SetDelay(1f);
                }
            }
        }
    }

    public void InitMoneyBar(float money)
    {
        GameObject moneyBar = Instantiate(UI_MoneyBar, screenCenter, Quaternion.identity, transform);
        TextMeshProUGUI text = moneyBar.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        text.text = "+" + MyUtils.formatMoney(money);
        // The text fades over 0.4 s after a 0.5 s delay while the bar rises 100 pixels over 1 s
        // and is then destroyed.
        text.DOFade(0f, 0.4f).SetDelay(0.5f);
        moneyBar.transform.DOMoveY(screenCenter.y + 100, 1f).OnComplete(delegate {
            Destroy(moneyBar);
        });
    }

    public void InitDiamondBar(int diamond)
    {
        GameObject bar = Instantiate(UI_DiamondBar, screenCenter, Quaternion.identity, transform);
        // The diamond bar's text is child 1 and is not faded.
        TextMeshProUGUI text = bar.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        text.text = "+" + diamond;
        bar.transform.DOMoveY(screenCenter.y + 100, 1f).OnComplete(delegate {
            Destroy(bar);
        });
    }

    public void hideButton(GameObject go)
    {
        go.transform.DOLocalMove(pos0, 0.7f).OnComplete(delegate {
            go.SetActive(false);
        });
    }

    public void hidePanel()
    {
        // Shrinks back to 0.01 scale before deactivating; opening resets the scale anyway.
        panel.transform.DOScale(scale0Vec, 0.5f).OnComplete(delegate {
            panel.SetActive(false);
        });
    }

    private void ShowRewardedVideo()
	{
		Advertisement.Show(myData.placement_give);
	}

    public void OnUnityAdsReady(string placementId)
	{
		// Readiness of other placements is ignored.
		if(placementId == myData.placement_give)
		{
			p_button.interactable = true;
		}
	}

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
	{
        if(placementId != myData.placement_give)
        {
            return;
        }
		// Only a Finished result pays; Skipped or Failed gives nothing and leaves the popup open.
		if (showResult == ShowResult.Finished)
		{
            // Pays from the latest offer rolled by Update at the moment the ad ends; popup and
            // button are hidden at once, without tweens.
            if(giveType == 1)
            {
                InitMoneyBar(giveMoney);
                myData.money += giveMoney;
                panel.SetActive(false);
                button1.gameObject.SetActive(false);
            }
            else
            {
                InitDiamondBar(giveDiamond);
                myData.diamond += giveDiamond;
                
                panel.SetActive(false);
                button2.gameObject.SetActive(false);
            }

			// Each completed reward ad adds one to both achievement counters.
			myData.achv_counts[7] += 1;
            myData.achv_counts[8] += 1;
		}
	}

    public void OnUnityAdsDidError(string message)
	{
		
	}

    public void OnUnityAdsDidStart(string placementId)
	{
		
	}
}
