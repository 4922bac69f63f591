/*
 * Slides an equip list into view for one slot's AddButton, letting the player put any unlocked
 * mech in that slot or clear it. Show calls InitContent, which creates one ItemCell per mech whose
 * level is above zero and binds each cell's button to the given AddButton. After each change,
 * refreshButton re-enables or disables the cells against myData.PositionMechDict. Cells are kept
 * in childList and destroyed when the slide-out ends, so each opening builds a fresh list. Show
 * and Hide share the isShow/isAnim pair that lets a hide requested mid-slide run afterwards.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 装备面板
/// </summary>
public class AddPanel : MonoBehaviour
{
    MyData myData;
    MyI18N myI18N;

    GameObject ItemCell;
    /// <summary>
    /// 挂载着所有ItemCell的父物体，方便管理
    /// </summary>
    ScrollRect scrollRect;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    Button CloseButton;
    /// <summary>
    /// 透明度
    /// </summary>
    CanvasGroup canvasGroup;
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
    /// Cells made by InitContent. refreshButton matches them by GameObject name, and Hide destroys
    /// them and empties the list.
    /// </summary>
    private List<GameObject> childList = new List<GameObject>();
    private void Awake()
    {
        myData = MyData.Instance;
        myI18N= MyI18N.Instance;
        ItemCell = Resources.Load<GameObject>(R.UI_ItemCell);
        CloseButton = transform.GetChild(1).GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);
        if (ItemCell == null)
        {
            throw new System.Exception("ItemCell is null");
        }
        canvasGroup = GetComponent<CanvasGroup>();
        rect = GetComponent<RectTransform>();
        //获取缩放
        Vector3 scale = rect.lossyScale;

        pos0 =new Vector3(Screen.width / 2, -rect.rect.height * scale.x / 2, 0);
        pos1 =new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 =new Vector3(Screen.width / 2, Screen.height + rect.rect.height * scale.x / 2, 0);
    }
   
    // Start is called before the first frame update
    private void Start()
    {
        // Looked up in Start, so InitContent and refreshButton need Start to have run first.
        scrollRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 初始化装备界面
    /// </summary>
    /// <param name="positionType"></param>
    private void InitContent(MyDef.PositionType positionType,AddButton addButton)
    {
        this.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = myI18N.getLang("button_equip");
        //获取所有已解锁的机甲
        List<MyDef.MechType> unlockMechType = new List<MyDef.MechType>();
        // A level above zero counts as unlocked. Cell order follows the dictionary's enumeration.
        foreach(var e in myData.mechLevelDict.Keys)
        {
            //阶级大于0即已解锁
            if (myData.mechLevelDict[e] > 0)
            {
                unlockMechType.Add(e);
            }
        }
        //获取已装备的机甲类型
        HashSet<MyDef.MechType> HasCreateEquip=new HashSet<MyDef.MechType>();
        // Collects mechs held by any slot, not just this one, so a mech in another slot shows as
        // unavailable.
        foreach (var e in myData.PositionMechDict.Keys)
        {
            HasCreateEquip.Add(myData.PositionMechDict[e]);
        }
        //特别注意这里的button的Listener是区分每个按钮的，重要

        var cloneObj = scrollRect.content.transform.GetChild(0).GetChild(1).gameObject;
        //移除按钮
        Button removeButton = cloneObj.GetComponent<Button>();
        removeButton.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("button_unequip");
        removeButton.onClick.RemoveAllListeners();
        if (addButton.mech == null)
        {
            removeButton.interactable = false;
        }
        else
        {
            removeButton.interactable = true;
        }
        removeButton.onClick.AddListener(() => {
            removeButton.interactable = false;
            addButton.removeMech();
            refreshButton(addButton);
        });
        foreach (var e in unlockMechType)
        {
            // Local copy captured by this cell's listener.
            MyDef.MechType mechType = e;
            //替换成高级机甲按钮
            GameObject obj2 = Instantiate(ItemCell, scrollRect.content.transform);
            // The name holds the enum's text, which refreshButton compares with the equipped
            // types' strings.
            obj2.name = mechType.ToString();
            childList.Add(obj2);
            {
                //将机甲状态添加到组件
                TextMeshProUGUI text_mechLevel = obj2.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI text_mechHp = obj2.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
                Image image_mechIcon = obj2.transform.GetChild(2).gameObject.GetComponent<Image>();
                Button button_addMech = obj2.transform.GetChild(3).gameObject.GetComponent<Button>();
                TextMeshProUGUI text_buttonAddMech = button_addMech.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
                //取得状态
                text_mechLevel.text = $"{myData.mechLevelDict[mechType]}";
                text_mechHp.text = $"{myData.mechLevelStar[mechType]}";
                text_buttonAddMech.text = myI18N.getLang("button_equip");
                image_mechIcon.sprite = myData.mechSpriteAll[mechType];
                //如果已添加按钮设置禁用
                if (HasCreateEquip.Contains(mechType))
                {
                    button_addMech.interactable = false;
                }
                //绑定ADD按钮
                button_addMech.onClick.AddListener(() =>
                {
                        button_addMech.interactable = false;

                        addButton.removeMech();
                        addButton.addMech(mechType);
                    refreshButton(addButton);
                });
            }

        }
    }
    /// <summary>
    /// 刷新按钮
    /// </summary>
    public void refreshButton(AddButton addButton)
    {
        //移除按钮状态更新
        Button removeButton = scrollRect.content.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Button>();
        if (addButton.mech == null)
        {
            removeButton.interactable = false;
        }
        else
        {
            removeButton.interactable = true;
        }
        //获取已装备的所有类型机甲
        HashSet<string> MechType_list = new HashSet<string>();
        foreach (var e in myData.PositionMechDict.Keys)
        {
            MechType_list.Add($"{myData.PositionMechDict[e]}");
        }
        //设置按钮状态
        foreach(var e in childList)
        {
            //获取添加按钮
            Button btn = e.transform.GetChild(3).gameObject.GetComponent<Button>();
            if (MechType_list.Contains(e.name))
            {
                btn.interactable = false;
            }
            else
            {
                btn.interactable = true;
            }
        }

    }
    /// <summary>
    /// 出场动画
    /// </summary>
    public void Show(MyDef.PositionType positionType,AddButton addButton)
    {
        if (!isAnim)
        {
            isShow = true;
            isAnim = true;
            InitContent(positionType, addButton);
            canvasGroup.alpha = 1f;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            transform.position = pos0;
            transform.DOMove(pos1, 0.6f).OnComplete(() =>
            {
                isAnim = false;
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
                    // Cells are destroyed once off screen, so the next InitContent starts with an
                    // empty list.
                    foreach(var e in childList)
                    {
                        Destroy(e);
                    }
                    childList.Clear();
                }
            });
        }
    }
}
