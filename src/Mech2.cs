/*
 * A spinning mech that turns about its forward axis at 500 degrees per second times the level spd.
 * Every Item staying in its trigger loses atk times powerRate divided by 50 on each physics step
 * that the contact lasts.
 */
using UnityEngine;

public class Mech2 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private MyDef.LevelDataMech levelDataMech;
    public MyDef.MechType mechType = MyDef.MechType.m2DiaS;

    /// <summary>
    /// The base rotation rate in degrees per second, before the spd multiplier.
    /// </summary>
    private float speed = 500;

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
        transform.Rotate(Vector3.forward * Time.deltaTime * speed * myData.levelDataMechDict[mechType].spd);
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Item")
        {
            other.GetComponent<Item>().damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 50);
        }
    }
}
