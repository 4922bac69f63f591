/*
 * Process-wide game state created once on first access. Its constructor counts app launches and
 * reads every persisted value from PlayerPrefs. In a fixed order it then derives time away,
 * whether today is a new login day, offline earnings and cached level-table rows. Save writes the
 * same keys back. Callers also use it for the money, diamond and DPS formulas and for a full mech
 * reset.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class MyData
{
    /// <summary>
    /// The static readonly initializer builds the single instance when the type is first used, so
    /// the whole load sequence in the constructor runs at that moment.
    /// </summary>
    private static readonly MyData _instance = new MyData();
    public static MyData Instance { get { return _instance; } }

    /// <summary>
    /// Field initializers run before the constructor body, so myDef is ready for the table lookups
    /// the constructor makes.
    /// </summary>
    private MyDef myDef = MyDef.Instance;

    //*************save**start//*************
    //主界面
    public Camera mainCamera;
    /// <summary>
    /// Only some fields in this block reach PlayerPrefs through Save: money, diamond, the levels,
    /// the mech dictionaries, positions, bank values, setting_hp and shop_btn2_times. openTimes is
    /// written in the constructor instead.
    /// </summary>
    public float money;
    public int diamond;
    public int factoryLevel;
    public int spawnLevel;

    public string lastSaveDate;
    /// <summary>
    /// Seconds between the stored save stamp and now, set by calaLxSecond; lxMoney is the payout
    /// derived from it.
    /// </summary>
    public double lxSeconds;
    public float lxMoney;

    public float shop_btn1_leftTime;

    public int shop_btn2_times;
    public float shop_btn1_targetTime = 36000;
    public int shop_btn2_price = 1;
    public int shop_btn3_price = 100;
    public int shop_btn4_price = 200;
    public int shop_btn5_price = 500;

    public MainUI mainUI;
    public MyDef.LevelDataFactory levelDataFactory;
    public MyDef.LevelDataSpawn LevelDataSpawn;

    /// <summary>
    /// After LoadSave each per-mech dictionary holds all eight mech types. Save and refreshDPS
    /// index them directly, so a missing key would throw.
    /// </summary>
    public Dictionary<MyDef.MechType, int> mechLevelDict = new Dictionary<MyDef.MechType, int>();
    public Dictionary<MyDef.MechType, int> mechCount = new Dictionary<MyDef.MechType, int>();
    public Dictionary<MyDef.MechType, int> mechLevelStar = new Dictionary<MyDef.MechType, int>();
    /// <summary>
    /// Cached table rows derived from level and star counts, rebuilt in the constructor and in
    /// clearMechData.
    /// </summary>
    public Dictionary<MyDef.MechType, MyDef.LevelDataMech> levelDataMechDict = new Dictionary<MyDef.MechType, MyDef.LevelDataMech>();
    public Dictionary<MyDef.MechType, MyDef.LevelDataStar> levelDataStarDict = new Dictionary<MyDef.MechType, MyDef.LevelDataStar>();
    /// <summary>
    /// Holds only occupied positions: an absent key means an empty slot, and Save deletes that
    /// slot's stored key.
    /// </summary>
    public Dictionary<MyDef.PositionType, MyDef.MechType> PositionMechDict = new Dictionary<MyDef.PositionType, MyDef.MechType>();

    /// <summary>
    /// Recomputed by refreshDPS from the levels and never saved.
    /// </summary>
    public float dps;

    //转生
    public float bankMoneyBones;
    public int bankLuck;

    //setting
    public int setting_hp;

    //open
    public int openTimes;
    //*************save**end//*************

    //*************instance**start//*************
    public Dictionary<MyDef.MechType, GameObject[]> mechPrefabAll = new Dictionary<MyDef.MechType, GameObject[]>();
    /// <summary>
    /// Filled by MyController.Awake from Resources; none of these instance tables are saved.
    /// </summary>
    public Dictionary<MyDef.ItemType, GameObject> itemPrefabAll = new Dictionary<MyDef.ItemType, GameObject>();
    public Dictionary<MyDef.MechType, Sprite> mechSpriteAll = new Dictionary<MyDef.MechType, Sprite>();
    public Dictionary<MyDef.MechType, GameObject> mechInstanceDict = new Dictionary<MyDef.MechType, GameObject>();
    public Dictionary<MyDef.PositionType, AddButton> addButtonInstanceDict = new Dictionary<MyDef.PositionType, AddButton>();
    public List<Item> itemInstanceList = new List<Item>();
    /// <summary>
    /// Gates the once-a-second Save and refreshDPS call in MyController.Update.
    /// </summary>
    public bool isAutoSave = true;//执行基本上每秒保存一次
    //*************instance**end//*************

    //*************achievement**start//*************
    public int[] achv_counts = new int[10];
    /// <summary>
    /// Both arrays are indexed by casting an AchievementType to int. Their shared length of 10
    /// fixes the keys achv_counts0..9 and achv_levels0..9 used by LoadSave and Save.
    /// </summary>
    public int[] achv_levels = new int[10];
    //*************achievement**end//*************

    //*************dayLoad**start//*************
    public bool testMode;
    /// <summary>
    /// Null until a login has been stored; calaIsNewDay treats null as a new day.
    /// </summary>
    public string lastDayLoginTime;
    public int loginTimes;

    public bool isNewDay;
    //*************dayLoad**end//*************

    //*************adv**start//*************
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// The game id and testMode are read by MyController.Awake for Advertisement.Initialize.
    /// </summary>
    public string placement_shop = "video";
    public string placement_give = "rewardedVideo";
    public string placement_achi = "achVideo";
    //*************adv**end//*************

    private MyData()
    {
        // The launch counter is read, bumped and stored before anything else, so the first launch
        // stores 1 and the third stores 3.
        this.openTimes = MyLoadSafe("openTimes", 0);
        this.openTimes += 1;
        PlayerPrefs.SetInt("openTimes", this.openTimes);

        //save
        LoadSave();
        //DayLoad
        LoadDayLogin();

        // calaLxSecond needs lastSaveDate from LoadSave, and calaIsNewDay needs lastDayLoginTime
        // from LoadDayLogin. calaLxMoney needs lxSeconds plus the levels that feed refreshDPS.
        calaLxSecond();
        calaIsNewDay();
        calaLxMoney();

        // From the third launch on, the PlayTimes counter is set to 1 rather than incremented, so
        // repeated launches keep it at 1 here.
        if (this.openTimes >= 3)
        {
            this.achv_counts[(int)MyDef.AchievementType.PlayTimes] = 1;
        }

        // Rebuilds the cached rows for every mech type. mechLevelStar is indexed directly, which
        // works because LoadSave fills all eight types.
        foreach (var keypair in this.mechLevelDict)
        {
            var mechType = keypair.Key;
            var mechLevel = keypair.Value;
            var mechSelect = myDef.getLevelDataMech(mechLevel);
            this.levelDataMechDict[mechType] = mechSelect;

            // The star table is looked up by the stored star count, as StrengthenPanel stores it.
            var mechStar = myDef.getLevelDataStar(this.mechLevelStar[mechType]);
            this.levelDataStarDict[mechType] = mechStar;
        }
        this.levelDataFactory = myDef.getLevelDataFactory(this.factoryLevel);
        this.LevelDataSpawn = myDef.getLevelDataSpawn(this.spawnLevel);
    }
    public void LoadSave()
    {
        // First-run defaults: 100 money, factory and spawn level 1, every mech level and count 0,
        // every star 1, no positions.
        this.money = MyLoadSafe("money", 100f);
        this.diamond = MyLoadSafe("diamond", 0);
        this.factoryLevel = MyLoadSafe("factoryLevel", 1);
        this.spawnLevel = MyLoadSafe("spawnLevel", 1);

        this.mechLevelDict[MyDef.MechType.m1YaLi] = MyLoadSafe("mech_m1", 0);
        this.mechLevelDict[MyDef.MechType.m2DiaS] = MyLoadSafe("mech_m2", 0);
        this.mechLevelDict[MyDef.MechType.m3ChiL] = MyLoadSafe("mech_m3", 0);
        this.mechLevelDict[MyDef.MechType.m4Fire] = MyLoadSafe("mech_m4", 0);
        this.mechLevelDict[MyDef.MechType.m5WeiB] = MyLoadSafe("mech_m5", 0);
        this.mechLevelDict[MyDef.MechType.m6SanD] = MyLoadSafe("mech_m6", 0);
        this.mechLevelDict[MyDef.MechType.m7JiGu] = MyLoadSafe("mech_m7", 0);
        this.mechLevelDict[MyDef.MechType.m8LiuD] = MyLoadSafe("mech_m8", 0);

        this.mechLevelStar[MyDef.MechType.m1YaLi] = MyLoadSafe("mech_s1", 1);
        this.mechLevelStar[MyDef.MechType.m2DiaS] = MyLoadSafe("mech_s2", 1);
        this.mechLevelStar[MyDef.MechType.m3ChiL] = MyLoadSafe("mech_s3", 1);
        this.mechLevelStar[MyDef.MechType.m4Fire] = MyLoadSafe("mech_s4", 1);
        this.mechLevelStar[MyDef.MechType.m5WeiB] = MyLoadSafe("mech_s5", 1);
        this.mechLevelStar[MyDef.MechType.m6SanD] = MyLoadSafe("mech_s6", 1);
        this.mechLevelStar[MyDef.MechType.m7JiGu] = MyLoadSafe("mech_s7", 1);
        this.mechLevelStar[MyDef.MechType.m8LiuD] = MyLoadSafe("mech_s8", 1);
        // Stars above 10 are logged and reset to 1. Values of 10 or less, including the 0 written
        // by clearMechData, are kept as loaded.
        foreach (var keypair in this.mechLevelDict)
        {
            var mechType = keypair.Key;
            if (mechLevelStar[mechType] > 10)
            {
                Debug.LogError("mechLevelStar[" + mechType + "]=" + mechLevelStar[mechType]);
                mechLevelStar[mechType] = 1;
            }
        }

        this.mechCount[MyDef.MechType.m1YaLi] = MyLoadSafe("mech_c1", 0);
        this.mechCount[MyDef.MechType.m2DiaS] = MyLoadSafe("mech_c2", 0);
        this.mechCount[MyDef.MechType.m3ChiL] = MyLoadSafe("mech_c3", 0);
        this.mechCount[MyDef.MechType.m4Fire] = MyLoadSafe("mech_c4", 0);
        this.mechCount[MyDef.MechType.m5WeiB] = MyLoadSafe("mech_c5", 0);
        this.mechCount[MyDef.MechType.m6SanD] = MyLoadSafe("mech_c6", 0);
        this.mechCount[MyDef.MechType.m7JiGu] = MyLoadSafe("mech_c7", 0);
        this.mechCount[MyDef.MechType.m8LiuD] = MyLoadSafe("mech_c8", 0);

        // A position is filled only when its key exists, so the slot layout survives a restart.
        // The stored int is cast straight back to MechType.
        if (PlayerPrefs.HasKey("p1"))
        {
            this.PositionMechDict[MyDef.PositionType.p1] = (MyDef.MechType)PlayerPrefs.GetInt("p1");
        }
        if (PlayerPrefs.HasKey("p2"))
        {
            this.PositionMechDict[MyDef.PositionType.p2] = (MyDef.MechType)PlayerPrefs.GetInt("p2");
        }
        if (PlayerPrefs.HasKey("p3"))
        {
            this.PositionMechDict[MyDef.PositionType.p3] = (MyDef.MechType)PlayerPrefs.GetInt("p3");
        }
        if (PlayerPrefs.HasKey("p4"))
        {
            this.PositionMechDict[MyDef.PositionType.p4] = (MyDef.MechType)PlayerPrefs.GetInt("p4");
        }
        if (PlayerPrefs.HasKey("p5"))
        {
            this.PositionMechDict[MyDef.PositionType.p5] = (MyDef.MechType)PlayerPrefs.GetInt("p5");
        }
        if (PlayerPrefs.HasKey("p6"))
        {
            this.PositionMechDict[MyDef.PositionType.p6] = (MyDef.MechType)PlayerPrefs.GetInt("p6");
        }
        if (PlayerPrefs.HasKey("p7"))
        {
            this.PositionMechDict[MyDef.PositionType.p7] = (MyDef.MechType)PlayerPrefs.GetInt("p7");
        }


        // The loop is bounded by achv_counts.Length, so achv_levels must be at least as long.
        for (int t = 0; t < this.achv_counts.Length; t++)
        {
            this.achv_counts[t] = MyLoadSafe("achv_counts" + t, 0);
            this.achv_levels[t] = MyLoadSafe("achv_levels" + t, 0);
        }

        this.bankMoneyBones = MyLoadSafe("bankMoneyBones", 0f);
        this.bankLuck = MyLoadSafe("bankLuck", 0);

        this.setting_hp = MyLoadSafe("setting_hp", 1);
        this.shop_btn2_times = MyLoadSafe("shop_btn2_times", 0);

        // A null stamp means no save was ever written; calaLxSecond then reports zero seconds
        // away.
        if (PlayerPrefs.HasKey("lastSaveDate"))
        {
            this.lastSaveDate = PlayerPrefs.GetString("lastSaveDate");
        }
        else
        {
            this.lastSaveDate = null;
        }
    }
    public void Save()
    {
        // Writes the keys LoadSave reads. A key renamed only here would make that value fall back
        // to its default on the next launch.
        PlayerPrefs.SetFloat("money", this.money);
        PlayerPrefs.SetInt("diamond", this.diamond);
        PlayerPrefs.SetInt("factoryLevel", this.factoryLevel);
        PlayerPrefs.SetInt("spawnLevel", this.spawnLevel);

        PlayerPrefs.SetInt("mech_m1", this.mechLevelDict[MyDef.MechType.m1YaLi]);
        PlayerPrefs.SetInt("mech_m2", this.mechLevelDict[MyDef.MechType.m2DiaS]);
        PlayerPrefs.SetInt("mech_m3", this.mechLevelDict[MyDef.MechType.m3ChiL]);
        PlayerPrefs.SetInt("mech_m4", this.mechLevelDict[MyDef.MechType.m4Fire]);
        PlayerPrefs.SetInt("mech_m5", this.mechLevelDict[MyDef.MechType.m5WeiB]);
        PlayerPrefs.SetInt("mech_m6", this.mechLevelDict[MyDef.MechType.m6SanD]);
        PlayerPrefs.SetInt("mech_m7", this.mechLevelDict[MyDef.MechType.m7JiGu]);
        PlayerPrefs.SetInt("mech_m8", this.mechLevelDict[MyDef.MechType.m8LiuD]);

        PlayerPrefs.SetInt("mech_s1", this.mechLevelStar[MyDef.MechType.m1YaLi]);
        PlayerPrefs.SetInt("mech_s2", this.mechLevelStar[MyDef.MechType.m2DiaS]);
        PlayerPrefs.SetInt("mech_s3", this.mechLevelStar[MyDef.MechType.m3ChiL]);
        PlayerPrefs.SetInt("mech_s4", this.mechLevelStar[MyDef.MechType.m4Fire]);
        PlayerPrefs.SetInt("mech_s5", this.mechLevelStar[MyDef.MechType.m5WeiB]);
        PlayerPrefs.SetInt("mech_s6", this.mechLevelStar[MyDef.MechType.m6SanD]);
        PlayerPrefs.SetInt("mech_s7", this.mechLevelStar[MyDef.MechType.m7JiGu]);
        PlayerPrefs.SetInt("mech_s8", this.mechLevelStar[MyDef.MechType.m8LiuD]);

        PlayerPrefs.SetInt("mech_c1", this.mechCount[MyDef.MechType.m1YaLi]);
        PlayerPrefs.SetInt("mech_c2", this.mechCount[MyDef.MechType.m2DiaS]);
        PlayerPrefs.SetInt("mech_c3", this.mechCount[MyDef.MechType.m3ChiL]);
        PlayerPrefs.SetInt("mech_c4", this.mechCount[MyDef.MechType.m4Fire]);
        PlayerPrefs.SetInt("mech_c5", this.mechCount[MyDef.MechType.m5WeiB]);
        PlayerPrefs.SetInt("mech_c6", this.mechCount[MyDef.MechType.m6SanD]);
        PlayerPrefs.SetInt("mech_c7", this.mechCount[MyDef.MechType.m7JiGu]);
        PlayerPrefs.SetInt("mech_c8", this.mechCount[MyDef.MechType.m8LiuD]);

        // An empty position deletes its key, so the next LoadSave leaves that slot out of
        // PositionMechDict rather than restoring an old mech.
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p1))
        {
            PlayerPrefs.SetInt("p1", (int)this.PositionMechDict[MyDef.PositionType.p1]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p1");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p2))
        {
            PlayerPrefs.SetInt("p2", (int)this.PositionMechDict[MyDef.PositionType.p2]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p2");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p3))
        {
            PlayerPrefs.SetInt("p3", (int)this.PositionMechDict[MyDef.PositionType.p3]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p3");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p4))
        {
            PlayerPrefs.SetInt("p4", (int)this.PositionMechDict[MyDef.PositionType.p4]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p4");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p5))
        {
            PlayerPrefs.SetInt("p5", (int)this.PositionMechDict[MyDef.PositionType.p5]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p5");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p6))
        {
            PlayerPrefs.SetInt("p6", (int)this.PositionMechDict[MyDef.PositionType.p6]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p6");
        }
        if (this.PositionMechDict.ContainsKey(MyDef.PositionType.p7))
        {
            PlayerPrefs.SetInt("p7", (int)this.PositionMechDict[MyDef.PositionType.p7]);
        }
        else
        {
            PlayerPrefs.DeleteKey("p7");
        }

        for (int t = 0; t < this.achv_counts.Length; t++)
        {
            PlayerPrefs.SetInt("achv_counts" + t, this.achv_counts[t]);
            PlayerPrefs.SetInt("achv_levels" + t, this.achv_levels[t]);
        }
        PlayerPrefs.SetFloat("bankMoneyBones", this.bankMoneyBones);
        PlayerPrefs.SetInt("bankLuck", this.bankLuck);

        PlayerPrefs.SetInt("setting_hp", this.setting_hp);
        PlayerPrefs.SetInt("shop_btn2_times", this.shop_btn2_times);
        // The stamp is the current time, not the lastSaveDate field, which keeps the value read at
        // launch. The next launch measures time away from this stamp.
        PlayerPrefs.SetString("lastSaveDate", getNowDateStr());
        // Flushes all pending PlayerPrefs writes, including the openTimes value set in the
        // constructor and any SaveDayLogin values.
        PlayerPrefs.Save();
    }
    //***************day login**start***************
    public void SaveDayLogin()
    {
        // Bumps the login count and stamps now, without calling PlayerPrefs.Save and without
        // updating lastDayLoginTime or isNewDay in memory.
        this.loginTimes += 1;

        var tmpLastStr = getNowDateStr();
        PlayerPrefs.SetString("lastDayLoginTime", tmpLastStr);
        PlayerPrefs.SetInt("loginTimes", this.loginTimes);
    }
    public void LoadDayLogin()
    {
        // The cast to string selects the string overload of MyLoadSafe for a null default.
        this.lastDayLoginTime = MyLoadSafe("lastDayLoginTime", (string)null);
        this.loginTimes = MyLoadSafe("loginTimes", 0);
    }
    //***************day login**end***************

    //***************lx**start***************
    public void calaLxSecond()
    {
        // For example, a stamp 90 minutes old gives 5400 seconds. A stored time later than the
        // device clock gives a negative value.
        if (this.lastSaveDate != null)
        {
            var lastSaveDate = parseDate(this.lastSaveDate);
            this.lxSeconds = (DateTime.Now - lastSaveDate).TotalSeconds;
        }
        else
        {
            this.lxSeconds = 0;
        }
    }
    public void calaIsNewDay()
    {
        // Only calendar dates count, compared as yyyyMMdd integers, so 23:59 then 00:01 is a new
        // day while two times on one date are not. The difference is not a day count: month end to
        // the first of the next month gives 70, which still passes the test.
        if (this.lastDayLoginTime != null)
        {
            var lastDayLoginTime = parseDate(this.lastDayLoginTime);
            var lastDayLoginTimeStr = lastDayLoginTime.ToString("yyyyMMdd");
            var todayTimeStr = DateTime.Now.ToString("yyyyMMdd");
            var lastDayLoginTimeInt = int.Parse(lastDayLoginTimeStr);
            var todayTimeInt = int.Parse(todayTimeStr);
            if (todayTimeInt - lastDayLoginTimeInt >= 1)
            {
                this.isNewDay = true;
            }
            else
            {
                this.isNewDay = false;
            }
        }
        else
        {
            //第一次
            this.isNewDay = true;
        }
    }
    public void calaLxMoney()
    {
        // Same rule as LoginPanel.refreshLx: dps x seconds away / 1000, capped at 24 hours.
        refreshDPS();
        // For example, dps 50 after 7200 seconds away gives 50 × 7200 / 1000 = 360, and after
        // three days the 86400-second cap gives 4320. dps is refreshed first because the
        // constructor has not computed it yet.
        this.lxMoney = (float)(this.dps * Math.Min(this.lxSeconds, 60 * 60 * 24) / 1000);
    }
    //***************lx**end***************   
    //***************安全读取**start***************  
    private static int MyLoadSafe(string key, int def)
    {
        // Returns the stored value when the key exists and the given default otherwise; the float
        // and string overloads follow the same rule.
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return def;
    }
    private static float MyLoadSafe(string key, float def)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key);
        }
        return def;
    }
    private static string MyLoadSafe(string key, string def)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        return def;
    }
    //***************安全读取**end***************  
    //***************时间处理**start***************
    public static string getNowDateStr()
    {
        return formatDateStr(DateTime.Now);
    }
    public static string formatDateStr(DateTime dt)
    {
        // Local time in 24-hour form; parseDate reads it back at the next launch.
        return dt.ToString("yyyy-MM-dd HH:mm:ss");
    }
    public static DateTime parseDate(string dateStr)
    {
        // Parsing follows the current culture, and a string it cannot read throws FormatException,
        // which would surface from the constructor.
        return Convert.ToDateTime(dateStr);
    }
    //***************时间处理**end***************
    //***************具体行为**start***************
    public float targetMoney(Item item)
    {
        // Base ore money × (1 + factory money rate) × (1 + bank bonus). For example, a rate of 0.5
        // and a bonus of 0.2 turn 10 into 10 × 1.5 × 1.2 = 18. An item type missing from
        // ItemBeanDict throws KeyNotFoundException.
        var itembean = this.myDef.ItemBeanDict[item.itemType];
        return itembean.money * (this.levelDataFactory.mulMoneyRate + 1f) * (this.bankMoneyBones + 1f);
    }
    public void addMoney(float m)
    {
        this.money += m;
        // The achievement counter adds the amount truncated to int, so 2.9 adds 2 and a negative
        // amount lowers it.
        this.achv_counts[(int)MyDef.AchievementType.TotolRiChuLiang] += (int)m;
    }
    public int targetDiamond(Item item)
    {
        var itembean = this.myDef.ItemBeanDict[item.itemType];
        // Diamonds are the flat table value, with no factory or bank multiplier.
        return itembean.diamond;
    }
    public void refreshDPS()
    {
        // For each mech, adds its level plus star × 13 below six stars or star × 17 from six up,
        // then factory level × 3 and the spawn level. First-run defaults give 8 × 13 + 3 + 1 =
        // 108. One mech at level 4 and star 6 contributes 4 + 102 = 106.
        var tmp = 0;
        foreach (var keypair in this.mechLevelDict)
        {
            var mechType = keypair.Key;
            int level1 = this.mechLevelStar[mechType];
            int level = keypair.Value;

            tmp += level;
            if (level1 < 6)
            {
                tmp += level1 * 13;
            }
            else
            {
                tmp += level1 * 17;
            }
        }
        tmp += this.factoryLevel * 3;
        tmp += this.spawnLevel;
        this.dps = tmp;
    }
    public void clearMechData()
    {
        // Zeroes level, star and count for every mech type and empties every add button, then sets
        // factory and spawn to 1 and money to 0. Diamond, bank values and achievements are left as
        // they are, and nothing is saved here.
        foreach (var mtype in MyDef.MechTypeArray)
        {
            this.mechLevelDict[mtype] = 0;
            this.mechLevelStar[mtype] = 0;
            this.mechCount[mtype] = 0;
        }
        foreach (var itemkeypair in this.addButtonInstanceDict)
        {
            var addButton = itemkeypair.Value;
            addButton.removeMech();
        }

        this.factoryLevel = 1;
        this.spawnLevel = 1;
        this.money = 0;
        foreach (var mechDictkeypair in this.mechLevelDict)
        {
            var mechType = mechDictkeypair.Key;
            int mechLevel = mechDictkeypair.Value;
            // Star rows are looked up with mechLevel, which is 0 here like the reset star count,
            // so both tables get their row for 0.
            var levelDataMech = myDef.getLevelDataMech(mechLevel);
            this.levelDataMechDict[mechType] = levelDataMech;

            var levelDataStar = myDef.getLevelDataStar(mechLevel);
            this.levelDataStarDict[mechType] = levelDataStar;
        }
        this.levelDataFactory = myDef.getLevelDataFactory(this.factoryLevel);
        this.LevelDataSpawn = myDef.getLevelDataSpawn(this.spawnLevel);
    }
    //***************具体行为**end***************
}
