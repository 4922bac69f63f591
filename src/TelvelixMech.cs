/*
 * Two components: one stores a level number; the other caches the shared game data.
 */
using UnityEngine;

public class TelvelixFactoryData : MonoBehaviour
{
    public int level;
}

public class TelvelixMech : MonoBehaviour
{
    MyData myData;

    private void Awake()
    {
        myData = MyData.Instance;
    }

    void Start()
    {

    }

    void Update()
    {
    }
}
