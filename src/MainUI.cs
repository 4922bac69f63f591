/*
 * Runs the main screen: it registers itself on MyData, hides every panel at start, wires each menu
 * button to its panel, and offers helpers that open the add, mech-upgrade, spawn-upgrade and
 * message panels. Panels are shown and hidden through their CanvasGroup, so they stay active and
 * only their alpha and input change. Diamonds are written every frame, while money counts up in a
 * coroutine that restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Serialization;
using UnityEngine.Events;


public class MainUI : MonoBehaviour
{
    MyData myData;






    public Button FactoryButton;
    public Button shopButton;
    public Button AchievementButton;
    public Button RefitButton;
    public Button BankButton;
    public Button ChallengeButton;
    public Button SettingButton;





    public GameObject FactoryPanel;
    public GameObject shopPanel;
    public GameObject AchievementPanel;
    public GameObject RefitPanel;
    public GameObject BankPanel;
    public GameObject ChallengePanel;
    public GameObject AddPanel;
    public GameObject UpMechPanel;
    public GameObject UpSpawnPanel;
    public GameObject SettingPanel;


    public GameObject InfoPanel;
    private TextMeshProUGUI InfoPanelText;


    public TextMeshProUGUI MoneyText;
    public TextMeshProUGUI DiamondText;

    private float curShowMoney = 0;

    void Awake()
    {
        myData = MyData.Instance;
        // Awake runs before any Start for objects loaded with the scene, so their Start methods
        // can already reach myData.mainUI.
        myData.mainUI = this; // 传递到myData管理
    }




    void Start()
    {
        InfoPanelText = InfoPanel.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

        // Every panel starts hidden but active; each needs a CanvasGroup, or Hide fails on a null
        // component.
        Hide(shopPanel);
        Hide(AchievementPanel);
        Hide(RefitPanel);
        Hide(BankPanel);
        Hide(ChallengePanel);
        Hide(InfoPanel);
        Hide(AddPanel);
        Hide(FactoryPanel);
        Hide(UpMechPanel);
        Hide(UpSpawnPanel);
        Hide(SettingPanel);


        FactoryButton.onClick.AddListener(delegate
        {
            FactoryPanel.GetComponent<FactoryPanel>().Show();
        });

        // 商店按钮
        shopButton.onClick.AddListener(delegate
        {
            shopPanel.GetComponent<ShopPanel>().Show();
        });

        // 成就按钮
        AchievementButton.onClick.AddListener(delegate
        {
            AchievementPanel.GetComponent<AchievementPanel>().Show();
        });
        // 改装按钮
        RefitButton.onClick.AddListener(delegate
        {
            RefitPanel.GetComponent<StrengthenPanel>().Show();
        });
        // 银行按钮
        BankButton.onClick.AddListener(delegate
        {
            BankPanel.GetComponent<BankPanel>().Show();
        });
        // 挑战按钮
        ChallengeButton.onClick.AddListener(delegate
        {
            // Challenge opens through the plain CanvasGroup Show, with no slide.
            Show(ChallengePanel);
        });
        // 设置按钮
        SettingButton.onClick.AddListener(delegate
        {
            SettingPanel.GetComponent<SettingPanel>().Show();
        });
        StartCoroutine(MyChange());
    }


    void Update()
    {
        DiamondText.text = myData.diamond + "";
    }

    /// <summary>
    /// The parameter hides Component.gameObject inside this method; the object passed in must carry
    /// a CanvasGroup.
    /// </summary>
    public void Show(GameObject gameObject)
    {
        CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;


    }

    public void Hide(GameObject gameObject)
    {
        CanvasGroup cg = gameObject.GetComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;
    }

    // 展示提示框
    public void showInfoPanel(string str)
    {
        InfoPanelText.text = str;
        CanvasGroup cg = InfoPanel.GetComponent<CanvasGroup>();
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;

        // Each call schedules its own hide after 0.8 s, so a second message shown within that time
        // is hidden when the first timer fires.
        Invoke("HideInfoPanel", 0.8f);
    }

    private void HideInfoPanel()
    {
        Hide(InfoPanel);
    }

    public void showAddPanel(MyDef.PositionType positionType, AddButton addButton)
    {
        AddPanel.GetComponent<AddPanel>().Show(positionType, addButton);
    }

    public void showUpMechPanel(AddButton addButton)
    {
        UpMechPanel.GetComponent<UpMechPanel>().Show(addButton);
    }
    public void showSpawnPanel()
    {
        UpSpawnPanel.GetComponent<UpSpawnPanel>().Show();
    }


    private IEnumerator MyChange()
    {
        // Captures the target at the start of each cycle and moves the display in 13 steps of 0.04
        // s (0.52 s); e.g. shown 0 and money 1300 give steps of 100 ending at 1300.
        float delta = (myData.money - curShowMoney) / 13;

        float res = curShowMoney;
        for (int i = 0; i < 13; i++)
        {
            res += delta;
            MoneyText.text = MyUtils.formatMoney(res);
            yield return new WaitForSeconds(0.04f);
        }
        MoneyText.text = MyUtils.formatMoney(res);
        curShowMoney = res;
        // Restarting itself keeps the counter running for the object's lifetime and picks up money
        // changes at the next cycle; an unchanged balance gives a delta of 0.
        StartCoroutine(MyChange());
    }



}
