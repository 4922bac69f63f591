/*
 * A mech whose two child parts spin in opposite directions at speed times the level spd. An Item
 * staying in its trigger is affected only if its seed is 5 or lower. Such an item is pushed upward
 * and loses atk times powerRate over 60 on each physics step; all other items pass untouched.
 */
using DG.Tweening;
using UnityEngine;

public class Mech3 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private GameObject cl1;
    private GameObject cl2;

    private MyDef.LevelDataMech levelDataMech;
    public MyDef.MechType mechType = MyDef.MechType.m3ChiL;

    public float speed = 100;

    private int animStatus = 1; // 1 升起  2 下落
    private bool isAnim = false;
    private Vector3 pos0, pos1;

    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;

        int level = myData.mechLevelDict[mechType];
        // A level of 0 is raised to 1 before the level data is looked up.
        if (level == 0) // 没有3级
        {
            level = 1;
        }

        levelDataMech = myDef.getLevelDataMech(level);
    }

    // Use this for initialization
    void Start()
    {
        // Needs at least two children: child 0 spins backward and child 1 forward.
        cl1 = transform.GetChild(0).gameObject;
        cl2 = transform.GetChild(1).gameObject;

        pos0 = transform.position;
        pos1 = new Vector3(pos0.x, pos0.y + 0.5f, pos0.z);
    }

    // Update is called once per frame
    void Update()
    {
        cl1.transform.Rotate(Vector3.back * Time.deltaTime * speed * myData.levelDataMechDict[mechType].spd);
        cl2.transform.Rotate(Vector3.forward * Time.deltaTime * speed * myData.levelDataMechDict[mechType].spd);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Item")
        {
            Item item = other.GetComponent<Item>();
            // Seeds run from 0 to 9, so the items with seeds 0 to 5, about six in ten, are
            // affected.
            if (item.seed > 5)
            {
                return;
            }
            // An upward push of 20 in ForceMode.Force, applied again on every stay call.
            other.GetComponent<Rigidbody>().AddForce(Vector3.up*20,ForceMode.Force);
            item.damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 60);
        }
    }
}
