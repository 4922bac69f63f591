/*
 * Runs a shop screen that slides on and off the screen and sells five boxes, each of which adds
 * random mech rewards to the shared MyData state and opens a reveal popup. Awake caches child
 * objects by fixed hierarchy index and computes the slide positions, and Start wires the box
 * buttons, so Start depends on Awake having found the scroll view. While the panel is shown,
 * Update ticks every half second to refresh which buttons can be pressed and to count down the
 * free box's cooldown. Show and Hide share the isShow and isAnim flags so their slide tweens never
 * overlap. The Unity Ads callbacks grant the first box when the shop placement's video finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;
using DG.Tweening;
using System;

/// <summary>
/// Registered as an ads listener in Start and removed in OnDestroy, so ad callbacks reach this
/// panel only while it exists.
/// </summary>
public class ShopPanel : MonoBehaviour, IUnityAdsListener
{

    /// <summary>
    /// Shared singletons; the money, diamond, price, mech count and achievement values changed here
    /// are the game-wide ones, not local copies.
    /// </summary>
    private MyData myData;
    private MyDef myDef;
    private MyI18N myI18N;

    private GameObject UI_ShopItemCell;

    private ScrollRect scrollRect;
    private CanvasGroup canvasGroup;

    private Button CloseButton;
    //UnityEvent button
    private Button box1_btn1;
    private Button box1_btn2;
    private TextMeshProUGUI box1_btn1_text;
    private TextMeshProUGUI box1_btn2_text;
    private Button box2_btn;
    private TextMeshProUGUI box2_btn_text;
    private Button box3_btn;
    private Button box4_btn;
    private Button box5_btn;

    //timer
    private float refreshLastTime;
    /// <summary>
    /// Realtime at which shop_btn1_leftTime was last reduced; each countdown tick subtracts only
    /// the time since this mark and then moves the mark forward.
    /// </summary>
    private float btn1_lastTime;

    /// <summary>
    /// isShow is whether the panel should end up visible, and isAnim is whether a slide tween is
    /// running; Show is ignored while isAnim is set, but Hide still records its intent.
    /// </summary>
    private bool isShow;
    private bool isAnim;
    private RectTransform rect;
    /// <summary>
    /// pos0 is just below the screen, pos1 is centred, and pos2 is just above, so the panel enters
    /// from the bottom and leaves through the top.
    /// </summary>
    private Vector3 pos0;
    private Vector3 pos1;
    private Vector3 pos2;

    private GameObject openPanel1;
    private GameObject openPanel2;
    private TextMeshProUGUI openPanel1_title;
    private Image openPanel1_image;
    private TextMeshProUGUI openPanel1_text;
    private Button openPanel1_button1;
    private Button openPanel1_button2;
    private TextMeshProUGUI openPanel1_button2_text;
    private TextMeshProUGUI openPanel2_title;
    private Image openPanel2_image1;
    private Image openPanel2_image2;
    private TextMeshProUGUI openPanel2_text1;
    private TextMeshProUGUI openPanel2_text2;
    private Button openPanel2_button1;
    private Button openPanel2_button2;
    private TextMeshProUGUI openPanel2_button2_text;

    /// <summary>
    /// Set when a reveal popup opens and cleared by either of that popup's buttons.
    /// </summary>
    private bool isPanel1_Open;
    private bool isPanel2_Open;

    /// <summary>
    /// Fully transparent white; reveal images and texts are reset to this before they fade to alpha
    /// 1, so every open replays the fade.
    /// </summary>
    private Color colorTou = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Money price of box 2, indexed by how many times it has been bought; after 3 purchases the
    /// price is 2000, and beyond the last entry refreshPrice keeps it at 10000000.
    /// </summary>
    public static int[] btn2_pricearr = {1,100,800,2000,5000,10000,20000,50000,80000,100000,150000,200000,400000,800000,1000000,1000000,1000000,1000000,2000000,4000000,8000000,10000000};

    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
        myI18N = MyI18N.Instance;

        // Used by Show and Hide to toggle visibility, clicks and raycast blocking without
        // deactivating the object.
        canvasGroup = this.GetComponent<CanvasGroup>();

        UI_ShopItemCell = Resources.Load<GameObject>(R.UI_ShopItemCell);

        // Child indexes assume a fixed layout: child 0 is the title set in i18n, child 1 is the
        // close button, and children 3 and 4 are the two reveal popups, so reordering the
        // hierarchy breaks these lookups.
        CloseButton = this.transform.GetChild(1).GetComponent<Button>();
        CloseButton.onClick.AddListener(Hide);

        scrollRect = this.transform.Find("Scroll View").GetComponent<ScrollRect>();

        // The check fires when a child named Scroll View exists but has no ScrollRect; Start and
        // i18n both depend on this reference.
        if (scrollRect == null)
        {
            throw new Exception("scrollRect is null");
        }

        rect = this.GetComponent<RectTransform>();

        // The rect height is in local units, so it is multiplied by the lossy x scale to get the
        // same units as Screen.width and Screen.height; for example, a height of 1600 at scale 0.5
        // gives a half-height of 400, which puts pos0 at y = -400 with its top edge on the bottom
        // of the screen.
        Vector3 realScaleRect = rect.lossyScale;

        pos0 = new Vector3(Screen.width / 2, -rect.rect.height* realScaleRect.x / 2, 0);
        pos1 = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        pos2 = new Vector3(Screen.width / 2, Screen.height + rect.rect.height * realScaleRect.x / 2, 0);

        // Popup 1 shows a single reward and popup 2 shows two; their parts are also fetched by
        // child index.
        openPanel1 = this.transform.GetChild(3).gameObject;
        openPanel2 = this.transform.GetChild(4).gameObject;

        openPanel1_title = openPanel1.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        openPanel1_image = openPanel1.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>();
        openPanel1_text = openPanel1.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>();
        openPanel1_button1 = openPanel1.transform.GetChild(3).gameObject.GetComponent<Button>();
        openPanel1_button2 = openPanel1.transform.GetChild(4).gameObject.GetComponent<Button>();
        openPanel1_button2_text = openPanel1_button2.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();

        openPanel2_title = openPanel2.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        openPanel2_image1 = openPanel2.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>();
        openPanel2_text1 = openPanel2.transform.GetChild(2).GetComponent<TextMeshProUGUI>();
        openPanel2_image2 = openPanel2.transform.GetChild(3).GetChild(0).gameObject.GetComponent<Image>();
        openPanel2_text2 = openPanel2.transform.GetChild(4).GetComponent<TextMeshProUGUI>();
        openPanel2_button1 = openPanel2.transform.GetChild(5).gameObject.GetComponent<Button>();
        openPanel2_button2 = openPanel2.transform.GetChild(6).gameObject.GetComponent<Button>();
        openPanel2_button2_text = openPanel2_button2.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();

        // Both popup buttons only close the popup, because the rewards were already added to
        // MyData before it opened.
        openPanel1_button1.onClick.AddListener(()=>{
            openPanel1.SetActive(false);
            isPanel1_Open = false;
        });
        openPanel1_button2.onClick.AddListener(()=>{
            openPanel1.SetActive(false);
            isPanel1_Open = false;
        });
        openPanel2_button1.onClick.AddListener(()=>{
            openPanel2.SetActive(false);
            isPanel2_Open = false;
        });
        openPanel2_button2.onClick.AddListener(()=>{
            openPanel2.SetActive(false);
            isPanel2_Open = false;
        });

        // Both popups start hidden and appear only when a box is opened.
        openPanel1.SetActive(false);
        openPanel2.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Each content child i is box i+1, with child 1 as its title and child 2 as its buy
        // button; box 1 also has the ad button at child 3.
        box1_btn1 = scrollRect.content.GetChild(0).GetChild(2).gameObject.GetComponent<Button>();
        box1_btn2 = scrollRect.content.GetChild(0).GetChild(3).gameObject.GetComponent<Button>();
        box1_btn1_text = box1_btn1.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        box1_btn2_text = box1_btn2.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        box2_btn = scrollRect.content.GetChild(1).GetChild(2).gameObject.GetComponent<Button>();
        box3_btn = scrollRect.content.GetChild(2).GetChild(2).gameObject.GetComponent<Button>();
        box4_btn = scrollRect.content.GetChild(3).GetChild(2).gameObject.GetComponent<Button>();
        box5_btn = scrollRect.content.GetChild(4).GetChild(2).gameObject.GetComponent<Button>();
        box2_btn_text = box2_btn.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        // Prices for boxes 3 to 5 are written once here, unlike box 2, whose label is rewritten by
        // refreshPrice after each purchase.
        scrollRect.content.GetChild(2).GetChild(2).gameObject.GetComponent<Button>().transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = ""+myData.shop_btn3_price;
        scrollRect.content.GetChild(3).GetChild(2).gameObject.GetComponent<Button>().transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = ""+myData.shop_btn4_price;
        scrollRect.content.GetChild(4).GetChild(2).gameObject.GetComponent<Button>().transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = ""+myData.shop_btn5_price;

        // The free box resets the saved cooldown to its target and disables the button, and Update
        // then counts the cooldown down from btn1_lastTime.
        box1_btn1.onClick.AddListener(()=>{
            btn1_lastTime = Time.realtimeSinceStartup;
            myData.shop_btn1_leftTime = myData.shop_btn1_targetTime;
            box1_btn1.interactable = false;
            openBox1();
        });

        // The reward is not granted on click; it arrives through OnUnityAdsDidFinish once the
        // video completes.
        box1_btn2.onClick.AddListener(ShowRewardedVideo);

        // The money is checked again on click, because interactability is only refreshed every
        // half second; incrementing shop_btn2_times before refreshPrice moves the price to the
        // next step.
        box2_btn.onClick.AddListener(()=>{
            if (myData.money < myData.shop_btn2_price) return;
            myData.money -= myData.shop_btn2_price;
            openBox2();
            myData.achv_counts[3]++;
            myData.shop_btn2_times++;
            refreshPrice();
        });
        // Boxes 3 to 5 cost diamonds at fixed prices and, like box 2 and the ad reward, add to
        // achievement counter 3, which the free-box button does not.
        box3_btn.onClick.AddListener(()=>{
            if (myData.diamond < myData.shop_btn3_price) return;
            myData.diamond -= myData.shop_btn3_price;
            openBox3();
            myData.achv_counts[3]++;
        });
        box4_btn.onClick.AddListener(()=>{
            if (myData.diamond < myData.shop_btn4_price) return;
            myData.diamond -= myData.shop_btn4_price;
            openBox4();
            myData.achv_counts[3]++;
        });
        box5_btn.onClick.AddListener(()=>{
            if (myData.diamond < myData.shop_btn5_price) return;
            myData.diamond -= myData.shop_btn5_price;
            openBox5();
            myData.achv_counts[3]++;
        });

        i18n();

        // The initial state comes from IsReady; OnUnityAdsReady later enables the button once the
        // placement loads.
        Advertisement.AddListener(this);
        box1_btn2.interactable = Advertisement.IsReady(myData.placement_shop);
    }

    /// <summary>
    /// Unregistering stops ad callbacks from reaching a destroyed panel.
    /// </summary>
    private void OnDestroy() {
        Advertisement.RemoveListener(this);
    }

    /// <summary>
    /// Picks a mech through a weighted index into MechTypeArray and an amount from row 0 of the
    /// range tables; the integer Random.Range excludes its maximum, so min 2 and max 5 give 2 to 4.
    /// A mech at level 0 is unlocked at level 1 with the amount as its count, and otherwise the
    /// amount is added.
    /// </summary>
    private void openBox1() {
        int index = MyUtils.GetRandWeightedIndex(MyDef.box1_probability);
        MyDef.MechType mechType = MyDef.MechTypeArray[index];
        int amount = UnityEngine.Random.Range(MyDef.box_rangeMin[0], MyDef.box_rangeMax[0]);
        if (myData.mechLevelDict[mechType] == 0){
            myData.mechLevelDict[mechType] = 1;
            myData.mechCount[mechType] = amount;
        } else {
            myData.mechCount[mechType] = myData.mechCount[mechType] + amount;
        }
        panel1_open(mechType, amount, myI18N.getLang("shop_box1"));
    }
    /// <summary>
    /// Same roll as openBox1, but using the box 2 weights, range row 1 and the box 2 title.
    /// </summary>
    private void openBox2() {
        int index = MyUtils.GetRandWeightedIndex(MyDef.box2_probability);
        MyDef.MechType mechType = MyDef.MechTypeArray[index];
        int amount = UnityEngine.Random.Range(MyDef.box_rangeMin[1], MyDef.box_rangeMax[1]);
        if (myData.mechLevelDict[mechType] == 0){
            myData.mechLevelDict[mechType] = 1;
            myData.mechCount[mechType] = amount;
        } else {
            myData.mechCount[mechType] = myData.mechCount[mechType] + amount;
        }
        panel1_open(mechType, amount, myI18N.getLang("shop_box2"));
    }
    /// <summary>
    /// Two independent draws from the same table can pick the same mech. For a locked mech with
    /// amounts 3 and 5, the first draw unlocks it with a count of 3 and the second adds 5, so the
    /// count ends at 8.
    /// </summary>
    private void openBox3() {
        int index1 = MyUtils.GetRandWeightedIndex(MyDef.box3_probability);
        MyDef.MechType mechType1 = MyDef.MechTypeArray[index1];
        int amount1 = UnityEngine.Random.Range(MyDef.box_rangeMin[2], MyDef.box_rangeMax[2]);
        if (myData.mechLevelDict[mechType1] == 0){
            myData.mechLevelDict[mechType1] = 1;
            myData.mechCount[mechType1] = amount1;
        } else {
            myData.mechCount[mechType1] = myData.mechCount[mechType1] + amount1;
        }

        int index2 = MyUtils.GetRandWeightedIndex(MyDef.box3_probability);
        MyDef.MechType mechType2 = MyDef.MechTypeArray[index2];
        int amount2 = UnityEngine.Random.Range(MyDef.box_rangeMin[2], MyDef.box_rangeMax[2]);
        if (myData.mechLevelDict[mechType2] == 0){
            myData.mechLevelDict[mechType2] = 1;
            myData.mechCount[mechType2] = amount2;
        } else {
            myData.mechCount[mechType2] = myData.mechCount[mechType2] + amount2;
        }
        panel2_open(mechType1, amount1, mechType2, amount2, myI18N.getLang("shop_box3"));
    }
    /// <summary>
    /// Same two-draw roll as openBox3, using the box 4 weights and range row 3.
    /// </summary>
    private void openBox4() {
        int index1 = MyUtils.GetRandWeightedIndex(MyDef.box4_probability);
        MyDef.MechType mechType1 = MyDef.MechTypeArray[index1];
        int amount1 = UnityEngine.Random.Range(MyDef.box_rangeMin[3], MyDef.box_rangeMax[3]);
        if (myData.mechLevelDict[mechType1] == 0){
            myData.mechLevelDict[mechType1] = 1;
            myData.mechCount[mechType1] = amount1;
        } else {
            myData.mechCount[mechType1] = myData.mechCount[mechType1] + amount1;
        }

        int index2 = MyUtils.GetRandWeightedIndex(MyDef.box4_probability);
        MyDef.MechType mechType2 = MyDef.MechTypeArray[index2];
        int amount2 = UnityEngine.Random.Range(MyDef.box_rangeMin[3], MyDef.box_rangeMax[3]);
        if (myData.mechLevelDict[mechType2] == 0){
            myData.mechLevelDict[mechType2] = 1;
            myData.mechCount[mechType2] = amount2;
        } else {
            myData.mechCount[mechType2] = myData.mechCount[mechType2] + amount2;
        }
        panel2_open(mechType1, amount1, mechType2, amount2, myI18N.getLang("shop_box4"));
    }
    /// <summary>
    /// Same two-draw roll as openBox3, using the box 5 weights and range row 4.
    /// </summary>
    private void openBox5() {
        int index1 = MyUtils.GetRandWeightedIndex(MyDef.box5_probability);
        MyDef.MechType mechType1 = MyDef.MechTypeArray[index1];
        int amount1 = UnityEngine.Random.Range(MyDef.box_rangeMin[4], MyDef.box_rangeMax[4]);
        if (myData.mechLevelDict[mechType1] == 0){
            myData.mechLevelDict[mechType1] = 1;
            myData.mechCount[mechType1] = amount1;
        } else {
            myData.mechCount[mechType1] = myData.mechCount[mechType1] + amount1;
        }
        
        int index2 = MyUtils.GetRandWeightedIndex(MyDef.box5_probability);
        MyDef.MechType mechType2 = MyDef.MechTypeArray[index2];
        int amount2 = UnityEngine.Random.Range(MyDef.box_rangeMin[4], MyDef.box_rangeMax[4]);
        if (myData.mechLevelDict[mechType2] == 0){
            myData.mechLevelDict[mechType2] = 1;
            myData.mechCount[mechType2] = amount2;
        } else {
            myData.mechCount[mechType2] = myData.mechCount[mechType2] + amount2;
        }
        panel2_open(mechType1, amount1, mechType2, amount2, myI18N.getLang("shop_box5"));
    }

    /// <summary>
    /// Fills the single-reward popup and fades the sprite and amount in over 1 second after a 0.2
    /// second delay.
    /// </summary>
    private void panel1_open(MyDef.MechType mechType, int amount, string boxName) {
        openPanel1.SetActive(true);
        isPanel1_Open = true;
        openPanel1_image.sprite = myData.mechSpriteAll[mechType];
        openPanel1_text.text = "+"+amount;
        openPanel1_image.color = colorTou;
        openPanel1_image.DOFade(1, 1).SetDelay(0.2f);
        openPanel1_text.color = colorTou;
        openPanel1_text.DOFade(1, 1).SetDelay(0.2f);
        openPanel1_title.text = myI18N.getLang("shop_open_title", boxName);
        openPanel1_button2_text.text = myI18N.getLang("button_confirm");
    }

    /// <summary>
    /// The second reward fades in with a 0.6 second delay against 0.2 for the first, so the two
    /// reveals are staggered by 0.4 seconds.
    /// </summary>
    private void panel2_open(MyDef.MechType mechType1, int amount1, MyDef.MechType mechType2, int amount2, string boxName) {
        openPanel2.SetActive(true);
        isPanel2_Open = true;
        openPanel2_image1.sprite = myData.mechSpriteAll[mechType1];
        openPanel2_text1.text = "+"+amount1;
        openPanel2_image2.sprite = myData.mechSpriteAll[mechType2];
        openPanel2_text2.text = "+"+amount2;
        openPanel2_image1.color = colorTou;
        openPanel2_image2.color = colorTou;
        openPanel2_text1.color = colorTou;
        openPanel2_text2.color = colorTou;
        openPanel2_image1.DOFade(1, 1).SetDelay(0.2f);
        openPanel2_image2.DOFade(1, 1).SetDelay(0.6f);
        openPanel2_text1.DOFade(1, 1).SetDelay(0.2f);
        openPanel2_text2.DOFade(1, 1).SetDelay(0.6f);
        openPanel2_title.text = myI18N.getLang("shop_open_title", boxName);
        openPanel2_button2_text.text = myI18N.getLang("button_confirm");
    }

    /// <summary>
    /// Throttled to one tick every 0.5 seconds of real time, which is not affected by timeScale,
    /// and runs only while shown. refreshButton runs first, so the button is disabled whenever
    /// cooldown remains and the countdown below then runs.
    /// </summary>
    void Update() {
        if (Time.realtimeSinceStartup - refreshLastTime > 0.5f && isShow) {
            refreshLastTime = Time.realtimeSinceStartup;

            refreshButton();

            if (isShow && !box1_btn1.interactable) {
                // btn1_lastTime does not move while the panel is hidden, so the first tick after
                // showing it again subtracts the whole hidden interval.
                float leftTime = myData.shop_btn1_leftTime - (Time.realtimeSinceStartup - btn1_lastTime);
                btn1_lastTime = Time.realtimeSinceStartup;
                myData.shop_btn1_leftTime = leftTime;
                if (myData.shop_btn1_leftTime <= 0) {
                    box1_btn1.interactable = true;
                    box1_btn1_text.text = myI18N.getLang("shop_open");
                } else {
                    // 3725.4 seconds left gives second 5, m 62, minu 2 and hour 1, shown as 1:2:5
                    // with no zero padding.
                    int second = (int)(leftTime%60);
                    int m = (int)(leftTime/60);
                    int minu = m%60;
                    int hour = m/60;
                    box1_btn1_text.text = hour +":"+ minu + ":"+ second;
                }
            }
        }
    }

    /// <summary>
    /// Sets each button's interactability from the current cooldown and the balance against each
    /// price; it is called on Show and on every Update tick.
    /// </summary>
    public void refreshButton() {
        if (myData.shop_btn1_leftTime <= 0) {
            box1_btn1.interactable = true;
        } else {
            box1_btn1.interactable = false;
        }
        if (myData.money >= myData.shop_btn2_price) {
            box2_btn.interactable = true;
        } else {
            box2_btn.interactable = false;
        }
        if (myData.diamond >= myData.shop_btn3_price) {
            box3_btn.interactable = true;
        } else {
            box3_btn.interactable = false;
        }
        if (myData.diamond >= myData.shop_btn4_price) {
            box4_btn.interactable = true;
        } else {
            box4_btn.interactable = false;
        }
        if (myData.diamond >= myData.shop_btn5_price) {
            box5_btn.interactable = true;
        } else {
            box5_btn.interactable = false;
        }
    }
    /// <summary>
    /// Refreshes prices, buttons and texts before the slide, so the panel appears up to date. When
    /// the slide finishes, a Hide requested during it runs now.
    /// </summary>
    public void Show() {
        if (isAnim) {
            return;
        }

        isShow = true;
        isAnim = true;
        refreshPrice();
        refreshButton();
        i18n();

        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;

        this.transform.position = pos0;
        transform.DOMove(pos1, 0.6f).OnComplete(() =>{
            isAnim = false;
            if (!isShow) Hide();
        });
    }

    public void Hide() {

        // isShow is cleared before the isAnim check, so a Hide during a Show animation still marks
        // the panel hidden, and the Show completion then slides it out.
        isShow = false;

        if (isAnim) {
            return;
        }

        isAnim = true;

        // Clicks are blocked at once, but alpha is cleared only after the slide, so the panel
        // stays visible while it moves out.
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;

        transform.DOMove(pos2, 0.6f).OnComplete(() =>{
            
            isAnim = false;
            if (!isShow) canvasGroup.alpha = 0;
        });
    }

    /// <summary>
    /// Derives the box 2 price from shop_btn2_times; for example, 5 purchases give 10000, and the
    /// formatted value replaces the button label.
    /// </summary>
    void refreshPrice()
    {
        if (myData.shop_btn2_times < btn2_pricearr.Length) {
            myData.shop_btn2_price = btn2_pricearr[myData.shop_btn2_times];
        } else {
            myData.shop_btn2_price = 10000000;
        }
        box2_btn_text.text = MyUtils.formatNumber(myData.shop_btn2_price);
    }

    /// <summary>
    /// Rereads every localized label so that a language change shows the next time the panel is
    /// shown.
    /// </summary>
    public void i18n()
    {
        this.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = myI18N.getLang("shop_title");
        var box1_title = scrollRect.content.GetChild(0).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        var box2_title = scrollRect.content.GetChild(1).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        var box3_title = scrollRect.content.GetChild(2).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        var box4_title = scrollRect.content.GetChild(3).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        var box5_title = scrollRect.content.GetChild(4).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        box1_title.text = myI18N.getLang("shop_box1");
        box2_title.text = myI18N.getLang("shop_box2");
        box3_title.text = myI18N.getLang("shop_box3");
        box4_title.text = myI18N.getLang("shop_box4");
        box5_title.text = myI18N.getLang("shop_box5");
        box1_btn2_text.text = myI18N.getLang("shop_openLiji");
    }

    /**
     * 广告回调接口
     **/
    void ShowRewardedVideo () {
        // Does nothing if the placement is not loaded; no reward or feedback follows in that case.
        if (Advertisement.IsReady(myData.placement_shop))
        {
            Advertisement.Show(myData.placement_shop);
        }
    }

    // 实现其中的抽象方法
    // 获得广告
    public void OnUnityAdsReady(string placementId)
    {
        // This callback fires for every placement, so only the shop placement enables the ad
        // button.
        if (placementId == myData.placement_shop)
        {
            box1_btn2.interactable = true;
        }
    }
    // 广告结果
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult) {
        // Other placements are ignored. Only Finished grants a box 1 roll plus achievement
        // counters 3 and 8, and any other result gives nothing.
        if (placementId != myData.placement_shop) {
            return;
        }
        switch(showResult)
        {
            case ShowResult.Finished:
            {
                openBox1();
                myData.achv_counts[3]++;
                myData.achv_counts[8]++;
                break;
            }
            case ShowResult.Skipped:
                break;
        }
    }
    // 广告错误
    public void OnUnityAdsDidError(string message)
    {
    }
    // 广告开始
    public void OnUnityAdsDidStart(string placementId)
    {
    }
}
