/*
 * Drives the settings panel: a toggle for MyData.setting_hp and eight buttons that switch the
 * MyI18N language, each followed by refreshData to relabel the panel. Awake gathers the close and
 * language buttons and computes the slide points. Start gathers the title and toggle and wires
 * every handler, and Show calls refreshData before the panel slides in from below. Show and Hide
 * share isShow and isAnim, so a call made during a slide is resolved when the slide ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Serialization;
using UnityEngine.Events;


public class SettingPanel : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;

    CanvasGroup canvasGroup;
    private UnityEngine.UI.Button CloseButton;
    private bool isShow = false;
    private bool isAnim = false;

    RectTransform rect;
    Vector3 pos0;
    Vector3 pos1;
    Vector3 pos2;

    private float refreshLastTime = 0;

    TextMeshProUGUI title;


    Button hpButton;
    TextMeshProUGUI hpButton_text;

    Button LButton1;
    Button LButton2;
    Button LButton3;
    Button LButton4;
    Button LButton5;
    Button LButton6;
    Button LButton7;
    Button LButton8;




    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;
        //写代码先获取组件

        canvasGroup = transform.GetComponent<CanvasGroup>();


        // Child 1 is the close button; Hide is wired in Awake, so closing works as soon as the
        // object exists.
        CloseButton = transform.GetChild(1).gameObject.GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);


        rect = transform.GetComponent<RectTransform>();
        Vector3 scale = rect.lossyScale;
        // Slide points: below the bottom edge, the screen center, and above the top edge, each
        // offset by half the panel's scaled height.
        pos0 = new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);


        // Children 3 to 10 are the language buttons, in the order wired in Start: English,
        // Chinese, French, German, Korean, Portuguese, Japanese, Spanish.
        LButton1 = transform.GetChild(3).GetComponent<Button>();
        LButton2 = transform.GetChild(4).GetComponent<Button>();
        LButton3 = transform.GetChild(5).GetComponent<Button>();
        LButton4 = transform.GetChild(6).GetComponent<Button>();
        LButton5 = transform.GetChild(7).GetComponent<Button>();
        LButton6 = transform.GetChild(8).GetComponent<Button>();
        LButton7 = transform.GetChild(9).GetComponent<Button>();
        LButton8 = transform.GetChild(10).GetComponent<Button>();

    }

    // Start is called before the first frame update
    void Start()
    {
        // 获得子物体中的文本组件
        title = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        // title and the toggle are read here rather than in Awake, so refreshData and Show must
        // not run before Start.
        hpButton = transform.GetChild(2).GetComponent<Button>();
        hpButton_text = hpButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>();


        hpButton.onClick.AddListener(delegate
        {
            // Any value other than 0 counts as set and flips back to 0.
            if(myData.setting_hp == 0)
            {
                myData.setting_hp = 1;
            }
            else
            {
                myData.setting_hp = 0;
            }
            refreshData();
        });

        LButton1.onClick.AddListener(delegate
        {
            // refreshData follows each switch so this panel's own texts take the new language at
            // once.
            MyI18N.Instance.change(MyI18N.LanguageType.English);
            refreshData();
        });
        LButton2.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.Chinese);
            refreshData();
        });
        LButton3.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.French);
            refreshData();
        });
        LButton4.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.German);
            refreshData();
        });
        LButton5.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.Korean);
            refreshData();
        });
        LButton6.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.Portuguese);
            refreshData();
        });
        LButton7.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.Japanese);
            refreshData();
        });
        LButton8.onClick.AddListener(delegate
        {
            MyI18N.Instance.change(MyI18N.LanguageType.Spanish);
            refreshData();
        });
    }


    void Update()
    {
        

    }

    public void refreshData()
    {
        title.text = myI18N.getLang("setting_title");

        // The label key follows the stored value: 0 shows setting_hp_open, any other value shows
        // setting_hp_close.
        if (myData.setting_hp == 0)
        {
            hpButton_text.text = myI18N.getLang("setting_hp_open");
        }
        else
        {
            hpButton_text.text = myI18N.getLang("setting_hp_close");
        }
    }

    // 主界面入场动画
    public void Show()
    {
        // Ignored while a slide runs; texts are refreshed before the panel becomes visible, so it
        // opens with current labels.
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;

            refreshData();

            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;

            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
                // Carries out a Hide that only cleared isShow during the entry slide.
                if (!isShow) Hide();
            });
        }
    }

    // 主界面退场动画
    public void Hide()
    {
        // isShow is cleared first, so a hide during an entry animation runs when that animation
        // ends.
        isShow = false;
        // Input is cut at the start of the exit slide, but alpha drops to 0 only when the slide
        // ends, and only if isShow is still false.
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
                    canvasGroup.alpha = 0;
                }
            });
        }
    }
}
