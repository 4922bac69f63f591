/*
 * Shows up to two reward prompts in turn on one sliding panel: a daily login reward chosen from
 * the login count, then an offline earnings reward based on seconds away. Start decides which
 * prompts apply by setting dl_status and lx_status. Update polls those statuses every frame and
 * opens the next prompt, and the button handlers add the reward to MyData and advance the status.
 * Show, Hide and HideAndDestory share isShow and isAnim to slide the panel in from below and out
 * above. The offline prompt waits until the daily prompt has slid out, and claiming it destroys
 * the panel.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Serialization;
using UnityEngine.Events;


public class LoginPanel : MonoBehaviour
{
    MyData myData;
    MyI18N myI18N;
    /// <summary>
    /// isShow is the wanted visibility and isAnim marks a running slide; a Show or Hide made during
    /// a slide is settled by the slide's completion callback.
    /// </summary>
    private bool isShow = false;
    private bool isAnim = false;

    RectTransform rect;
    Vector3 pos0;
    Vector3 pos1;
    Vector3 pos2;
    CanvasGroup canvasGroup;

    // 获得子物体中的文本组件
    TextMeshProUGUI title;
    TextMeshProUGUI title2;

    TextMeshProUGUI money_text;
    Image diamond_image;
    TextMeshProUGUI diamond_text;

    Button button;
    TextMeshProUGUI button_text;

    /// <summary>
    /// dl_type 0 means the daily reward is money (dl_money), 1 means diamonds (dl_diamond).
    /// </summary>
    public int dl_type = 0;
    public int dl_diamond = 0;
    public float dl_money = 0;
    public float lx_money = 0;

    /// <summary>
    /// Status values: 0 pending, 1 shown, 2 claimed or not applicable; Update moves 0 to 1, and the
    /// claim handlers or Start set 2.
    /// </summary>
    public int dl_status = 0;
    public int lx_status = 0;

    void Awake()
    {
        myData = MyData.Instance;
        myI18N = MyI18N.Instance;
        //写代码先获取组件
        rect = transform.GetComponent<RectTransform>();



        canvasGroup = transform.GetComponent<CanvasGroup>();


        Vector3 scale = rect.lossyScale;
        // Off-screen start and end points are offset by half the panel's scaled height; e.g. a
        // 1080x1920 screen and an 800-high panel at scale 1 give pos0 (540,-400), pos1 (540,960)
        // and pos2 (540,2320).
        pos0 = new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);


        // Child order is fixed: 0 title, 1 subtitle, 2 money text, 3 diamond icon, 4 diamond
        // count, 5 claim button with its label as first child; reordering the hierarchy breaks
        // these lookups.
        title = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        title2 = transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        money_text = transform.GetChild(2).GetComponent<TextMeshProUGUI>();

        diamond_image = transform.GetChild(3).GetComponent<Image>();
        diamond_text = transform.GetChild(4).GetComponent<TextMeshProUGUI>();


        button = transform.GetChild(5).GetComponent<Button>();
        button_text = button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

    }


    void Start()
    {
        if (myData.isNewDay)
        {

            // Login counts 0 to 7 pick a fixed reward, alternating money and diamonds from 99
            // money up to 75 diamonds; any higher count takes the random branch.
            if (myData.loginTimes == 0)
            {
                dl_type = 0;
                dl_money = 99;
            }
            else if (myData.loginTimes == 1)
            {
                dl_type = 1;
                dl_diamond = 10;
            }
            else if (myData.loginTimes == 2)
            {
                dl_type = 0;
                dl_money = 999;
            }
            else if (myData.loginTimes == 3)
            {
                dl_type = 1;
                dl_diamond = 25;
            }
            else if (myData.loginTimes == 4)
            {
                dl_type = 0;
                dl_money = 5000;
            }
            else if (myData.loginTimes == 5)
            {
                dl_type = 1;
                dl_diamond = 50;
            }
            else if (myData.loginTimes == 6)
            {
                dl_type = 0;
                dl_money = 20000;
            }
            else if (myData.loginTimes == 7)
            {
                dl_type = 1;
                dl_diamond = 75;
            }
            else
            {
                // Range with int bounds excludes the upper bound, so this is a 50/50 pick between
                // 50000 money and 80 diamonds.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    dl_type = 0;
                    dl_money = 50000;
                }
                else
                {
                    dl_type = 1;
                    dl_diamond = 80;
                }

            }
        }
        else
        {
            // Not a new day, so the daily prompt is skipped and Update can go straight to the
            // offline prompt.
            dl_status = 2;
        }

        // Under a minute away gives no offline prompt; with both statuses at 2, Update never shows
        // the panel.
        if (myData.lxSeconds < 60)
        {
            lx_status = 2;
        }
    }

    void Update()
    {
        // Start runs before the first Update, so both statuses are settled here; setting 1 stops
        // the daily prompt from opening again.
        if (dl_status == 0)
        {
            dl_status = 1;
            Show();

            refreshDl();
        }
        // Waiting for !isAnim lets the daily prompt finish sliding out before the same panel
        // slides back in with offline content.
        if (dl_status == 2 && lx_status == 0 && !isAnim)
        {
            lx_status = 1;
            Show();

            refreshLx();
        }
    }

    void refreshDl()
    {

        title.text = myI18N.getLang("login_dl_title");
        title2.text = myI18N.getLang("login_dl_text");
        if (dl_type == 0)
        {
            diamond_image.gameObject.SetActive(false);
            diamond_text.gameObject.SetActive(false);
            money_text.gameObject.SetActive(true);

            money_text.text = MyUtils.formatMoney(dl_money);
        }
        else
        {
            diamond_image.gameObject.SetActive(true);
            diamond_text.gameObject.SetActive(true);
            money_text.gameObject.SetActive(false);

            diamond_text.text = dl_diamond + "";
        }

        button_text.text = myI18N.getLang("login_button_text");

        button.interactable = true;

        // Disabling the button first blocks a second grant during the exit slide; setting
        // dl_status to 2 hands control to Update for the offline prompt.
        button.onClick.AddListener(delegate
        {
            button.interactable = false;

            if (dl_type == 0)
            {
                myData.money += dl_money;
            }
            else
            {
                myData.diamond += dl_diamond;
            }
            
            Hide();

            myData.SaveDayLogin();
            dl_status = 2;

        });
    }

    void refreshLx()
    {


        if (myData.lxSeconds < 60)
        {
            lx_status = 2;
        }
        else if (myData.lxSeconds > 60 * 60 * 24)
        {
            // Offline time is capped at one day; e.g. dps 500 with two days away gives 500 * 86400
            // / 1000 = 43200.
            lx_money = myData.dps * 3600 * 24 / 1000f;
        }
        else
        {
            // e.g. dps 500 and 7200 seconds away give 500 * 7200 / 1000 = 3600.
            lx_money = (float)(myData.dps * myData.lxSeconds / 1000);
        }


        title.text = myI18N.getLang("login_lx_title");
        title2.text = myI18N.getLang("login_lx_text");
        
        diamond_image.gameObject.SetActive(false);
        diamond_text.gameObject.SetActive(false);
        money_text.gameObject.SetActive(true);

        money_text.text = MyUtils.formatMoney(lx_money);

        button_text.text = myI18N.getLang("login_button_text");

        button.interactable = true;

        // Clears the daily-reward handler so this click grants only the offline money.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate
        {

            button.interactable = false;

            myData.money += lx_money;
            lx_status = 2;

            HideAndDestory();

        });
    }

    // 主界面入场动画
    public void Show()
    {
        // Calls made during a running slide are ignored; the panel starts below the screen and
        // slides to the center in 0.6 s.
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;

            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;

            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // A Hide that arrived during the entry slide only cleared isShow, so it is carried
                // out here.
                if (!isShow) Hide();
            });
        }
    }

    // 主界面退场动画
    public void Hide()
    {
        isShow = false;
        if (!isAnim)
        {
            isAnim = true;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;

            // Alpha is set to zero only when the slide ends, so the panel stays visible while it
            // moves out above the screen.
            transform.DOMove(pos2, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                if (!isShow)
                {
                    canvasGroup.alpha = 0;
                }
            });
        }
    }

    // 主界面退场动画
    public void HideAndDestory()
    {
        // Unlike Hide, this does not check isAnim; the captured GameObject is destroyed when the
        // 0.6 s slide ends.
        GameObject tmp = this.gameObject;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        transform.DOMove(pos2, 0.6f).OnComplete(() =>
        {
            Destroy(tmp);

        });
    }
}
