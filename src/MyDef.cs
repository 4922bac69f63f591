/*
 * Holds the game's fixed configuration as one shared instance: item and mechanism enums, per-level
 * stat formulas, upgrade cost sums, star upgrade tables and two embedded JSON tables. The static
 * constructor builds that instance. Its private constructor fills the item-flow and mech-price
 * dictionaries, parses the achievement and item JSON with Unity's JsonUtility, and links each
 * parsed item to the item that follows it. Each getLevelData method builds a fresh record from a
 * level. The factory, spawn and mech records are priced with fixLeiJia, and their matching
 * _payMoney methods add that price up over a run of levels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置基础数据
/// </summary>
public class MyDef
{
    private static readonly MyDef _instance;

    /// <summary>
    /// C# runs all static field initializers, including both JSON strings, before this body, so the
    /// private constructor finds them already set. The body runs once, the first time MyDef is
    /// used.
    /// </summary>
    static MyDef()
    {
        _instance = new MyDef();
    }

    public static MyDef Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// For the Tie, Gui, Tao and Zan members, the tens digit gives the family and the ones digit
    /// the tier. The itemType numbers in itemJson must equal these values, because JsonUtility maps
    /// an enum from its integer.
    /// </summary>
    public enum ItemType
    {
        a1Rock = 0,
        a1Tie1 = 11,
        a1Tie2 = 12,
        a1Tie3 = 13,
        a1Tie4 = 14,
        a1Tie5 = 15,
        a2Gui1 = 21,
        a2Gui2 = 22,
        a2Gui3 = 23,
        a2Gui4 = 24,
        a2Gui5 = 25,
        a3Tao1 = 31,
        a3Tao2 = 32,
        a3Tao3 = 33,
        a3Tao4 = 34,
        a3Tao5 = 35,
        a4Zan1 = 41,
        a4Zan2 = 42,
        a5JinB = 5,
    }

    public enum ItemType2
    {
        a1Rock = 1,
        a1Tie1 = 2,
        a1Tie2 = 3,
        a1Tie3 = 4,
        a1Tie4 = 5,
        a1Tie5 = 6,
    }

    /// <summary>
    /// Maps each tier of the Tie, Gui and Tao families to the next tier. Fifth tiers, a1Rock, the
    /// Zan items and a5JinB have no key. It is filled only in the constructor.
    /// </summary>
    public Dictionary<ItemType, ItemType> flowNext;

    /// <summary>
    /// The constructor gives a price to six of the eight MechType values, m1YaLi through m6SanD.
    /// </summary>
    public Dictionary<MechType, int> mechPriceDict;

    /// <summary>
    /// Lists every MechType in value order, so MechTypeArray[i] equals (MechType)i.
    /// </summary>
    public static MechType[] MechTypeArray = new MechType[] {
        MechType.m1YaLi,MechType.m2DiaS,MechType.m3ChiL,MechType.m4Fire,MechType.m5WeiB,MechType.m6SanD,MechType.m7JiGu,MechType.m8LiuD
    };

    public static int[] box1_probability = new int[]{ 50,40,30,10,5,2};
    public static int[] box2_probability = new int[]{ 50,40,30,20,10,5};
    public static int[] box3_probability = new int[]{ 40,30,30,20,20,10};
    public static int[] box4_probability = new int[]{ 30,30,30,30,20,20,20};
    public static int[] box5_probability = new int[] { 10, 10, 10, 10, 20, 20, 20, 20 };

    public enum MechType
    {
        m1YaLi = 0,
        m2DiaS = 1,
        m3ChiL = 2,
        m4Fire = 3,
        m5WeiB = 4,
        m6SanD = 5,
        m7JiGu = 6,
        m8LiuD = 7,
    }

    /// <summary>
    /// Valued by the ids of the achievement table below.
    /// </summary>
    public enum AchievementType
    {
        EveryDayLogin = 2,
        TotolRiChuLiang = 4,
        PlayTimes = 9,
    }

    public enum PositionType
    {
        p1 = 0,
        p2 = 1,
        p3 = 2,
        p4 = 3,
        p5 = 4,
        p6 = 5,
        p7 = 6,
    }

    /// <summary>
    /// Both arrays have five entries, and at each index the min does not exceed the max; index 2
    /// gives 4 and 10.
    /// </summary>
    public static int[] box_rangeMin = new int[] { 
        1 , 1 , 4 , 8, 15
    };
    public static int[] box_rangeMax = new int[] {
        4 , 6 , 10 , 15, 30
    };

    public class LevelDataFactory
    {
        public int level;
        public int maxLevel;
        public float mulMoneyRate;
        public float atk;
        public float payMoney;
        public string nextNiu;
    }

    /// <summary>
    /// Splits the level into whole blocks of 25 (up25) and the remainder (left25). Level 30 gives
    /// up25 = 1 and left25 = 5.
    /// </summary>
    public LevelDataFactory getLevelDataFactory(int level)
    {
        LevelDataFactory levelData = new LevelDataFactory();
        levelData.level = level;
        levelData.maxLevel = 10000;
        int up25 = level / 25;
        int left25 = level % 25;

        // Equals 2.5 * (2^up25 - 1) plus 0.05 per remaining level. Level 30 gives 2.5 + 0.25 =
        // 2.75, level 50 gives 7.5, and level 0 gives 0.
        levelData.mulMoneyRate = (float)(1.25 * (System.Math.Pow(2, up25 + 1) - 2) + left25 * 0.05);
        // Each finished block of 25 adds a repunit from fx1111, and each remaining level adds
        // 10^up25. Level 30 gives 25*1 + 5*10 = 75, and level 50 gives 25*11 = 275.
        levelData.atk = (float)(25 * fx1111(up25) + left25 * System.Math.Pow(10, up25));
        levelData.payMoney = fixLeiJia(level, 4, 10, 2);
        // Passes the next multiple of 25 strictly above the level, so both 25 and 30 pass 50.
        levelData.nextNiu = MyI18N.Instance.getLang("nextNiu_factory", (up25 + 1) * 25);
        return levelData;
    }

    /// <summary>
    /// Builds the number made of pre ones by shifting one decimal place per pass: fx1111(3) = 111,
    /// and fx1111(0) = 0.
    /// </summary>
    public static int fx1111(int pre)
    {
        int ans = 0;
        for(int i = 0; i< pre; ++i)
        {
            ans = ans * 10 + 1;
        }
        return ans;
    }

    /// <summary>
    /// Adds the per-level factory price for levels level through level+delta-1, the cost of buying
    /// delta levels in one go. Level 0 with delta 2 gives 2 + 12.75 = 14.75, and a delta of zero or
    /// less gives 0.
    /// </summary>
    public float getLevelDataFactory_payMoney(int level , int delta)
    {
        float ans = 0;
        for(int i=0;i<delta;++i)
        {
            ans += fixLeiJia(level + i, 4, 10, 2);
        }
        return ans;
    }

    public class LevelDataSpawn
    {
        public int level;
        public int maxLevel;
        public float spawnSpeed;
        public int spawnMax;
        public float payMoney;
        public string nextNiu;
    }

    /// <summary>
    /// Uses the same arguments as getLevelDataMech, so the sum agrees with its per-level payMoney.
    /// </summary>
    public float getLevelDataMech_payMoney(int level, int delta)
    {
        float ans = 0;
        for (int i = 0; i < delta; ++i)
        {
            ans += fixLeiJia(level + i, 4, 2, 10);
        }
        return ans;
    }

    /// <summary>
    /// Uses the same arguments as getLevelDataSpawn, so the sum agrees with its per-level payMoney.
    /// </summary>
    public float getLevelDataSpawn_payMoney(int level, int delta)
    {
        float ans = 0;
        for (int i = 0; i < delta; ++i)
        {
            ans += fixLeiJia(level + i, 4, 3, 10);
        }
        return ans;
    }

    public LevelDataSpawn getLevelDataSpawn(int level)
    {
        LevelDataSpawn levelData = new LevelDataSpawn();
        levelData.level = level;
        levelData.maxLevel = 10000;
        // Grows linearly with no cap: level 30 gives 3.0. spawnMax gains 5 for each full block of
        // 25, so level 30 gives 25.
        levelData.spawnSpeed = 0.1f * level;
        int up25 = level / 25;
        levelData.spawnMax = up25*5 + 20;
        levelData.payMoney = fixLeiJia(level, 4, 3, 10);
        levelData.nextNiu = MyI18N.Instance.getLang("nextNiu_spawn", (up25 + 1) * 25);
        return levelData;
    }

    public class LevelDataMech
    {
        public int level;
        public int maxLevel;
        public float atk;
        public float spd;
        public float payMoney;
        public string nextNiu;
    }

    public LevelDataMech getLevelDataMech(int level)
    {
        LevelDataMech levelData = new LevelDataMech();
        levelData.level = level;
        levelData.maxLevel = 10000;
        int up25 = level / 25;
        int left25 = level % 25;

        double a0 = 1.3333;
        double ac = 10;
        // Grows by a0 per level and doubles the whole value at each block of 25. Level 0 gives 10,
        // level 24 gives 41.9992, level 25 gives 86.665, and level 30 gives (33.3325 + 10 +
        // 6.6665) * 2 = 99.998.
        levelData.atk = (float)((25 * a0 * (up25) + ac + a0 * left25) * System.Math.Pow(2,up25));
        levelData.spd = (float)(1 + level*0.01);
        levelData.payMoney = fixLeiJia(level, 4, 2, 10);
        levelData.nextNiu = MyI18N.Instance.getLang("nextNiu_mech", (up25 + 1) * 25);

        return levelData;
    }

    public class LevelDataStar
    {
        public int level;
        public int maxLevel;
        /// <summary>
        /// 攻击力倍率
        /// </summary>
        public float powerRate;
        /// <summary>
        /// 花费钻石
        /// </summary>
        public int payDiamond;
        /// <summary>
        /// 升级成功率
        /// </summary>
        public float successRate;
    }
    /// <summary>
    /// Read in parallel with starPowerRates by the same index from getLevelDataStar.
    /// </summary>
    private float[] starSuccessRates = new float[] {
        1.0f,1.0f,0.9f,0.8f,0.75f,0.7f,0.65f,0.6f,0.55f,0.5f
    };
    private float[] starPowerRates = new float[] {
        1,1.01f,1.07f,1.13f,1.15f,1.19f,1.24f,1.31f,1.45f,1.88f
    };

    /// <summary>
    /// Expects a non-negative level. Levels 0 and 1 both read index 0, levels 2 to 9 read index
    /// level-1, and any level above 9 reuses index 8. Level 3 gives a success rate of 0.9 and a
    /// power rate of 1.07. The diamond cost is 50 at every level.
    /// </summary>
    public LevelDataStar getLevelDataStar(int level)
    {
        LevelDataStar levelData = new LevelDataStar();
        levelData.level = level;
        levelData.maxLevel = 10;
        levelData.payDiamond = 50;

        if(level == 0)
        {
            levelData.successRate = starSuccessRates[level];
            levelData.powerRate = starPowerRates[level];
        }

        else if(level > 9)
        {
            levelData.successRate = starSuccessRates[8];
            levelData.powerRate = starPowerRates[8];
        }
        else
        {
            levelData.successRate = starSuccessRates[level-1];
            levelData.powerRate = starPowerRates[level-1];
        }

        return levelData;
    }

    /// <summary>
    /// The first two terms equal the sum over k = 1..level of (k^2 + 5k) / (2z). The linear a0 term
    /// and the base b0 follow. Level 0 returns b0, and fixLeiJia(2, 4, 10, 2) = 0.625 + 1.875 + 20
    /// + 2 = 24.5.
    /// </summary>
    public static float fixLeiJia(int level , double z , double a0 , double b0)
    {
        return (float)((double)level * (level + 1) * (2 * level + 1) / (12.0 * z)
                           + (1 + level) * level * 5 / (4.0 * z)
                           + level * a0
                           + b0);
    }

    /// <summary>
    /// Ten entries with ids 0 to 9. In each entry, maxLevel equals the length of levelData and of
    /// diamond, which pair up by index, e.g. five thresholds and five diamond amounts.
    /// </summary>
    private static string achievementJson = "{\n  \"achievementList\":[\n    {\n      \"id\": 0,\n      \"langId\":\"achv_tapCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [500,2000,5000,10000,50000],\n      \"diamond\": [25,25,50,50,100]\n    },  {\n      \"id\": 1,\n      \"langId\":\"achv_upCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [100,500,1000,2000,5000],\n      \"diamond\": [25,25,50,50,100]\n    },  {\n      \"id\": 2,\n      \"langId\":\"achv_playTimeTotal\",\n      \"maxLevel\": 5,\n      \"levelData\": [4000,20000,50000,200000,1000000],\n      \"diamond\": [25,25,50,100,200]\n    },  {\n      \"id\": 3,\n      \"langId\":\"achv_buyCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [10,20,40,80,200],\n      \"diamond\": [25,25,50,50,100]\n    },  {\n      \"id\": 4,\n      \"langId\":\"achv_getMoney\",\n      \"maxLevel\": 5,\n      \"levelData\": [10000,100000,1000000,10000000,100000000],\n      \"diamond\": [25,25,50,50,100]\n    },  {\n      \"id\": 5,\n      \"langId\":\"achv_strengthCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [5,20,50,100,200],\n      \"diamond\": [20,25,50,50,100]\n    },  {\n      \"id\": 6,\n      \"langId\":\"achv_saleCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [1,5,10,20,50],\n      \"diamond\": [20,25,100,100,150]\n    },  {\n      \"id\": 7,\n      \"langId\":\"achv_rewardCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [10,30,75,125,300],\n      \"diamond\": [25,25,50,50,100]\n    },  {\n      \"id\": 8,\n      \"langId\":\"achv_TVCount\",\n      \"maxLevel\": 5,\n      \"levelData\": [5,15,40,60,100],\n      \"diamond\": [25,50,50,80,100]\n    },  {\n      \"id\": 9,\n      \"langId\":\"achv_rate\",\n      \"maxLevel\": 1,\n      \"levelData\": [1],\n      \"diamond\": [100]\n    }\n]}";

    public List<AchievementBean> achievementList = new List<AchievementBean>();

    /// <summary>
    /// Holds one entry for each of the 19 ItemType values. HP is stored as a string while the other
    /// fields are numbers. Only itemType 41 and 42 have a nonzero diamond and a zero money value.
    /// </summary>
    private static string itemJson = "{\n\"itemList\":[{\n  \"HP\":\"100\",\n  \"itemType\": 0,\n  \"money\": 1,\n  \"diamond\": 0\n},\n  {\"HP\":\"500\", \"itemType\": 11, \"money\": 10, \"diamond\": 0},\n  {\"HP\":\"1500\", \"itemType\": 12, \"money\": 80, \"diamond\": 0},\n  {\"HP\":\"4000\", \"itemType\": 13, \"money\": 400, \"diamond\": 0},\n  {\"HP\":\"10000\", \"itemType\": 14, \"money\": 1000, \"diamond\": 0},\n  {\"HP\":\"500000\", \"itemType\": 15, \"money\": 4000, \"diamond\": 0},\n\n  {\"HP\":\"1000\", \"itemType\": 21, \"money\": 50, \"diamond\": 0},\n  {\"HP\":\"5000\", \"itemType\": 22, \"money\": 400, \"diamond\": 0},\n  {\"HP\":\"10000\", \"itemType\": 23, \"money\": 1000, \"diamond\": 0},\n  {\"HP\":\"50000\", \"itemType\": 24, \"money\": 2000, \"diamond\": 0},\n  {\"HP\":\"500000\", \"itemType\": 25, \"money\": 10000, \"diamond\": 0},\n\n  {\"HP\":\"5000\", \"itemType\": 31, \"money\": 80, \"diamond\": 0},\n  {\"HP\":\"20000\", \"itemType\": 32, \"money\": 800, \"diamond\": 0},\n  {\"HP\":\"80000\", \"itemType\": 33, \"money\": 20000, \"diamond\": 0},\n  {\"HP\":\"800000\", \"itemType\": 34, \"money\": 80000, \"diamond\": 0},\n  {\"HP\":\"1000000\", \"itemType\": 35, \"money\": 200000, \"diamond\": 0},\n\n  {\"HP\":\"10000\", \"itemType\": 41, \"money\": 0, \"diamond\": 5},\n  {\"HP\":\"10000000\", \"itemType\": 42, \"money\": 0, \"diamond\": 50},\n  {\"HP\":\"100000\", \"itemType\": 5, \"money\": 1000, \"diamond\": 0}\n]}";

    public Dictionary<ItemType, ItemBean> ItemBeanDict = new Dictionary<ItemType, ItemBean>();


    private MyDef()
    {
        // Builds the chains tier 1 → 2 → 3 → 4 → 5 for each of the three families. Dictionary.Add
        // throws on a repeated key, so each source type may appear once.
        Dictionary<ItemType, ItemType> flowNext = new Dictionary<ItemType, ItemType>();
        flowNext.Add(ItemType.a1Tie1, ItemType.a1Tie2);
        flowNext.Add(ItemType.a1Tie2, ItemType.a1Tie3);
        flowNext.Add(ItemType.a1Tie3, ItemType.a1Tie4);
        flowNext.Add(ItemType.a1Tie4, ItemType.a1Tie5);
        flowNext.Add(ItemType.a2Gui1, ItemType.a2Gui2);
        flowNext.Add(ItemType.a2Gui2, ItemType.a2Gui3);
        flowNext.Add(ItemType.a2Gui3, ItemType.a2Gui4);
        flowNext.Add(ItemType.a2Gui4, ItemType.a2Gui5);
        flowNext.Add(ItemType.a3Tao1, ItemType.a3Tao2);
        flowNext.Add(ItemType.a3Tao2, ItemType.a3Tao3);
        flowNext.Add(ItemType.a3Tao3, ItemType.a3Tao4);
        flowNext.Add(ItemType.a3Tao4, ItemType.a3Tao5);
        this.flowNext = flowNext;

        Dictionary<MechType, int> mechPriceDict = new Dictionary<MechType, int>();
        mechPriceDict.Add(MechType.m1YaLi, 1);
        mechPriceDict.Add(MechType.m2DiaS, 5);
        mechPriceDict.Add(MechType.m3ChiL, 12);
        mechPriceDict.Add(MechType.m4Fire, 20);
        mechPriceDict.Add(MechType.m5WeiB, 30);
        mechPriceDict.Add(MechType.m6SanD, 40);
        this.mechPriceDict = mechPriceDict;

        // Replaces the empty list from the field initializer with the parsed achievements.
        AchievementData achievementData = JsonUtility.FromJson<AchievementData>(achievementJson);
        this.achievementList = achievementData.achievementList;

        ItemData data = JsonUtility.FromJson<ItemData>(itemJson);
        List<ItemBean> itemList = data.itemList;
        // Every item must be in the dictionary before any linking, so that the next pass can find
        // a successor that appears later in the list. The indexer lets a repeated itemType
        // overwrite silently, and the last entry wins.
        foreach (var bean in itemList)
        {
            ItemBeanDict[bean.itemType] = bean;
        }
        // Gives each item with a flowNext successor that is present in the dictionary a hasNext
        // flag and a reference to that stored object. ItemBean is a reference type, since a
        // foreach variable is modified here, so the items form linked chains such as a1Tie1 →
        // a1Tie5.
        foreach (var bean in itemList)
        {
            if (this.flowNext.ContainsKey(bean.itemType))
            {
                ItemType nextType = this.flowNext[bean.itemType];
                if (ItemBeanDict.ContainsKey(nextType))
                {
                    bean.hasNext = true;
                    bean.next = ItemBeanDict[nextType];
                }
            }
        }

    }
}
