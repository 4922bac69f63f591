/*
 * Shows the current spawn level on a 3D text every frame and opens the spawn panel through the
 * main UI when clicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class SpawnButton : MonoBehaviour, IPointerClickHandler
{
    MyData myData;

    public TextMeshPro textMeshPro;

    void Awake()
    {
        myData = MyData.Instance;

    }

    void Start()
    {

    }

    void Update()
    {
        textMeshPro.text = "" + myData.spawnLevel;
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        myData.mainUI.showSpawnPanel();
    }

}
