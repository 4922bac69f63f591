/*
 * A damage area that tints Items purple while they are inside it. Entering starts a 0.6 s purple
 * tween. Leaving starts a fade back to white over a random 0.7 to 4 seconds. Each physics step
 * inside costs atk times powerRate over 50.
 */
using UnityEngine;

public class Mech5 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private MyDef.LevelDataMech levelDataMech;
    public MyDef.MechType mechType = MyDef.MechType.m5WeiB;

    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;

        int level = myData.mechLevelDict[mechType];
        levelDataMech = myDef.getLevelDataMech(level);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Item")
        {
            other.GetComponent<Item>().damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 50);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            var item = other.GetComponent<Item>();
            // The tint starts only on entry; repeated stay calls do not restart it.
            item.doWeiboColor();

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            var item = other.GetComponent<Item>();
            item.doIdelColor();
        }
    }
}
