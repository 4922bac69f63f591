/*
 * Acts as a collection point: any item entering its trigger is paid out at its base money and
 * diamond values and then killed. It also has the same floating reward-label helpers as the
 * conveyor mech, though its trigger handler pays out without showing a label.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static MyDef;

public class Target : MonoBehaviour
{
    MyData myData;
    MyDef myDef;
    MyI18N myI18N;
    float deltaY = 150;

    private GameObject UI_MoneyBar; //钱
    private GameObject UI_DiamondBar; //钻石

    private Vector3 barPos;

    private GameObject TagPanel;       //钱面板


    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;


        UI_MoneyBar = Resources.Load<GameObject>(R.UI_MoneyBar);
        UI_DiamondBar = Resources.Load<GameObject>(R.UI_DiamondBar);
        TagPanel = GameObject.Find("Canvas/TagPanel");
    }


    void Start()
    {

    }


    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            float targetMoney = myData.targetMoney(item);
            int targetDiamond = myData.targetDiamond(item);
            // Unlike the conveyor mech, rewards here are not multiplied; a zero value is skipped
            // rather than added.
            if (targetMoney > 0)
            {
                myData.addMoney(myData.targetMoney(item));
            }
            if (targetDiamond > 0)
            {
                myData.diamond += myData.targetDiamond(item);
            }
            // The item is killed even when both of its values are zero.
            item.dead();
        }
    }

    // 展示金币奖励动画
    public void InitMoneyBar(float money)
    {
        // Labels appear one world unit below this object in screen space and rise 150 pixels over
        // one second before being destroyed.
        barPos = myData.mainCamera.WorldToScreenPoint(transform.position - new Vector3(0, 1, 0));
        var moneyBar = Instantiate(UI_MoneyBar, barPos, Quaternion.identity, TagPanel.transform);


        TextMeshProUGUI text = moneyBar.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        text.text = "+" + MyUtils.formatMoney(money);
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


        // The diamond label's text is its second child, while the money label uses its first.
        TextMeshProUGUI text = Bar.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        text.text = "+" + diamond;



        Bar.transform.DOMoveY(barPos.y + deltaY, 1).OnComplete(() =>
        {
            Destroy(Bar);
        });
    }
}
