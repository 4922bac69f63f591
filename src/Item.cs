/*
 * A resource object that walks along the line and takes damage from clicks and mechs. On death it
 * either spawns its next stage at the same spot or, if there is no next stage, sets hasNext to
 * false. Start reads HP from the ItemBean for its type, builds a screen-space HP bar under the
 * Canvas TagPanel and adds itself to MyData.itemInstanceList; OnDestroy removes it again. Mechs
 * slow or stop it through the run-state setters and check isProtect before hitting it. LateUpdate
 * keeps the bar above it on screen.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Item : MonoBehaviour, IPointerClickHandler
{
    public MyDef.ItemType itemType;
    /// <summary>
    /// HP is the current hit points. HP0 keeps the starting value, so the bar fill is HP / HP0.
    /// </summary>
    public float HP;
    public float HP0;

    private GameObject HP_Bar;
    private GameObject HP_Bar_Instance;
    private GameObject TagPanel;
    public bool hasNext = true;

    private MyData myData;
    private MyDef myDef;

    private MeshRenderer render;

    private Color redColor = new Color(0.8f, 0, 0);
    private Color zhiColor = new Color(0.66f, 0.29f, 0.8f);

    private Image HP_foreImage;
    private TextMeshProUGUI HP_text;

    public float runY = 2.641304f;

    private ItemBean _itemBean;
    /// <summary>
    /// Set in Awake to a random value from 0 to 9. Mech3 skips items whose seed is above 5.
    /// </summary>
    public int seed;

    // run
    private int runState = 0;

    /// <summary>
    /// Lasts half a second of real time from the item's creation (spawnTime).
    /// </summary>
    public bool isProtect = true; // 防止被子弹打到销毁,transform.position是异步的，所以0.5秒后会归0
    private float spawnTime;
    public bool isDestory = false;

    // 份量 50 化学 30 药码 10 化工厂 3
    private int[] arr = new int[] { 50, 30, 10, 3 };
    /// <summary>
    /// Pairs index by index with arr, which holds the weights used when a1Rock breaks: a1Tie1 is 50
    /// out of 93, a2Gui1 30, a3Tao1 10 and a4Zan1 3.
    /// </summary>
    private MyDef.ItemType[] arrType = new MyDef.ItemType[] { MyDef.ItemType.a1Tie1, MyDef.ItemType.a2Gui1, MyDef.ItemType.a3Tao1, MyDef.ItemType.a4Zan1 };

    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;

        render = GetComponent<MeshRenderer>();

        seed = Random.Range(0, 10);
        spawnTime = Time.realtimeSinceStartup;
    }
    // Use this for initialization
    void Start()
    {

        HP_Bar = Resources.Load<GameObject>(R.UI_HP_bar);
        TagPanel = GameObject.Find("Canvas/TagPanel");

        _itemBean = myDef.ItemBeanDict[this.itemType];
        HP = _itemBean.HP;
        HP0 = HP;

        runY = 2.641304f;

        // The bar lives under the canvas, apart from the item. Each place in this script that
        // destroys the item also destroys the bar by hand.
        HP_Bar_Instance = Instantiate<GameObject>(HP_Bar, TagPanel.transform.position, Quaternion.identity, TagPanel.transform);
        HP_foreImage = HP_Bar_Instance.transform.GetChild(0).GetComponent<Image>();
        HP_text = HP_Bar_Instance.transform.GetChild(1).GetComponent<TextMeshProUGUI>();
        HP_text.text = HP0 + "";

        HP_Bar_Instance.SetActive(false);

        myData.itemInstanceList.Add(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (isProtect && Time.realtimeSinceStartup - spawnTime > 0.5f)
        {
            isProtect = false;
        }

        // An item that falls below y 0 is removed together with its bar.
        if (transform.position.y < 0)
        {
            Destroy(HP_Bar_Instance);
            Destroy(gameObject);
        }
        // The item only walks while below runY, so it does not move forward while it is above that
        // height.
        if (transform.position.y < runY)
        {
            if (runState == 0)
                transform.Translate(new Vector3(0.8f * Time.deltaTime, 0, 0));
            else if (runState == 1)
                transform.Translate(new Vector3(0.4f * Time.deltaTime, 0, 0));

        }
        // The bar follows the setting_hp switch only once the item is past x = -9.85. Before that
        // it keeps its earlier state, which is hidden from Start.
        if (transform.position.x > -9.85)
        {
            if (myData.setting_hp == 0)
            {
                if (HP_Bar_Instance.activeSelf)
                {
                    HP_Bar_Instance.SetActive(false);
                }
            }
            else
            {
                if (!HP_Bar_Instance.activeSelf)
                {
                    HP_Bar_Instance.SetActive(true);
                }
            }


        }
    }

    private void LateUpdate()
    {
        // Projects a point 0.5 above the item into screen coordinates, which the screen-space bar
        // uses as its position.
        Vector3 screenPos = myData.mainCamera.WorldToScreenPoint(transform.position + new Vector3(0, 0.5f, 0f));
        HP_Bar_Instance.transform.position = screenPos;
    }

    public void deadAndNext()
    {
        // Destroy takes effect at the end of the frame, so further damage calls in the same frame
        // reach here again. This flag makes the death run only once.
        if (isDestory)
        {
            return;
        }
        isDestory = true;

        // 特殊 随机性
        if (this.itemType == MyDef.ItemType.a1Rock)
        {

            // The rock turns into one of four random types instead of one fixed next stage.
            int pt = MyUtils.GetRandWeightedIndex(arr);

            Instantiate<GameObject>(myData.itemPrefabAll[arrType[pt]], transform.position, Quaternion.identity);
            Destroy(HP_Bar_Instance);
            Destroy(gameObject);
            return;

        }
        else if (myDef.flowNext.ContainsKey(this.itemType))
        {
            MyDef.ItemType next = myDef.flowNext[this.itemType];
            GameObject goNext = myData.itemPrefabAll[next];
            Instantiate<GameObject>(goNext, transform.position, Quaternion.identity);
            Destroy(HP_Bar_Instance);
            Destroy(gameObject);
            return;
        }
        else
        {
            // This is the last stage. Only hasNext is set; the item and its bar are not destroyed
            // here.
            hasNext = false;
        }
    }

    public void dead()
    {
        Destroy(HP_Bar_Instance);
        Destroy(gameObject);
    }

    /*
     * 效果实现
     * return 是否被销毁
     */
    public bool damage(float hp)
    {
        HP -= hp;
        if (HP <= 0) // Dead
        {
            deadAndNext();
            return true;
        }
        else
        {
            // The bar fill tweens to the remaining fraction; 30 of 120 HP gives 0.25.
            HP_foreImage.DOFillAmount(HP / HP0, 0.1f);
            HP_text.text = (int)HP + "";
            return false;
        }
    }

    public void doDamageColor()
    {
        render.material.DOColor(redColor, 0.6f);
    }

    public void doWeiboColor()
    {
        render.material.DOColor(zhiColor, 0.6f);
    }
    public void doIdelColor()
    {
        render.material.DOColor(Color.white, Random.Range(0.7f, 4));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Flashes red, then goes back to white, as click feedback.
        render.material.DOColor(redColor, 0.2f).OnComplete(() =>
        {
            render.material.DOColor(Color.white, 0.1f);
        });

        // A click deals ten times the factory level's atk and adds one to achv_counts[0].
        damage(myData.levelDataFactory.atk * 10);
        myData.achv_counts[0]++;
    }


    public void setRunSlow()
    {
        runState = 1;
    }
    public void SetRunStop()
    {
        runState = 2;
    }

    public void SetRunNormal()
    {
        runState = 0;
    }

    private void OnDestroy()
    {
        myData.itemInstanceList.Remove(this);
    }
}
