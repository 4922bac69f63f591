/*
 * Runs a sliding upgrade panel for the mech at one slot. Show takes the AddButton that opened it,
 * looks up that slot's mech type, fills the labels from level tables and tweens the panel up from
 * below the screen to the centre; Hide tweens it off the top. Three selector buttons choose a step
 * of 1, 5 or 25 levels, and refreshData turns that step into cur_price. The buy button (btn4)
 * spends cur_price and raises the level. refreshButton, run on every change and every half second
 * while shown, enables btn4 only when money covers cur_price.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class UpMechPanel : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;

    CanvasGroup canvasGroup;
    /// <summary>
    /// isShow is the state the caller last asked for, and isAnim is true while a slide tween runs;
    /// together they let a Hide requested mid-slide run once the slide ends.
    /// </summary>
    bool isShow;
    bool isAnim;
    RectTransform rect;

    /// <summary>
    /// pos0 sits below the bottom edge, pos1 at screen centre and pos2 above the top edge, each
    /// offset by half the scaled panel height. For example, a height of 800 at lossyScale.x 0.5
    /// gives an offset of 200, so pos0.y is -200 and pos2.y is Screen.height + 200.
    /// </summary>
    Vector3 pos0;
    Vector3 pos1;
    Vector3 pos2;

    /// <summary>
    /// Real-time stamp of the last throttled refreshButton call in Update.
    /// </summary>
    float refreshLastTime;
    readonly Color color_disable = new Color(0.5377f, 0.5377f, 0.5377f);

    readonly Color color_enable = new Color(0.0666f, 0.7725f, 0.2313f);

    // Components
    Button CloseButton;
    Image icon;
    TextMeshProUGUI title;
    TextMeshProUGUI levelNameText;

    TextMeshProUGUI levelText;
    TextMeshProUGUI niuText;
    Button releaseButton;
    TextMeshProUGUI releaseButton_Text;
    TextMeshProUGUI text11;
    TextMeshProUGUI text12;
    TextMeshProUGUI text13;
    TextMeshProUGUI text21;
    TextMeshProUGUI text22;
    TextMeshProUGUI text23;

    TextMeshProUGUI text31;
    TextMeshProUGUI text32;
    TextMeshProUGUI text33;

    Button btn1;
    Button btn2;
    Button btn3;
    Button btn4;
    TextMeshProUGUI btn4_text;

    /// <summary>
    /// 0, 1 or 2, meaning a step of 1, 5 or 25 levels; any other value is treated as 25 everywhere
    /// it is read.
    /// </summary>
    int button_select;
    /// <summary>
    /// Set only by refreshData and read by the buy handler and refreshButton, so it must be
    /// recomputed whenever the level or the selection changes.
    /// </summary>
    float cur_price;

    AddButton addButton;
    MyDef.MechType curMechType;
    MyDef.PositionType curPositionType;

    #region Mono


    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;

        canvasGroup = GetComponent<CanvasGroup>();

        // Fetched here so Hide is already wired before Start runs; Start fetches the same child
        // again without adding a listener.
        CloseButton = transform.GetChild(2).GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);

        rect = GetComponent<RectTransform>();
        Vector3 scale = rect.lossyScale;
        // The scaled height is multiplied by lossyScale.x, so this assumes uniform scaling.
        pos0 = new Vector3(Screen.width / 2, -1 * rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);

    }

    private void Start()
    {
        icon = transform.GetChild(0).gameObject.GetComponent<Image>();
        title = transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        CloseButton = transform.GetChild(2).gameObject.GetComponent<Button>();

        levelNameText = transform.GetChild(3).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>(); 
        levelText = transform.GetChild(3).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        niuText = transform.GetChild(3).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
        releaseButton = transform.GetChild(3).GetChild(3).gameObject.GetComponent<Button>();
        releaseButton_Text = releaseButton.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();

        text11 = transform.GetChild(4).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>(); 
        text12 = transform.GetChild(4).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        text13 = transform.GetChild(4).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();

        text21 = transform.GetChild(4).GetChild(3).gameObject.GetComponent<TextMeshProUGUI>();
        text22 = transform.GetChild(4).GetChild(4).gameObject.GetComponent<TextMeshProUGUI>();
        text23 = transform.GetChild(4).GetChild(5).gameObject.GetComponent<TextMeshProUGUI>(); 

        text31 = transform.GetChild(4).GetChild(6).gameObject.GetComponent<TextMeshProUGUI>();
        text32 = transform.GetChild(4).GetChild(7).gameObject.GetComponent<TextMeshProUGUI>();
        text33 = transform.GetChild(4).GetChild(8).gameObject.GetComponent<TextMeshProUGUI>();

        btn1 = transform.GetChild(5).GetChild(0).gameObject.GetComponent<Button>();
        btn2 = transform.GetChild(5).GetChild(1).gameObject.GetComponent<Button>();
        btn3 = transform.GetChild(5).GetChild(2).gameObject.GetComponent<Button>();
        btn4 = transform.GetChild(5).GetChild(3).gameObject.GetComponent<Button>();
        btn4_text = btn4.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();

        // The panel opens with the single-level step selected, matching the colours set below.
        button_select = 0;
        btn1.GetComponent<Image>().color = color_enable;
        btn2.GetComponent<Image>().color = color_disable;
        btn3.GetComponent<Image>().color = color_disable;

        // Release asks the slot's AddButton to remove its mech and then closes the panel.
        releaseButton.onClick.AddListener(() =>
        {
            addButton.removeMech();
            Hide();
        });

        // Each selector recolours the three buttons, stores its step, and calls refreshData before
        // refreshButton, because refreshButton compares money against the cur_price that
        // refreshData has just set.
        btn1.onClick.AddListener(() =>
        {
            btn1.GetComponent<Image>().color = color_enable;
            btn2.GetComponent<Image>().color = color_disable;
            btn3.GetComponent<Image>().color = color_disable;
            button_select = 0;
            refreshData();
            refreshButton();
        });
        btn2.onClick.AddListener(() =>
        {
            btn1.GetComponent<Image>().color = color_disable;
            btn2.GetComponent<Image>().color = color_enable;
            btn3.GetComponent<Image>().color = color_disable;
            button_select = 1;
            refreshData();
            refreshButton();
        });
        btn3.onClick.AddListener(() =>
        {
            btn1.GetComponent<Image>().color = color_disable;
            btn2.GetComponent<Image>().color = color_disable;
            btn3.GetComponent<Image>().color = color_enable;
            button_select = 2;
            refreshData();
            refreshButton();
        });
        btn4.onClick.AddListener(() =>
        {
            // btn4 may still be enabled with stale affordability for up to half a second, so the
            // purchase checks the price again; spending exactly all the money is allowed.
            if (cur_price > myData.money)
            {
                Debug.Log("not enough money!");
                return;
            }
            myData.money = myData.money - cur_price;
            // The level and achv_counts[1] rise by the same step, so that counter totals all mech
            // levels bought.
            if (button_select == 0)
            {
                myData.mechLevelDict[curMechType] = myData.mechLevelDict[curMechType] + 1;
                myData.achv_counts[1] += 1;
            }
            else if (button_select == 1)
            {
                myData.mechLevelDict[curMechType] = myData.mechLevelDict[curMechType] + 5;
                myData.achv_counts[1] += 5;
            }
            else
            {
                myData.mechLevelDict[curMechType] = myData.mechLevelDict[curMechType] + 25;
                myData.achv_counts[1] += 25;
            }
            // Writes the new level onto the world-space TextMeshPro label in the slot button's
            // first child.
            addButton.gameObject.transform.GetChild(0).GetComponent<TextMeshPro>().text = "" + myData.mechLevelDict[curMechType];
            refreshData();
            refreshButton();
        });
    }

    private void Update()
    {
        // Uses real time, so the check keeps running when Time.timeScale is 0; refreshLastTime
        // advances only while the panel is shown.
        if (Time.realtimeSinceStartup - refreshLastTime > 0.5f)
        {
            if (isShow)
            {
                refreshLastTime = Time.realtimeSinceStartup;
                refreshButton();
            }
        }
    }

    #endregion

    public void Show(AddButton addButton)
    {
        // A Show during any slide, in or out, is ignored.
        if (!isAnim)
        {
            this.addButton = addButton;
            curPositionType = addButton.positionType;
            // The mech type comes from the position of the button that opened the panel, so
            // refreshData and purchases act on that mech.
            curMechType = myData.PositionMechDict[curPositionType];

            isShow = true;
            isAnim = true;
            refreshData();
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            // Snaps to the off-screen bottom before sliding in, whatever position the last Hide
            // left.
            transform.position = pos0;
            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // If Hide was called while the panel was sliding in, it cleared isShow and skipped
                // its tween; the hide runs here instead.
                if (!isShow) Hide();
            });
        }
    }

    public void Hide()
    {
        // isShow is cleared even when a tween is running, so a slide-in still in progress triggers
        // the deferred hide on completion.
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
                    // Alpha drops only after the slide-out, so the panel stays visible while it
                    // moves.
                    canvasGroup.alpha = 0;
                }  
            });
        }
    }

    public void refreshData()
    {
        // ldm0 holds the stats at the current level and ldsm0 the star bonus; both come from
        // myData dictionaries keyed by curMechType.
        MyDef.LevelDataMech ldm0 = myDef.getLevelDataMech(myData.mechLevelDict[curMechType]);
        MyDef.LevelDataStar ldsm0 = myDef.getLevelDataStar(myData.mechLevelStar[curMechType]);
        icon.sprite = myData.mechSpriteAll[curMechType];
        title.text = myI18N.getLang("upgrade");
        levelNameText.text = myI18N.getLang("level");
        levelText.text = "" + ldm0.level;
        niuText.text = ldm0.nextNiu;
        releaseButton_Text.text = myI18N.getLang("release");
        text11.text = myI18N.getLang("power");
        text12.text = MyUtils.formatNumber(ldm0.atk);
        text21.text = myI18N.getLang("speed");
        text22.text = MyUtils.format2dec(ldm0.spd);
        text31.text = myI18N.getLang("bonus_power");
        text32.text = "x" + ldsm0.powerRate;
        MyDef.LevelDataMech ldm1;
        // For one level the price is ldm0.payMoney; for 5 or 25, getLevelDataMech_payMoney sums
        // the cost starting from the current level. ldm1 is the data at the target level, used
        // below for the shown gains.
        if (button_select == 0)
        {
            ldm1 = myDef.getLevelDataMech(myData.mechLevelDict[curMechType] + 1);
            btn4_text.text = MyUtils.formatNumber(ldm0.payMoney);
            cur_price = ldm0.payMoney;
        }
        else if (button_select == 1)
        {
            ldm1 = myDef.getLevelDataMech(myData.mechLevelDict[curMechType] + 5);
            float sum = myDef.getLevelDataMech_payMoney(myData.mechLevelDict[curMechType], 5);
            btn4_text.text = MyUtils.formatNumber(sum);
            cur_price = sum;
        }
        else
        {
            ldm1 = myDef.getLevelDataMech(myData.mechLevelDict[curMechType] + 25);
            float sum = myDef.getLevelDataMech_payMoney(myData.mechLevelDict[curMechType], 25);
            btn4_text.text = MyUtils.formatNumber(sum);
            cur_price = sum;
        }
        // Shows the attack and speed gain from the current level to the selected target level.
        text13.text = "+" + MyUtils.formatNumber(ldm1.atk - ldm0.atk);
        text23.text = "+" + MyUtils.format2dec(ldm1.spd - ldm0.spd);





        // Stores the current level's data back into myData for this mech type.
        myData.levelDataMechDict[curMechType] = ldm0;

    }

    /// <summary>
    /// btn4 is enabled when cur_price is less than or equal to money, the same boundary the buy
    /// handler uses.
    /// </summary>
    private void refreshButton()
    {
        if (cur_price > myData.money)
        {
            btn4.interactable = false;
        }
        else
        {
            btn4.interactable = true;
        }
    }


}
