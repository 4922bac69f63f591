/*
 * Runs a sliding upgrade panel for the single global spawn level in myData.spawnLevel. Show slides
 * it from below the screen to the centre and Hide slides it off the top. Three selector buttons
 * choose a 1, 5 or 25 level step; refreshData turns that step into cur_price and shows the current
 * spawn speed and maximum with the gain at the target level. The buy button spends cur_price and
 * raises spawnLevel, and refreshButton enables it only while money covers the price. Unlike the
 * mech panel, the caption labels are looked up by child index on every refresh.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class UpSpawnPanel : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;

    CanvasGroup canvasGroup;
    Button CloseButton;

    /// <summary>
    /// isShow is the requested state and isAnim marks a running slide; a Hide during the slide-in
    /// is deferred to that tween's completion.
    /// </summary>
    bool isShow;
    bool isAnim;
    RectTransform rect;

    /// <summary>
    /// Off-screen bottom, centre and off-screen top, offset by half the panel height scaled by
    /// lossyScale.x.
    /// </summary>
    Vector3 pos0;
    Vector3 pos1;
    Vector3 pos2;

    float refreshLastTime;
    readonly Color color_disable = new Color(0.5377f, 0.5377f, 0.5377f);

    readonly Color color_enable = new Color(0.0666f, 0.7725f, 0.2313f);

    // Components

    TextMeshProUGUI levelText;
    TextMeshProUGUI niuText;

    TextMeshProUGUI text11;
    TextMeshProUGUI text12;
    TextMeshProUGUI text21;
    TextMeshProUGUI text22;

    Button btn1;
    Button btn2;
    Button btn3;
    Button btn4;
    TextMeshProUGUI btn4_text;

    /// <summary>
    /// button_select 0, 1 or 2 picks a step of 1, 5 or 25 levels; cur_price is written by
    /// refreshData and read by the buy handler and refreshButton.
    /// </summary>
    int button_select;
    float cur_price;

    #region Mono


    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;

        canvasGroup = GetComponent<CanvasGroup>();

        // Wired in Awake so the panel can close before Start has run.
        CloseButton = transform.GetChild(1).gameObject.GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);

        rect = GetComponent<RectTransform>();
        Vector3 scale = rect.lossyScale;
        pos0 = new Vector3(Screen.width / 2, -1 * rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);
    }

    /// <summary>
    /// The hierarchy is read by index: child 2 is the level row, 3 the speed row, 4 the maximum row
    /// and 5 the buttons; child 0 of each row is a caption that refreshData fills.
    /// </summary>
    private void Start()
    {
        levelText = transform.GetChild(2).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>(); ;
        niuText = transform.GetChild(2).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>(); ;

        text11 = transform.GetChild(3).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>(); ;
        text12 = transform.GetChild(3).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>(); ;

        text21 = transform.GetChild(4).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>(); ;
        text22 = transform.GetChild(4).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>(); ;

        btn1 = transform.GetChild(5).GetChild(0).gameObject.GetComponent<Button>();
        btn2 = transform.GetChild(5).GetChild(1).gameObject.GetComponent<Button>();
        btn3 = transform.GetChild(5).GetChild(2).gameObject.GetComponent<Button>();
        btn4 = transform.GetChild(5).GetChild(3).gameObject.GetComponent<Button>();
        btn4_text = btn4.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();

        // Starts on the single-level step, matching the colours set below.
        button_select = 0;
        btn1.GetComponent<Image>().color = color_enable;
        btn2.GetComponent<Image>().color = color_disable;
        btn3.GetComponent<Image>().color = color_disable;


        // Each selector stores its step and calls refreshData before refreshButton, so
        // affordability is checked against the new price.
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
            // Price is checked again because btn4 can be out of date for up to half a second;
            // spending exactly all the money is allowed.
            if (cur_price > myData.money)
            {
                Debug.Log("not enough money!");
                return;
            }
            myData.money = myData.money - cur_price;
            // spawnLevel and achv_counts[1] rise by the same step; the mech panel adds its
            // purchases to this same counter.
            if (button_select == 0)
            {
                myData.spawnLevel += 1;
                myData.achv_counts[1] += 1;
            }
            else if (button_select == 1)
            {
                myData.spawnLevel += 5;
                myData.achv_counts[1] += 5;
            }
            else
            {
                myData.spawnLevel += 25;
                myData.achv_counts[1] += 25;
            }
            refreshData();
            refreshButton();
        });
        
    }

    // Update is called once per frame
    private void Update()
    {
        // Re-checks affordability twice a second while shown, since money changes elsewhere.
        if (Time.realtimeSinceStartup - refreshLastTime > 0.5f && isShow)
        {
            refreshLastTime = Time.realtimeSinceStartup;
            refreshButton();
        }
    }

    #endregion

    private void refreshData()
    {
        // Captions are fetched by child index and set on every refresh, so a language change shows
        // on the next refresh.
        transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("spawn_title");
        transform.GetChild(2).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("level");
        transform.GetChild(3).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("spawn_miningSpeed");
        transform.GetChild(4).GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("spawn_maximum");
        // ldsp0 holds the stats at the current spawn level; the values below come from it.
        MyDef.LevelDataSpawn ldsp0 = myDef.getLevelDataSpawn(myData.spawnLevel);
        levelText.text = "" + ldsp0.level;
        niuText.text = ldsp0.nextNiu;

        text11.text = "" + ldsp0.spawnSpeed;
        text21.text = "" + ldsp0.spawnMax;

        MyDef.LevelDataSpawn ldsp1;
        // One level costs ldsp0.payMoney; 5 or 25 levels cost the sum from
        // getLevelDataSpawn_payMoney starting at the current level.
        if (button_select == 0)
        {
            ldsp1 = myDef.getLevelDataSpawn(myData.spawnLevel + 1);
            btn4_text.text = MyUtils.formatNumber(ldsp0.payMoney);
            cur_price = ldsp0.payMoney;
        }
        else if (button_select == 1)
        {
            ldsp1 = myDef.getLevelDataSpawn(myData.spawnLevel + 5);
            float sum = myDef.getLevelDataSpawn_payMoney(myData.spawnLevel, 5);
            btn4_text.text = MyUtils.formatNumber(sum);
            cur_price = sum;
        }
        else
        {
            ldsp1 = myDef.getLevelDataSpawn(myData.spawnLevel + 25);
            float sum = myDef.getLevelDataSpawn_payMoney(myData.spawnLevel, 25);
            btn4_text.text = MyUtils.formatNumber(sum);
            cur_price = sum;
        }
        // Gains are the difference between the target and current level data; speed uses two
        // decimals and maximum is shown as is.
        text12.text = "+" + MyUtils.format2dec(ldsp1.spawnSpeed - ldsp0.spawnSpeed);
        text22.text = "+" + (ldsp1.spawnMax - ldsp0.spawnMax);

        // Stores the current spawn level data back into myData.
        myData.LevelDataSpawn = ldsp0;
    }

    /// <summary>
    /// btn4 is enabled when cur_price is at most money.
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

    public void Show()
    {
        // A Show during any slide is ignored.
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;
            refreshData();
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            // Snaps to the off-screen bottom before sliding in.
            transform.position = pos0;
            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // Runs a Hide that was requested while the panel was sliding in.
                if (!isShow) Hide();
            });
        }
    }

    public void Hide()
    {
        // Cleared first so an in-progress slide-in's completion sees the request.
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
                    // Alpha is zeroed only after the slide-out ends.
                    canvasGroup.alpha = 0;
                }
            });
        }
    }
}
