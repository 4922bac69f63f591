/*
 * Shows a bank panel that, once myData.factoryLevel reaches 10, lets the player wipe all mech data
 * in exchange for raising bankMoneyBones and bankLuck by amounts derived from myData.dps.
 * refreshInit fills the labels with current and next values and rebinds the sell button. Show
 * calls it before sliding in, and a sale calls it again. Show and Hide use the same off-screen
 * positions and queued-hide flags as the other panels.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 银行，机甲分解工厂面板
/// </summary>
public class BankPanel : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;
    CanvasGroup canvasGroup;

    float refreshLastTime;
    bool isShow;
    bool isAnim;
    private RectTransform rect;
    private Vector3 pos0;
    private Vector3 pos1;
    private Vector3 pos2;

    /// <summary>
    /// Filled in Start from children 1 to 8. Child 11 is the sell button and child 12 the close
    /// button.
    /// </summary>
    TextMeshProUGUI title, text1,
        text21, text22, text23,
        text31, text32, text33;

    Button button;
    TextMeshProUGUI button_text;



    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;
        canvasGroup = GetComponent<CanvasGroup>();
        rect = GetComponent<RectTransform>();
        //获取缩放
        Vector3 scale = rect.lossyScale;

        pos0 = new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);

    }
    void Start()
    {
        transform.GetChild(12).GetComponent<Button>().onClick.AddListener(Hide);

        title = transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        text1 = transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        text21 = transform.GetChild(3).GetComponent<TextMeshProUGUI>();
        text22 = transform.GetChild(4).GetComponent<TextMeshProUGUI>();
        text23 = transform.GetChild(5).GetComponent<TextMeshProUGUI>();
        text31 = transform.GetChild(6).GetComponent<TextMeshProUGUI>();
        text32 = transform.GetChild(7).GetComponent<TextMeshProUGUI>();
        text33 = transform.GetChild(8).GetComponent<TextMeshProUGUI>();
        button = transform.GetChild(11).GetComponent<Button>();
        button_text = button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void refreshInit()
    {
        // Below level 10 only the current values show, with the next-value labels blank. The
        // button is disabled, so any earlier listener cannot fire.
        if (myData.factoryLevel < 10)
        {
            title.text = myI18N.getLang("bank_title");
            text1.text = myI18N.getLang("bank_sale_label2", 10);
            text21.text = myI18N.getLang("bank_moneyBonus");
            text22.text = $"+{(int)(myData.bankMoneyBones * 100)}%";
            text23.text = "";
            text31.text = myI18N.getLang("bank_luck");
            text32.text = $"{myData.bankLuck}";
            text33.text = "";
            button_text.text = myI18N.getLang("bank_sale");
            button.interactable = false;
            return;
        }
        //获取下次变化数值
        var nextBonus = myData.dps / 100f+myData.bankMoneyBones;
        var nextBankLuck = (int)(myData.dps / 100f)+ myData.bankLuck;

        title.text = myI18N.getLang("bank_title");
        text1.text = myI18N.getLang("bank_sale_label");
        text21.text =  myI18N.getLang("bank_moneyBonus");
        text22.text = $"+{(int)(myData.bankMoneyBones * 100)}%";
        text23.text = $"+{(int) (nextBonus *100)}%";
        text31.text = myI18N.getLang("bank_luck");
        text32.text = $"{myData.bankLuck}";
        text33.text = $"{nextBankLuck}";
        button_text.text = myI18N.getLang("bank_sale");
        button.interactable = true;
        //清除当前所有机甲，提升银行属性
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            // The captured values come from the dps read at refresh time, before clearMechData
            // runs.
            myData.clearMechData();
            myData.bankLuck = nextBankLuck;
            myData.bankMoneyBones = nextBonus;
            //重新初始化
            refreshInit();
            text1.text = myI18N.getLang("bank_success");
            // Counter slot 6 rises once per sale.
            myData.achv_counts[6]++;
        });

    }
    /// <summary>
    /// 出场动画
    /// </summary>
    public void Show()
    {
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;
            refreshInit();
            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;
            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // Runs a Hide that was requested during the slide-in.
                if (!isShow) Hide();
            });
        }
    }
    /// <summary>
    /// 退场动画
    /// </summary>
    public void Hide()
    {
        isShow = false;
        if (!isAnim)
        {
            isAnim = true;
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
}
