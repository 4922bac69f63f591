/*
 * A mech with no movement of its own. It damages every Item staying in its trigger by atk times
 * powerRate over 50 on each physics step.
 */
using UnityEngine;

public class Mech4 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private MyDef.LevelDataMech levelDataMech;

    public MyDef.MechType mechType = MyDef.MechType.m4Fire;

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
            // Attack and star rate are read from MyData on every contact, so an upgrade takes
            // effect at once.
            other.GetComponent<Item>().damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 50);
        }
    }
}
