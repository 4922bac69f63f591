/*
 * Component on a camera object that starts the ads service in Awake and fills the shared data
 * singleton's mech prefab, ore prefab and sprite tables from Resources. It then runs a one-second
 * tick that auto-saves and recomputes DPS. Horizontal mouse drags pan the camera sideways within
 * fixed x bounds.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MyController : MonoBehaviour
{
    private MyData myData;
    private Camera mainCamera;

    private float refreshLastTime;

    void Awake()
    {
        myData = MyData.Instance;

        //adv
        Advertisement.Initialize(myData.gameId, myData.testMode);

        // Each mech type gets five prefabs loaded from paths such as Mech/<type>1 to Mech/<type>5,
        // so index i holds level i+1. Dictionary.Add throws on a duplicate key, and MyData
        // persists as a singleton, so a second Awake in the same process would throw.
        foreach (MyDef.MechType value in System.Enum.GetValues(typeof(MyDef.MechType)))
        {
            var newMechArray = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                newMechArray[i] = Resources.Load<GameObject>("Mech/" + value + (i + 1));
            }
            myData.mechPrefabAll.Add(value, newMechArray);
        }
        foreach (MyDef.ItemType value in System.Enum.GetValues(typeof(MyDef.ItemType)))
        {
            myData.itemPrefabAll.Add(value, Resources.Load<GameObject>("Ore/" + value));
        }
        foreach (MyDef.MechType value in System.Enum.GetValues(typeof(MyDef.MechType)))
        {
            // A missing sprite is logged but null is still stored, so readers of mechSpriteAll
            // must handle null.
            Sprite sprite = Resources.Load<Sprite>("Png/" + value);
            if (sprite == null)
            {
                Debug.LogError("sprite is null ," + value);
            }
            myData.mechSpriteAll.Add(value, sprite);
        }


        this.mainCamera = GetComponent<Camera>();
        myData.mainCamera = this.mainCamera;
        // Stops the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {

    }
    void Update()
    {
        // Unscaled real time keeps the tick running when Time.timeScale changes. refreshLastTime
        // starts at 0, so the first tick fires once more than a second has passed since startup.
        var nowtime = Time.realtimeSinceStartup;
        // Every tick adds 1 to the EveryDayLogin counter whether or not auto-save is on, so it
        // grows by about one per second of play.
        if (nowtime - refreshLastTime > 1f)
        {
            this.refreshLastTime = nowtime;
            if (myData.isAutoSave)
            {
                myData.Save();
                myData.refreshDPS();
            }

            //refresh
            myData.achv_counts[(int)MyDef.AchievementType.EveryDayLogin] += 1;
        }
    }

    void checkKick()
    {
        RaycastHit hit;
        var mousePos = (Vector2)Input.mousePosition;
        Ray ray = mainCamera.ScreenPointToRay(mousePos);
        bool isSuccess = Physics.Raycast(ray, out hit);
    }

    // 点拖动事件
    private void OnMouseDrag()
    {
        // Mostly vertical drags are ignored. Otherwise the camera moves against the horizontal
        // delta, scaled by 0.1 and timeScale, so timeScale 0 freezes panning. For example, Mouse X
        // of 2 at timeScale 1 moves it 0.2 units along its left. x is then clamped to [-10.5, 10]
        // and z is restored.
        float spdMove = 0.1f;
        var pos = Camera.main.transform.position;
        float mouseX = Input.GetAxisRaw("Mouse X");//获取x的变化
        float mouseY = Input.GetAxisRaw("Mouse Y");//获取y的变化
        float absX = Mathf.Abs(mouseX);
        if (Mathf.Abs(mouseY) > absX)
        {
            return;
        }
        var targetPos = pos - Camera.main.transform.right * mouseX * spdMove * Time.timeScale;

        if (targetPos.x < -10.5f)
        {
            targetPos.x = -10.5f;
        }
        if (targetPos.x > 10f)
        {
            targetPos.x = 10f;
        }
        targetPos.z = pos.z;
        Camera.main.transform.position = targetPos;
    }
}
