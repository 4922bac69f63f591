/*
 * Animates a conveyor belt by scrolling its material texture sideways each frame.
 */
using UnityEngine;

public class Transporter : MonoBehaviour
{

    float y;        //坐标偏移量 


    public float scrollX = 0.2f;    //移动速度
    public float daiRate = 0.15f;   //移动速度关于传送带速度系数

    public float rockRate = 4f;   //移动速度关于石头速度系数


    Renderer render_;

    void Start()
    {
        render_ = GetComponent<Renderer>();
    }

    void Update()
    {
        // The offset grows by scrollX times daiRate per second, 0.03 with the defaults, and is
        // never wrapped.
        y += Time.deltaTime * scrollX * daiRate;
        render_.material.mainTextureOffset = new Vector2(y, 0);

    }

    void OnCollisionStay(Collision collision)
    {
    }

}
