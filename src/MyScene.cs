/*
 * Builds the whole game world in one call to Load: prefabs first, registered with Resources under
 * the paths the scripts load them by, then the camera, the UI canvas and the world objects.
 * Prefabs are taken out of the scene, so scripts on them get no Awake until a copy is
 * instantiated. Objects whose scripts need fields set are built inactive, filled in, then
 * activated, which sends Awake down their hierarchy with those fields already in place. The camera
 * comes first, so MyController's Awake runs before any UI or world script's.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: builds what the game's scene held, each object's fields set before its Awake and the
/// camera with MyController first, and the prefabs that the scripts load by path. Ores from Spawn
/// ride the belt along y 1 through the mech of every slot and into the Target.
/// </summary>
public class MyScene
{
    /// <summary>
    /// Indexed by a MechType's numeric value: the type numbered 0 gets Mech1 and the type numbered
    /// 7 gets Mech8.
    /// </summary>
    private static Type[] mechScripts = new Type[] {
        typeof(Mech1), typeof(Mech2), typeof(Mech3), typeof(Mech4), typeof(Mech5), typeof(Mech6), typeof(Mech7), typeof(Mech8)
    };

    public static void Load()
    {
        //prefab
        foreach (MyDef.ItemType value in Enum.GetValues(typeof(MyDef.ItemType)))
        {
            // Resources.Add names the object after the part past the last slash, so each ore
            // prefab takes the name of its ItemType.
            var ore = Prefab("Ore/" + value);
            ore.tag = "Item";
            ore.AddComponent<Item>().itemType = value;
            ore.AddComponent<Collider>();
            ore.AddComponent<Rigidbody>();
            ore.AddComponent<MeshRenderer>();
        }
        // Each mech type gets five level prefabs, e.g. the path "Mech/m3ChiL2" for level 2, and
        // one sprite per type, which is registered after its levels.
        foreach (MyDef.MechType value in MyDef.MechTypeArray)
        {
            for (int i = 1; i <= 5; i++)
            {
                var mech = Prefab("Mech/" + value + i);
                mech.AddComponent(mechScripts[(int)value]);
                var range = mech.AddComponent<Collider>();
                range.isTrigger = true;
                // Mech6 and Mech8 reach the ores around them.
                if (value == MyDef.MechType.m6SanD || value == MyDef.MechType.m8LiuD)
                {
                    range.size = new Vector3(3, 3, 2);
                }
                if (value == MyDef.MechType.m3ChiL)
                {
                    for (int side = 0; side < 2; side++)
                    {
                        // Mech3 prefabs get two child rollers, co1 at local x -0.6 and co2 at 0.6;
                        // because they are children, they are copied with every instantiated
                        // Mech3.
                        var roller = Child(mech, "co" + (side + 1));
                        roller.transform.localPosition = new Vector3(side == 0 ? -0.6f : 0.6f, 0, 0);
                        roller.AddComponent<Mech31>();
                        roller.AddComponent<Collider>().isTrigger = true;
                    }
                }
            }
            Resources.Add("Png/" + value, new Sprite());
        }

        //camera
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 3, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<MyController>();

        //ui
        var canvas = new GameObject("Canvas");
        // The canvas stays inactive while the UI is built, so no UI script's Awake runs before
        // MainUI's fields and DebugerView's text are set.
        canvas.SetActive(false);
        Child(canvas, "TagPanel");
        var mainUI = canvas.AddComponent<MainUI>();
        mainUI.FactoryButton = Child(canvas, "FactoryButton").AddComponent<Button>();
        mainUI.shopButton = Child(canvas, "ShopButton").AddComponent<Button>();
        mainUI.AchievementButton = Child(canvas, "AchievementButton").AddComponent<Button>();
        mainUI.RefitButton = Child(canvas, "RefitButton").AddComponent<Button>();
        mainUI.BankButton = Child(canvas, "BankButton").AddComponent<Button>();
        mainUI.ChallengeButton = Child(canvas, "ChallengeButton").AddComponent<Button>();
        mainUI.SettingButton = Child(canvas, "SettingButton").AddComponent<Button>();
        mainUI.FactoryPanel = Panel<FactoryPanel>(canvas, "FactoryPanel");
        mainUI.shopPanel = Panel<ShopPanel>(canvas, "ShopPanel");
        mainUI.AchievementPanel = Panel<AchievementPanel>(canvas, "AchievementPanel");
        mainUI.RefitPanel = Panel<StrengthenPanel>(canvas, "RefitPanel");
        mainUI.BankPanel = Panel<BankPanel>(canvas, "BankPanel");
        mainUI.ChallengePanel = Child(canvas, "ChallengePanel");
        mainUI.AddPanel = Panel<AddPanel>(canvas, "AddPanel");
        mainUI.UpMechPanel = Panel<UpMechPanel>(canvas, "UpMechPanel");
        mainUI.UpSpawnPanel = Panel<UpSpawnPanel>(canvas, "UpSpawnPanel");
        mainUI.SettingPanel = Panel<SettingPanel>(canvas, "SettingPanel");
        mainUI.InfoPanel = Child(canvas, "InfoPanel");
        mainUI.MoneyText = Child(canvas, "MoneyText").AddComponent<TextMeshProUGUI>();
        mainUI.DiamondText = Child(canvas, "DiamondText").AddComponent<TextMeshProUGUI>();
        // LoginPanel waits out of sight until it shows a reward.
        Panel<LoginPanel>(canvas, "LoginPanel").GetComponent<CanvasGroup>().alpha = 0;
        Panel<GivePanel>(canvas, "GivePanel");
        var debugerView = Panel<DebugerView>(canvas, "DebugerView").GetComponent<DebugerView>();
        debugerView.text = Child(debugerView.gameObject, "Text").AddComponent<Text>();
        // Each call makes a new child Button whose onClick is bound to this DebugerView instance's
        // own method, so clicking AddMoney calls addMoney on it.
        Wire(debugerView.gameObject, "AddMoney", debugerView.addMoney);
        Wire(debugerView.gameObject, "AddDiamond", debugerView.addDiamond);
        Wire(debugerView.gameObject, "ClearData", debugerView.clearData);
        Wire(debugerView.gameObject, "DeletePrefs", debugerView.deletePlayerPrefs);
        Wire(debugerView.gameObject, "EditorTest", debugerView.EditorTest);
        // Activation first wakes MainUI on the canvas, then the children in the order they were
        // made above, from TagPanel to DebugerView and its buttons.
        canvas.SetActive(true);

        //world
        var spawnButton = new GameObject("SpawnButton");
        // The button is kept inactive until textMeshPro is set, so SpawnButton's Awake already has
        // its label.
        spawnButton.SetActive(false);
        spawnButton.transform.position = new Vector3(-10, 2.5f, 0);
        spawnButton.AddComponent<SpawnButton>().textMeshPro = Child(spawnButton, "Text").AddComponent<TextMeshPro>();
        spawnButton.SetActive(true);
        // Slots 0 to 6 sit 2.5 apart, from x -8 to x 7; slot 3, for example, is at (-0.5, 1.45,
        // -0.4), which puts its mech at (-0.5, 1, 0).
        for (int i = 0; i < 7; i++)
        {
            // A mech sits at its slot plus (0, -0.45, 0.4), on the belt.
            var slot = new GameObject(((MyDef.PositionType)i).ToString());
            slot.SetActive(false);
            slot.transform.position = new Vector3(-8 + 2.5f * i, 1.45f, -0.4f);
            slot.AddComponent<AddButton>().positionType = (MyDef.PositionType)i;
            // The slot has no child yet, so GetChild makes one; the "+" text is set while the slot
            // is still inactive, before AddButton's Awake runs.
            slot.transform.GetChild(0).GetComponent<TextMeshPro>().text = "+";
            slot.SetActive(true);
        }
        var spawn = new GameObject("Spawn");
        // Spawn is active, so its script's Awake runs as soon as the script is added; the position
        // is therefore set first.
        spawn.transform.position = new Vector3(-10, 1, 0);
        spawn.AddComponent<Spawn>();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(9, 1, 0);
        // The trigger is added before Target, so Target's Awake can already find it.
        target.AddComponent<Collider>().isTrigger = true;
        target.AddComponent<Target>();
        var belt = new GameObject("Belt");
        belt.transform.position = new Vector3(0, 0.5f, 0);
        belt.AddComponent<MeshRenderer>();
        belt.AddComponent<Transporter>();
    }

    /// <summary>
    /// The new object briefly joins the scene roots; Resources.Add then removes it and marks it an
    /// asset, so Wake skips it and scripts added to it afterwards stay unawoken.
    /// </summary>
    private static GameObject Prefab(string path)
    {
        var go = new GameObject();
        Resources.Add(path, go);
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Passing false keeps the child's local position, which is zero for a new object, so the
        // child sits at its parent's position; the child also leaves the scene roots.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static GameObject Panel<T>(GameObject canvas, string name) where T : Component
    {
        var go = Child(canvas, name);
        go.AddComponent<T>();
        return go;
    }

    private static void Wire(GameObject parent, string name, UnityAction call)
    {
        Child(parent, name).AddComponent<Button>().onClick.AddListener(call);
    }
}
