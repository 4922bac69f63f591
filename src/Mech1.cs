/*
 * A stamping mech that rises 1.4 above its start height and drops back in an endless DOTween loop.
 * Update starts each leg only after the previous tween has completed. An item entering its trigger
 * is stopped and, once its spawn protection has ended, takes one hit of atk times the star
 * powerRate. Leaving the trigger sets the item walking again.
 */
using DG.Tweening;
using UnityEngine;

public class Mech1 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private MyDef.LevelDataMech levelDataMech;

    public MyDef.MechType mechType;

    private int animStatus = 1; // 1 升起  2 下落
    /// <summary>
    /// Stays true while a tween runs, so Update starts a new leg only after OnComplete clears it.
    /// </summary>
    private bool isAnim = false;
    private Vector3 pos0, pos1;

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
        pos0 = transform.position;
        pos1 = new Vector3(pos0.x, pos0.y + 1.4f, pos0.z);


    }

    // Update is called once per frame
    void Update()
    {

        if (!isAnim)
        {
            isAnim = true;
            float speed = myData.levelDataMechDict[mechType].spd;
            if (animStatus == 1)
            {
                // A higher spd shortens the rise: spd 1 gives 1.0 s and spd 4 gives 0.4 s, after a
                // 0.2 s delay.
                transform.DOMoveY(pos1.y, 0.2f + 0.8f / speed).SetDelay(0.2f).SetEase(Ease.InSine).OnComplete(() =>
                {
                    isAnim = false;
                    animStatus = 2;
                }); ;
            }
            else
            {
                // The drop itself takes 0.1 s, but it first waits 0.2 + 0.8 / spd, so the pause at
                // the top scales with speed the same way the rise does.
                transform.DOMoveY(pos0.y, 0.1f).SetDelay(0.2f + 0.8f / speed).OnComplete(() => {
                    isAnim = false;
                    animStatus = 1;
                });
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            var item = other.GetComponent<Item>();
            item.SetRunStop();
            // A protected item is still stopped but takes no damage from this entry.
            if (!item.isProtect)
            {
                item.damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            other.GetComponent<Item>().SetRunNormal();
        }
    }
}
