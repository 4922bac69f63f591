/*
 * A clickable slot tied to one position type that holds at most one mech. On Awake it registers
 * itself in MyData. On Start it rebuilds any mech that MyData records for its position. A click
 * opens the add panel when the slot is empty and the upgrade panel when it holds a mech. addMech
 * creates the prefab that matches the mech's star level and records the mech in MyData's position
 * and instance dictionaries. removeMech undoes both records and resets the label to "+".
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AddButton : MonoBehaviour, IPointerClickHandler
{
    private MyData myData;
    public MyDef.PositionType positionType;
    public GameObject mech;

    /// <summary>
    /// These are offsets from the slot's position where the mech is placed. mechOff2 is used only
    /// for m3ChiL, which sits 0.1 higher than the others.
    /// </summary>
    private Vector3 mechOff = new Vector3(0, -0.45f, 0.4f);
    private Vector3 mechOff2 = new Vector3(0, -0.35f, 0.4f);


    private void Awake()
    {
        myData = MyData.Instance;
        myData.addButtonInstanceDict[positionType] = this;
    }
    void Start()
    {
        if (myData.PositionMechDict.ContainsKey(positionType))
        {
            var mechType = myData.PositionMechDict[positionType];
            addMech(mechType);
        }
    }

    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (mech == null)
        {
            myData.mainUI.showAddPanel(positionType, this);
        }
        else
        {
            myData.mainUI.showUpMechPanel(this);
        }
    }

    public void addMech(MyDef.MechType mechType)
    {
        // Each prefab covers two star levels, so star 5 gives index 2. The index is then clamped
        // into the prefab array, so star 9 with three prefabs gives index 2.
        int level = myData.mechLevelStar[mechType] / 2;
        var gos = myData.mechPrefabAll[mechType];
        if (level < 0)
        {
            level = 0;
        }
        if (level >= gos.Length)
        {
            level = gos.Length - 1;
        }
        addMech(gos[level], mechType);
    }

    public void addMech(GameObject gameObject, MyDef.MechType mechType)
    {
        // The mech is parented to the slot with its world position kept, then moved to the offset
        // below.
        GameObject go = Instantiate<GameObject>(gameObject, transform, true);
        Vector3 newPos;
        if (mechType == MyDef.MechType.m3ChiL)
        {
            newPos = transform.position + mechOff2;
        }
        else
        {
            newPos = transform.position + mechOff;
        }
        go.transform.position = newPos;

        mech = go;

        myData.PositionMechDict[positionType] = mechType;
        myData.mechInstanceDict[mechType] = go;

        // The first child's TextMeshPro shows the mech's level; removeMech puts "+" back.
        transform.GetChild(0).GetComponent<TextMeshPro>().text = myData.mechLevelDict[mechType] + "";

    }

    public void removeMech()
    {
        var mechType = MyDef.MechType.m1YaLi;
        bool isRemove = false;
        // Finds the key whose instance is this slot's mech. If none matches, nothing is removed
        // from mechInstanceDict.
        foreach (var kv in myData.mechInstanceDict)
        {
            if (kv.Value == mech)
            {
                mechType = kv.Key;
                isRemove = true;
            }
        }

        if (isRemove)
        {
            myData.mechInstanceDict.Remove(mechType);
        }

        Destroy(mech);
        transform.GetChild(0).GetComponent<TextMeshPro>().text = "+";
        mech = null;

        myData.PositionMechDict.Remove(positionType);

    }

}
