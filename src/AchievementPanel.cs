/*
 * Slides an achievement list panel up from below the screen to the centre and off the top, with
 * one row per achievement. Each row lets the player claim diamonds for a completed tier, either
 * directly or at four times the amount after a rewarded ad. Awake caches references and works out
 * the three slide positions. Start builds the rows once and stores each row's widgets back on its
 * AchievementBean, so refreshPanel can redraw them from myData.achv_levels and achv_counts. Every
 * row's claim button opens one shared tip panel and rebinds its listeners. The ad path hands the
 * chosen achievement to OnUnityAdsDidFinish through curAchievementBean.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour,IUnityAdsListener
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;
    /// <summary>
    /// 挂载着所有ItemCell的父物体，方便管理
    /// </summary>
    ScrollRect scrollRect;
    /// <summary>
    /// 透明度
    /// </summary>
    CanvasGroup canvasGroup;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button CloseButton;
    /// <summary>
    /// 是否在显示面板
    /// </summary>
    bool isShow;
    /// <summary>
    /// 是否在动画阶段
    /// </summary>
    bool isAnim;
    /// <summary>
    /// 物体的rect
    /// </summary>
    RectTransform rect;
    /// <summary>
    /// 初始位置
    /// </summary>
    Vector3 pos0;
    /// <summary>
    /// 显示位置
    /// </summary>
    Vector3 pos1;
    /// <summary>
    /// 最终位置
    /// </summary>
    Vector3 pos2;
    /// <summary>
    /// 刷新上次时间
    /// </summary>
    float refreshLastTime;

    TextMeshProUGUI title;
    /// <summary>
    /// Row prefab, cloned once per entry of myDef.achievementList in Start.
    /// </summary>
    GameObject UI_ItemCellAchv;

    GameObject tipPanel;
    Button tip_button1;
    TextMeshProUGUI tip_button1_text;
    Button tip_button2;
    TextMeshProUGUI tip_button2_text;
    GameObject UI_DiamondBar;
    /// <summary>
    /// Near-zero scale the tip panel grows from when opened and shrinks back to in HideTip.
    /// </summary>
    Vector3 scale0Vec = new Vector3(0.01f, 0.01f, 0.01f);
    Button tipPanel_adButton;

    /// <summary>
    /// Achievement whose ad button was pressed last. OnUnityAdsDidFinish reads it, because that
    /// callback only carries a placement id.
    /// </summary>
    AchievementBean curAchievementBean;

    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;
        canvasGroup = GetComponent<CanvasGroup>();
        // Children are found by index: 0 is the title, 1 the close button, 3 the tip panel.
        // Reordering the hierarchy breaks these lookups.
        CloseButton = transform.GetChild(1).GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);
        UI_DiamondBar = Resources.Load<GameObject>(R.UI_DiamondBar);

        scrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
        if (scrollRect == null)
        {
            throw new System.Exception("scrollRect is null");
        }
        title = transform.GetChild(0).GetComponent<TextMeshProUGUI>();

        rect = GetComponent<RectTransform>();
        //获取缩放
        Vector3 scale = rect.lossyScale;

        // Screen-pixel centres. With a 1080x1920 screen, rect height 1600 and lossy scale 0.5:
        // pos0 = (540, -400), which is just below the bottom edge; pos1 = (540, 960); pos2 = (540,
        // 2320), which is just above the top. Screen.width / 2 is integer division.
        pos0 = new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);
        UI_ItemCellAchv = Resources.Load<GameObject>(R.UI_ItemCellAchv);
        if (UI_ItemCellAchv == null)
        {
            throw new System.Exception("UI_ItemCellAchv is null");
        }
        tipPanel=transform.GetChild(3).gameObject;
        tipPanel_adButton= tipPanel.transform.GetChild(3).GetComponent<Button>();
        tipPanel.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        foreach (var achievementBean in myDef.achievementList)
        {
            // Cell layout by child index: 0 title, 1/0 diamond count, 2 progress text, 3/0 fill
            // bar, 4 claim button.
            var tmp = Instantiate(UI_ItemCellAchv, scrollRect.content.transform);
            achievementBean.title = tmp.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
            achievementBean.DiamondText = tmp.transform.GetChild(1).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
            achievementBean.RateText = tmp.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
            achievementBean.ForeImage=tmp.transform.GetChild(3).GetChild(0).gameObject.GetComponent<Image>();
            achievementBean.button= tmp.transform.GetChild(4).gameObject.GetComponent<Button>();
            achievementBean.button.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text= myI18N.getLang("button_obtain");
            // Starts disabled. refreshPanel enables it once the count reaches the tier target.
            achievementBean.button.interactable = false;

            achievementBean.button.onClick.AddListener(() => {
                tipPanel.SetActive(true);
                tipPanel.transform.localScale = scale0Vec;
                // Grows from 0.01 to full size over half a second.
                tipPanel.transform.DOScale(Vector3.one,0.5f);
                // Cleared first, so the close button holds one HideTip call however often the tip
                // opens.
                tipPanel.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
                tipPanel.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    HideTip();
                });
                tipPanel.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text= myI18N.getLang("achv_title2");
                // The claim button is shared by every row, so its listeners are cleared and the
                // button re-enabled before binding this row's claim.
                var button = tipPanel.transform.GetChild(2).GetComponent<Button>();
                button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = myI18N.getLang("button_obtain");
                button.onClick.RemoveAllListeners();
                button.interactable = true;
                button.onClick.AddListener(() => {
                    // Disabled at once, so a second click while the tip hides claims nothing.
                    button.interactable = false;
                    // The level is read before the increment, so it indexes the tier being
                    // claimed. With diamond = {10, 20, 50} and level 1, the player gets 20 and the
                    // level becomes 2.
                    var addDiamond =achievementBean.diamond[myData.achv_levels[achievementBean.id]];
                    InitDiamondBar(addDiamond, this.transform.position);
                    myData.diamond += addDiamond;
                    myData.achv_levels[achievementBean.id]++;
                    refreshPanel();
                    HideTip();
                });
                // The label advertises the fourfold reward that OnUnityAdsDidFinish grants.
                tipPanel_adButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = myI18N.getLang("button_obtain")+"x4";
                tipPanel_adButton.onClick.RemoveAllListeners();
                tipPanel_adButton.onClick.AddListener(() => {
                    curAchievementBean = achievementBean;
                    ShowRewardedVideo();
                });
            });
        }
        // Registers for ad callbacks; OnDestroy removes the registration.
        Advertisement.AddListener(this);
        // Enabled only if the placement is ready now. OnUnityAdsReady can enable it later.
        tipPanel_adButton.interactable = Advertisement.IsReady(myData.placement_achi);
    }

    private void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }
    /// <summary>
    /// 刷新对应页面成就数据
    /// </summary>
    private void refreshPanel()
    {
       
        title.text = myI18N.getLang("achv_title");
        foreach (var achievementBean in myDef.achievementList)
        {
            //获取成就等级
            int achv_level = myData.achv_levels[achievementBean.id];
            achievementBean.title.text = myI18N.getLang(achievementBean.langId);
            //获取当前进度
            int achv_count = myData.achv_counts[achievementBean.id];
            //满阶直接返回
            if (achv_level >= achievementBean.diamond.Length)
            {
                achievementBean.RateText.text = $"{achv_count}";
                achievementBean.button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = myI18N.getLang("achv_button_max");
                // 360 is used as the full bar width here and in both branches below.
                achievementBean.ForeImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 360);
                achievementBean.button.interactable = false;
                continue;
            }
            //赋值对应显示的Text内容
            //钻石可领数
            int diamond = achievementBean.diamond[achv_level];
            //等级对应的数值
            int num = achievementBean.levelData[achv_level];
            //数值显示到现阶段

            achievementBean.DiamondText.text = "x" + diamond;
            achievementBean.RateText.text = $"{achv_count}/{num}";

            achievementBean.button.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = myI18N.getLang("button_obtain");
            //更新进度条
            if (achv_count >= num)
            {
                achievementBean.ForeImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 360);
                achievementBean.button.interactable = true;
            }
            else
            {
                // Integer maths, multiplying first: count 7 of target 20 gives 7 * 360 / 20 = 126.
                // levelData entries act as divisors and must be positive.
                achievementBean.ForeImage.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, achv_count * 360 / num);
                achievementBean.button.interactable = false;
            }
        }

    }
    /// <summary>
    /// 出场动画
    /// </summary>
    public void Show()
    {
        // Ignored while any slide is running. The rows are refreshed before the panel moves.
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;
            refreshPanel();
            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;
            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // A Hide that arrived during the slide-in only cleared isShow; it is carried out
                // here.
                if (!isShow) Hide();
            });
        }
    }
    /// <summary>
    /// 退场动画
    /// </summary>
    public void Hide()
    {
        // Cleared before the anim check so a Hide during the show tween is remembered, and the
        // slide-out starts when that tween ends.
        isShow = false;
        if (!isAnim)
        {
            isAnim = true;
            // Input is cut at the start of the slide-out, so the leaving panel takes no clicks.
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            transform.DOMove(pos2, 0.6f).OnComplete(() =>
            {
                isAnim = false;

                if (!isShow)
                {
                    canvasGroup.alpha = 0f;
                }
            });
        }

    }
    /// <summary>
    /// 隐藏提示面板
    /// </summary>
    public void HideTip()
    {
        // The tip is deactivated only after the shrink finishes.
        tipPanel.transform.DOScale(scale0Vec,0.5f).OnComplete(()=>{
            tipPanel.SetActive(false);
        });
    }
    /// <summary>
    /// 初始化钻石动画
    /// </summary>
    /// <param name="diamond"></param>
    /// <param name="pos0"></param>
    public void InitDiamondBar(int diamond, Vector3 pos0)
    {
        // The pos0 parameter hides the pos0 field; callers pass the panel's own position. The bar
        // is parented to this panel, rises 100 units over one second, then destroys itself.
        GameObject bar = Instantiate(UI_DiamondBar, pos0, Quaternion.identity, transform);
        bar.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "+"+diamond;
        bar.transform.DOMoveY(pos0.y + 100, 1f)
            .OnComplete(() =>
            {
                Destroy(bar);
            });
    }

    private void ShowRewardedVideo()
    {
        // Does nothing if the placement is not ready, so no reward can follow.
        if (Advertisement.IsReady(myData.placement_achi))
        {
            Advertisement.Show(myData.placement_achi);
        }
    }

    public void OnUnityAdsReady(string placementId)
    {
        // Readiness of other placements is ignored.
        if (placementId == myData.placement_achi)
        {
            tipPanel_adButton.interactable = true;
        }
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        if (placementId != myData.placement_achi)
        {
            return;
        }
        switch (showResult)
        {
            case ShowResult.Finished:
                // Same tier reward as the direct claim, times four: a tier worth 20 gives 80.
                var addDiamond = curAchievementBean.diamond[myData.achv_levels[curAchievementBean.id]];
                addDiamond *= 4;
                InitDiamondBar(addDiamond, this.transform.position);
                myData.diamond += addDiamond;
                myData.achv_levels[curAchievementBean.id]++;
                refreshPanel();
                HideTip();
                // Counter slot 8 rises once per completed ad here.
                myData.achv_counts[8]++;
                break;
            // Skipped and failed videos grant nothing and leave curAchievementBean as it was.
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }
}
