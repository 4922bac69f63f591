/*
 * A debug overlay. Once per second of real time it rewrites a text with the frame rate, MyData's
 * dps and the number of GameObjects found in the scene. Clicking its own Button shows or hides it
 * through a CanvasGroup. The other public methods are cheat and reset actions on MyData and
 * PlayerPrefs. There is also a reflection helper that dumps an object's instance fields as text.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DebugerView : MonoBehaviour
{
    public Text text;
    private float fps;
    private float tris;
    private float verts;

    private float lastTime = 0;
    private MyData playerData;
    private Button showButton;

    private CanvasGroup canvasGroup;

    private bool isOpen = true;

    // Use this for initialization
    void Start()
    {
        playerData = MyData.Instance;
        showButton = GetComponent<Button>();
        canvasGroup = GetComponent<CanvasGroup>();

        showButton.onClick.AddListener(showMe);
    }

    // Update is called once per frame
    void Update()
    {
        // This rate comes from the last frame only and is not averaged; a 0.02 s frame reads 50.
        fps = 1f / Time.deltaTime;
        // Limits the text rebuild and the object search to about once per second of real time.
        if (Time.realtimeSinceStartup - lastTime > 1f)
        {
            lastTime = Time.realtimeSinceStartup;
            text.text = "debug \n" +
                "fps:" + fps + "\n" +
                "dps:" + playerData.dps + "\n" +
                "GameObject数量：" + getAllObj() + "\n"
                ;
        }

    }

    private int getAllObj()
    {
        return (FindObjectsOfType(typeof(GameObject)) as GameObject[]).Length;
    }


    public void deletePlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    public static string MSreflection<T>(T type, int ISeveryHH)
    {
        System.Reflection.FieldInfo[] fieldInfos = type.GetType().GetFields(System.Reflection.BindingFlags.Public |
                                                                    System.Reflection.BindingFlags.NonPublic |
                                                                    System.Reflection.BindingFlags.Instance);
        string returnVa = "";
        // When ISeveryHH is 1, each field ends on its own line; any other value keeps all fields
        // on one line.
        string s = ISeveryHH == 1 ? System.Environment.NewLine : "";
        foreach (var field in fieldInfos)
        {
            var mm = field.GetValue(type);
            var mval = mm != null ? mm.ToString() : "NULL";
            // Each field becomes "[name=value] ", and null values are written as NULL.
            returnVa += "[" + field.Name + "=" + mval + "] " + s;
        }

        return returnVa;

    }

    public void EditorTest()
    {
        Debug.Log("编辑器测试");
        for (int i = 0; i < 100; i++)
        {
            // Logs the mech level data for levels 1 to 100.
            Debug.Log(DebugerView.MSreflection<MyDef.LevelDataMech>(MyDef.Instance.getLevelDataMech(i + 1), 0));
        }

    }

    public void addMoney()
    {
        playerData.money += 100000;
    }
    public void addDiamond()
    {
        playerData.diamond += 1000;
    }

    public void clearData()
    {
        // Auto-save is switched off before LoadSave reloads from the emptied prefs.
        PlayerPrefs.DeleteAll();
        MyData.Instance.isAutoSave = false;
        MyData.Instance.LoadSave();
    }

    private void showMe()
    {
        // Alpha only hides the panel visually; isOpen tracks which state is showing.
        if (isOpen)
        {
            canvasGroup.alpha = 0;
        }
        else
        {
            canvasGroup.alpha = 1;
        }
        isOpen = !isOpen;
    }


}
