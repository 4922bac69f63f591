/*
 * Periodically spawns randomly rotated rock items at this object's position, at a rate set by the
 * spawn level data and only while the live item count is within its maximum.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    MyData myData;
    MyDef myDef;

    private MyDef.LevelDataSpawn levelDataSpawn;


    private GameObject a1Rock;    //石头


    float lastSpawnTime;

    float interval = 1.8f;

    void Awake()
    {
        myData = MyData.Instance;
        myDef = MyDef.Instance;
    }

    void Start()
    {
        a1Rock = myData.itemPrefabAll[MyDef.ItemType.a1Rock];
    }


    void Update()
    {
        if (Time.realtimeSinceStartup - lastSpawnTime > interval)
        {
            lastSpawnTime = Time.realtimeSinceStartup;
            // 通过等级算生产频率  
            float v = myData.LevelDataSpawn.spawnSpeed;
            if (v > 22)
            {
                v = 22;
            }


            // The speed is capped at 22, so the interval falls from 1.5 s at speed 0 to 0.62 s at
            // the cap; speed 10 gives 1.1 s.
            interval = 1.5f - v * 0.04f;

            if (myData.itemInstanceList.Count <= myData.LevelDataSpawn.spawnMax)
            {
                spawnRock();
            }
        }

    }

    public void spawnRock()
    {
        float angleX = UnityEngine.Random.Range(0f, 360f);
        float angleY = UnityEngine.Random.Range(0f, 360f);
        float angleZ = UnityEngine.Random.Range(0f, 360f);
        // 生成一个三维随机角度
        Quaternion randomRotation = Quaternion.Euler(new Vector3(angleX, angleY, angleZ));

        Instantiate(a1Rock, transform.position, randomRotation);
    }


}
