/*
 * Drives a panel that slides in from below, lists every mech with a level above zero as a
 * clickable cell, and shows the chosen mech's star level, power bonus, success rate and chip count
 * on the right. The upgrade button spends diamonds and chips at once, plays a progress-bar tween,
 * then rolls against the success rate to add a star and rebuild the mech in its slot. Show and
 * Hide share the isShow and isAnim flags, so a request made during a slide is resolved when that
 * slide ends. Cells are built on each Show and destroyed at the end of each Hide.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class StrengthenPanel : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;
    private MyI18N myI18N;

    private CanvasGroup canvasGroup;
    private Button CloseButton;

    /// <summary>
    /// isShow is the wanted state and isAnim blocks a new slide while one runs; tween callbacks
    /// compare the two to settle requests made mid-slide.
    /// </summary>
    private bool isShow = false;
    private bool isAnim = false;
    private RectTransform rect;
    /// <summary>
    /// Start, centre and exit positions in screen space, worked out once in Awake from the screen
    /// size and the panel's scaled height.
    /// </summary>
    private Vector3 pos0;
    private Vector3 pos1;
    private Vector3 pos2;
    private float refreshLastTime = 0f;

    private TextMeshProUGUI title;
    private GameObject UI_StrengthItemCell;
    private ScrollRect scrollRect;
    /// <summary>
    /// Holds the cells made by refreshData so selection can reset their colours and Hide can
    /// destroy them.
    /// </summary>
    private List<GameObject> childList = new List<GameObject>();

    //属性,等级,成功率，需求芯片,价格(钻石）
    //等级，属性值，成功率
    //消耗芯片
    //消耗钻石
    private TextMeshProUGUI text11;
    private TextMeshProUGUI text12;
    private TextMeshProUGUI text21;
    private TextMeshProUGUI text22;
    private TextMeshProUGUI text31;
    private TextMeshProUGUI text32;
    private TextMeshProUGUI text41;
    private TextMeshProUGUI text42;
    private Image processForeImage;
    private TextMeshProUGUI resultText1;
    private TextMeshProUGUI resultText2;
    private TextMeshProUGUI resultText3;
    private Button button;
    private TextMeshProUGUI button_text;

    private Color normalColor = new Color(0.2f, 0.2f, 0.2f);
    private Color selectedColor = new Color(0.5f, 0.5f, 0.5f);
    private Color successColor = new Color(0f, 1f, 0.233f);
    private Color failColor = Color.red;
    private float cur_price = 0;
    private MyDef.MechType curMechType;
    /// <summary>
    /// The cell last clicked; the upgrade callback reads it to update that cell's star text.
    /// </summary>
    private GameObject curCell;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;

        canvasGroup = GetComponent<CanvasGroup>();
        // Every lookup here depends on child order: 1 title, 2 close button, 3 scroll view, 4 the
        // eight stat texts, 5 progress bar and result texts, 6 the upgrade button.
        CloseButton = transform.GetChild(2).gameObject.GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);
        UI_StrengthItemCell = Resources.Load<GameObject>(R.UI_StrengthItemCell);

        rect = GetComponent<RectTransform>();
        var scale = rect.lossyScale;

        // pos0 puts the panel's centre half a scaled height below the bottom edge, so it starts
        // fully off screen; pos2 does the same above the top edge.
        pos0 = new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);

        scrollRect = transform.GetChild(3).GetComponent<ScrollRect>();
        if (scrollRect == null)
        {
            throw new Exception("scrollRect is null");
        }

        title = transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        text11 = transform.GetChild(4).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        text12 = transform.GetChild(4).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        text21 = transform.GetChild(4).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
        text22 = transform.GetChild(4).GetChild(3).gameObject.GetComponent<TextMeshProUGUI>();
        text31 = transform.GetChild(4).GetChild(4).gameObject.GetComponent<TextMeshProUGUI>();
        text32 = transform.GetChild(4).GetChild(5).gameObject.GetComponent<TextMeshProUGUI>();
        text41 = transform.GetChild(4).GetChild(6).gameObject.GetComponent<TextMeshProUGUI>();
        text42 = transform.GetChild(4).GetChild(7).gameObject.GetComponent<TextMeshProUGUI>();
        processForeImage = transform.GetChild(5).GetChild(0).GetChild(0).gameObject.GetComponent<Image>();
        resultText1 = transform.GetChild(5).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        resultText2 = transform.GetChild(5).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
        resultText3 = transform.GetChild(5).GetChild(3).gameObject.GetComponent<TextMeshProUGUI>();
        button = transform.GetChild(6).GetChild(0).gameObject.GetComponent<Button>();
        button_text = button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Clears the right-hand texts and the progress bar, then makes one cell per owned mech under
    /// the scroll view content; nothing is shown on the right until a cell is clicked.
    /// </summary>
    private void refreshData()
    {
        title.text = myI18N.getLang("strength_title");
        text11.text = "";
        text12.text = "";
        text21.text = "";
        text22.text = "";
        text31.text = "";
        text32.text = "";
        text41.text = "";
        text42.text = "";
        resultText1.text = "";
        resultText2.text = "";
        resultText3.text = "";
        processForeImage.GetComponent<RectTransform>()
                        .SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);

        //添加所有现有item,如果数量为0则不添加
        List<MyDef.MechType> typeList = new List<MyDef.MechType>();

        //遍历找到拥有的Mech
        foreach (MyDef.MechType type in myData.mechLevelDict.Keys)
        {
            // Only mechs with a level above zero get a cell; a dictionary with no such entry
            // leaves the list empty.
            if (myData.mechLevelDict[type] > 0)
            {
                typeList.Add(type);
            }
        }

        foreach (var item in typeList)
        {
            var cell = Instantiate(UI_StrengthItemCell, scrollRect.content.transform);
            cell.name = item.ToString();
            childList.Add(cell);
            var text1 = cell.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
            var text2 = cell.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
            var image = cell.transform.GetChild(2).gameObject.GetComponent<Image>();

            // Child 0 of a cell shows the level and child 1 the star count; the upgrade callback
            // writes to child 1 later.
            text1.text = "" + myData.mechLevelDict[item];
            text2.text = "" + myData.mechLevelStar[item];
            image.sprite = myData.mechSpriteAll[item];

            cell.GetComponent<Image>().color = normalColor;
            //button
            Button button = cell.GetComponent<Button>();
            // The foreach variable is new for each pass, so each listener keeps its own item and
            // cell.
            button.onClick.AddListener(() =>
            {
                foreach (var go in childList)
                {
                    go.GetComponent<Image>().color = normalColor;
                }

                button.GetComponent<Image>().color = selectedColor;
                curCell = cell;
                refreshDataRight(item);
            });
        }
    }

    /// <summary>
    /// Fills the right-hand stats for one mech and rebinds the upgrade button. Chips needed are
    /// (stars + 1) * 2: at 3 stars, 8 chips, shown as e.g. "5/8".
    /// </summary>
    private void refreshDataRight(MyDef.MechType item)
    {
        curMechType = item;
        var levelData = myData.levelDataStarDict[item];

        text11.text = myI18N.getLang("strength_level");
        text12.text = "" + myData.mechLevelStar[item];
        text21.text = myI18N.getLang("bonus_power");
        text22.text = "" + levelData.powerRate;
        text31.text = myI18N.getLang("strength_success_rate");
        text32.text = "" + levelData.successRate;
        text41.text = myI18N.getLang("strength_chip");
        text42.text = ""
            + myData.mechCount[item] + "/" + (myData.mechLevelStar[item] + 1) * 2;

        if (myData.mechLevelStar[item] >= 10)
        {
            button_text.text = "Max";
        }
        else
        {
            button_text.text = "" + levelData.payDiamond;
        }
        // Cleared first because this method runs on every click and after every attempt; without
        // it one press would fire several stacked upgrades.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            if (levelData.payDiamond > myData.diamond)
            {
            }

            button.interactable = false;
            if (myData.mechCount[item] < (myData.mechLevelStar[item] + 1) * 2)
            {
                return;
            }

            // Diamonds and chips are taken before the animation, so a failed roll still costs
            // them.
            myData.diamond -= levelData.payDiamond;
            myData.mechCount[item] -= (myData.mechLevelStar[item] + 1) * 2;
            // The cell is taken now, so a cell picked during the animation keeps its own stars.
            var cell = curCell;
            // Resetting the width to zero first makes the bar grow from empty on every attempt.
            processForeImage.GetComponent<RectTransform>()
                            .SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
            //加强动画
            processForeImage.GetComponent<RectTransform>()
                            .DOSizeDelta(new Vector2(500f, 50f), 1 + UnityEngine.Random.Range(0f, 0.9f))
                            .OnComplete(() =>
                            {
                                // Enabled before refreshDataRight runs, so that method's
                                // affordability check decides the final state.
                                button.interactable = true;
                                // Success when a roll between 0 and 1 is at or below successRate:
                                // with a rate of 0.3, a roll of 0.25 adds a star and 0.6 fails.
                                if (UnityEngine.Random.Range(0f, 1f) <= levelData.successRate)
                                {
                                    myData.mechLevelStar[item] += 1;
                                    // The stats for the new star count come from MyDef and replace
                                    // the stored entry, so the next attempt uses the new cost and
                                    // rate.
                                    var newLevelData = myDef.getLevelDataStar(myData.mechLevelStar[item]);
                                    myData.levelDataStarDict[item] = newLevelData;
                                    refreshDataRight(item);
                                    //change item
                                    cell.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text
                                        = "" + myData.mechLevelStar[item];
                                    resultText1.text = myI18N.getLang("strength_success");
                                    resultText1.color = successColor;
                                    resultText2.text = myI18N.getLang("bonus_power");
                                    resultText3.text = "" + newLevelData.powerRate;

                                    //AddButton
                                    // Only a mech that stands on a slot is rebuilt; one that stands
                                    // on none has nothing to refresh.
                                    if (myData.mechInstanceDict.ContainsKey(item))
                                    {
                                        // The mech instance's parent carries the AddButton;
                                        // removing and then adding in that order rebuilds the mech
                                        // with its new star data.
                                        var addButton = myData.mechInstanceDict[item].transform.parent.GetComponent<AddButton>();
                                        addButton.removeMech();
                                        addButton.addMech(item);
                                    }
                                }
                                else
                                {
                                    refreshDataRight(item);
                                    resultText1.text = myI18N.getLang("strength_fail");
                                    resultText1.color = failColor;
                                    resultText2.text = "";
                                    resultText3.text = "";
                                }
                                // Counted for every attempt that reaches the roll, whether it
                                // succeeds or fails.
                                myData.achv_counts[5]++;
                            });
        });

        // The button is enabled only with enough diamonds, enough chips and fewer than 10 stars;
        // at 4 stars with 9 chips, 10 are needed, so it stays off.
        if (levelData.payDiamond > myData.diamond
            || myData.mechCount[item] < (myData.mechLevelStar[item] + 1) * 2
            || myData.mechLevelStar[item] == 10)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Ignored while a slide runs. The list is rebuilt before the panel moves, and the panel jumps
    /// to pos0 and slides to the centre in 0.6 seconds.
    /// </summary>
    public void Show()
    {
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;

            refreshData();

            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;

            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // A Hide asked for during the slide-in only cleared isShow, so it is carried out
                // here.
                if (!isShow) Hide();
            });
        }
    }

    public void Hide()
    {
        // Cleared even mid-slide so a running Show hides on completion; a Show during the
        // slide-out is ignored because isAnim is set.
        isShow = false;
        if (!isAnim)
        {
            isAnim = true;
            // Input is cut at once so nothing in the panel can be clicked while it leaves.
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            transform.DOMove(pos2, 0.6f).OnComplete(() =>
            {
                isAnim = false;

                if (!isShow)
                {
                    // Alpha stays up only if the panel has been asked to show again.
                    canvasGroup.alpha = 0f;
                }

                //释放物体
                foreach (var go in childList)
                {
                    // Cells are destroyed so the next Show builds the list fresh; clearing the
                    // list stops later loops from touching destroyed objects.
                    Destroy(go);
                }
                childList.Clear();
            });
        }
    }
}
