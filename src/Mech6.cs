/*
 * A lightning mech with three bolts, each drawn by a child LineRenderer from a fixed point 0.8
 * below the mech to an Item picked at random from its trigger. The enter and exit triggers
 * maintain itemList. Update runs a timer for each bolt that switches between idle and striking,
 * and redraws the jagged line while striking. FixedUpdate damages each struck item on every
 * physics step. Bolts 0 and 1 are handled on even frames and bolt 2 on odd frames, each with its
 * own random interval ranges.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mech6 : MonoBehaviour
{
    private MyData myData;
    private MyDef myDef;

    private MyDef.LevelDataMech levelDataMech;
    public MyDef.MechType mechType = MyDef.MechType.m6SanD;


    // 底部高度
    public float yOffset = 0f;

    /// <summary>
    /// The recursion stops once the displacement falls below detail, so a smaller detail gives more
    /// segments.
    /// </summary>
    public float detail = 1f;
    /// <summary>
    /// The starting random offset for the midpoint; it is halved at each level of recursion.
    /// </summary>
    private float displacement = 1f;

    private float refreshLastTime = 0f;

    /// <summary>
    /// These are parallel arrays with one slot per bolt. Bolt i uses lineRenders[i],
    /// linePosLists[i], line_status[i], line_times[i], line_intervals[i], endp[i] and hitItems[i].
    /// </summary>
    private LineRenderer[] lineRenders = new LineRenderer[3];
    private List<Vector3>[] linePosLists = new List<Vector3>[3];

    /// <summary>
    /// Holds the Items currently inside the trigger. Each is added on enter and removed on exit or
    /// when a bolt kills it.
    /// </summary>
    private List<Item> itemList = new List<Item>();

    public Vector3 _startPos;

    /// <summary>
    /// 0 means idle and 1 means striking.
    /// </summary>
    private int[] line_status = new int[3];
    private float[] line_times = new float[3];
    private float[] line_intervals = new float[3];

    /// <summary>
    /// The endpoint is captured when a strike starts, so the line stays at that spot even if the
    /// item moves.
    /// </summary>
    public Vector3[] endp = new Vector3[3];

    private Item[] hitItems = new Item[3];

    private void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;

        int level = myData.mechLevelDict[mechType];
        levelDataMech = myDef.getLevelDataMech(level);

        for (int i = 0; i < 3; i++)
        {
            // Needs at least three children, each with a LineRenderer.
            lineRenders[i] = transform.GetChild(i).GetComponent<LineRenderer>();
            linePosLists[i] = new List<Vector3>();
        }

    }
    // Use this for initialization
    void Start()
    {
        // The bolt origin is fixed at Start, 0.8 below the mech.
        _startPos = transform.position - new Vector3(0, 0.8f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // 分开两组刷新
        if (Time.frameCount % 2 == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                // A bolt changes state only after its interval since line_times has passed. In
                // between, the line is either redrawn or kept empty.
                if (Time.realtimeSinceStartup - line_times[i] > line_intervals[i])
                {
                    line_times[i] = Time.realtimeSinceStartup;
                    if (line_status[i] == 0)
                    {
                        if (itemList.Count > 0)
                        {
                            // 有目标
                            line_status[i] = 1;
                            Item item = itemList[Random.Range(0, itemList.Count)];
                            endp[i] = item.transform.position;
                            hitItems[i] = item;
                        }
                        // This is how long the strike lasts, or, when there was no target, how
                        // soon the bolt checks again.
                        line_intervals[i] = Random.Range(0.3f, 0.8f);
                    }
                    else
                    {
                        // When a strike ends, hitItems is cleared so FixedUpdate stops damaging.
                        // The bolt then rests for 1.4 to 2.2 s.
                        line_status[i] = 0;
                        line_intervals[i] = Random.Range(1.4f, 2.2f);
                        hitItems[i] = null;
                    }
                }
                else
                {
                    if (line_status[i] == 0)
                    {
                        linePosLists[i].Clear();
                        lineRenders[i].positionCount = 0;
                    }
                    else
                    {
                        // Each call builds fresh random midpoints, which makes the bolt flicker.
                        renderDian(lineRenders[i], linePosLists[i], endp[i]);
                    }
                }

            }
        } else {
            // Bolt 2 strikes for 0.4 to 1 s and rests for 1 to 2.5 s.
            int i = 2;
            if (Time.realtimeSinceStartup - line_times[i] > line_intervals[i])
            {
                line_times[i] = Time.realtimeSinceStartup;
                if (line_status[i] == 0)
                {
                    if (itemList.Count > 0)
                    {
                        // 有目标
                        line_status[i] = 1;
                        Item item = itemList[Random.Range(0, itemList.Count)];
                        endp[i] = item.transform.position;
                        hitItems[i] = item;
                    }
                    line_intervals[i] = Random.Range(0.4f, 1f);
                }
                else
                {
                    line_status[i] = 0;
                    line_intervals[i] = Random.Range(1f, 2.5f);
                    hitItems[i] = null;
                }
            }
            else
            {
                if (line_status[i] == 0)
                {
                    linePosLists[i].Clear();
                    lineRenders[i].positionCount = 0;
                }
                else
                {
                    renderDian(lineRenders[i], linePosLists[i], endp[i]);
                }

            }
        }




    }

    private void FixedUpdate()
    {
        for (int i = 0; i < hitItems.Length; i++)
        {
            if (hitItems[i] != null)
            {
                // Per-step damage is atk times powerRate over 60.
                float hurt = myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 60;
                Item item = hitItems[i];
                // The check uses the HP before this hit. With HP 10 and hurt 12, the bolt releases
                // the item and removes it from itemList, and the last hit is still applied.
                // Setting the interval to 0 makes the next timer check end the strike at once.
                if (hitItems[i].HP <= hurt)
                {
                    hitItems[i] = null;
                    itemList.Remove(item);
                    line_intervals[i] = 0;
                }
                item.damage(hurt);
            }
        }
    }

    private void renderDian(LineRenderer lineRenderer, List<Vector3> _linePosList, Vector3 EndPostion)
    {
        _linePosList.Clear();
        Vector3 endPosition = EndPostion + Vector3.up * yOffset;
        Vector3 startPosition = _startPos + Vector3.up * yOffset;

        // Fills the list with the start point and each midpoint in order. The recursion only adds
        // segment starts, so the end point is added afterwards.
        CollectLinPos(_linePosList, startPosition, endPosition, displacement); //绘制线的中心
        _linePosList.Add(endPosition);

        // SetVertexCount is the older name for setting positionCount.
        lineRenderer.SetVertexCount(_linePosList.Count);
        for (int i = 0, count = _linePosList.Count; i < count; i++)
        {
            //在绘制点的时候最大的问题就是因为World和Local坐标系的问题绘制点会出现很大的偏移
            //因此可以直接使用lineRenderer.useWorldSpace = false; 强制在Local中进行绘制
            lineRenderer.SetPosition(i, _linePosList[i]);
        }
    }

    private void CollectLinPos(List<Vector3> _linePosList, Vector3 startPos, Vector3 destPos, float displace)
    {
        // The base case adds only the segment start, so neighbouring segments share points without
        // duplicates. With displacement 1 and detail 1, there is one split into two halves at 0.5,
        // giving start, mid and end: 3 points.
        if (displace < detail)
        {
            _linePosList.Add(startPos);
        }
        else
        {
            float midX = (startPos.x + destPos.x) / 2;
            float midY = (startPos.y + destPos.y) / 2;
            float midZ = (startPos.z + destPos.z) / 2;
            //在x,y,z三个坐标上增加一个偏移量(具体数值根据自己的需求定义)
            midX += (UnityEngine.Random.value - 0.5f) * displace;
            // Each axis moves by at most half of displace in either direction.
            midY += (UnityEngine.Random.value - 0.5f) * displace;
            midZ += (UnityEngine.Random.value - 0.5f) * displace;
            Vector3 midPos = new Vector3(midX, midY, midZ);
            //对左右两段再次进行偏移处理
            CollectLinPos(_linePosList, startPos, midPos, displace / 2);
            CollectLinPos(_linePosList, midPos, destPos, displace / 2);
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Item")
        {
            var item = other.GetComponent<Item>();
            itemList.Add(item);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Item")
        {
            var item = other.GetComponent<Item>();
            itemList.Remove(item);
        }
    }
}
