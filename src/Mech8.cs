/*
 * Collects items resting in this object's trigger and turns them into money and diamonds. Trigger
 * callbacks keep itemList current, and Update takes one random item at random intervals, tweens it
 * onto this object, pays three times its money value and twice its diamond value, then kills it.
 * Each payout also spawns a rising label on the canvas TagPanel showing the amount.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static MyDef;

public class Mech8 : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    private MyDef.LevelDataMech levelDataMech;
    /// <summary>
    /// Screen-pixel distance the reward labels rise during their one-second tween.
    /// </summary>
    float deltaY = 150;
    public MechType mechType = MechType.m8LiuD;

    private GameObject TagPanel;       //钱面板

    private List<Item> itemList = new List<Item>();


    private float curTime;
    private float interval;

    private GameObject UI_MoneyBar; //钱
    private GameObject UI_DiamondBar; //钻石

    private Vector3 barPos;


    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;

        int level = myData.mechLevelDict[mechType];
        levelDataMech = myDef.getLevelDataMech(level);

        UI_MoneyBar = Resources.Load<GameObject>(R.UI_MoneyBar);
        UI_DiamondBar = Resources.Load<GameObject>(R.UI_DiamondBar);

        TagPanel = GameObject.Find("Canvas/TagPanel");
    }

    void Start()
    {

    }

    void Update()
    {

        // curTime and interval start at zero, so the first item is taken on the first frame that
        // has one; later picks wait a fresh random 0.8 to 2 seconds of real time.
        if (Time.realtimeSinceStartup - curTime > interval)
        {
            curTime = Time.realtimeSinceStartup;
            interval = UnityEngine.Random.Range(0.8f, 2);


            if (itemList.Count > 0)
            {
                Item item = itemList[UnityEngine.Random.Range(0, itemList.Count)];
                // Removing before the tween stops the same item from being chosen twice while it
                // moves; an item already destroyed is dropped and this frame's pick is skipped.
                itemList.Remove(item);
                if (item.isDestory) return;
                item.transform.DOMove(transform.position, 0.5f).OnComplete(() =>
                {

                    float targetMoney = myData.targetMoney(item) * 3;
                    // Diamonds are doubled, so a base of 3 pays 6; a zero base pays nothing and
                    // shows no label.
                    int targetDiamond = (int)(myData.targetDiamond(item) * 2);
    
                    ItemBean itemBean = myDef.ItemBeanDict[item.itemType];

                    if (targetMoney > 0)
                    {
                        InitMoneyBar(targetMoney);
                        myData.addMoney(targetMoney);
                    }
                    if (targetDiamond > 0)
                    {
                        InitDiamondBar(targetDiamond);
                        myData.diamond += targetDiamond;
                    }
                    item.dead();

                });
            }
        }
    }



    // 展示金币奖励动画
    public void InitMoneyBar(float money)
    {
        // The label starts at the screen point one world unit below this object, converted through
        // the main camera.
        barPos = myData.mainCamera.WorldToScreenPoint(transform.position - new Vector3(0, 1, 0));
        var moneyBar = Instantiate(UI_MoneyBar, barPos, Quaternion.identity, TagPanel.transform);


        TextMeshProUGUI text = moneyBar.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        text.text = "+" + MyUtils.formatMoney(money);
        // The text stays fully visible for 0.5 seconds, then fades over 0.4, finishing just before
        // the one-second rise destroys the label.
        text.DOFade(0, 0.4f).SetDelay(0.5f);


        moneyBar.transform.DOMoveY(barPos.y + deltaY, 1).OnComplete(() =>
        {
            Destroy(moneyBar);
        });
    }

    // 展示钻石奖励动画
    public void InitDiamondBar(int diamond)
    {
        barPos = myData.mainCamera.WorldToScreenPoint(transform.position - new Vector3(0, 1, 0));
        var Bar = Instantiate(UI_DiamondBar, barPos, Quaternion.identity, TagPanel.transform);


        // Unlike the money label, the diamond amount is read from the second child and is not
        // faded.
        TextMeshProUGUI text = Bar.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        text.text = "+" + diamond;



        Bar.transform.DOMoveY(barPos.y + deltaY, 1).OnComplete(() =>
        {
            Destroy(Bar);
        });
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            itemList.Add(item);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            itemList.Remove(item);
        }
    }
}
