/*
 * The trigger part of the m3ChiL mech. It flings Items staying inside it along a diagonal and
 * damages them by atk times powerRate over 60 on each physics step. What it does depends on the
 * GameObject's name: co1 pushes up and to the left on about half of its calls, and any other name
 * pushes up and to the right on every call.
 */
using UnityEngine;

public class Mech31 : MonoBehaviour
{
    private MyData myData;
    public MyDef.MechType mechType = MyDef.MechType.m3ChiL;

    private void Awake()
    {
        myData = MyData.Instance;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Item")
        {
            Rigidbody rb = other.GetComponent<Rigidbody>();
            {

                if (gameObject.name == "co1")
                {
                    // The integer Random.Range(1, 3) gives 1 or 2, so the push happens on about
                    // half of the calls.
                    int p = Random.Range(1, 3);
                    if (p == 2) {
                        float force = Random.Range(1f, 4f);
                        Vector3 offVec = new Vector3(-1f, 1f, 0);
                        // The force is a random 1 to 4 plus 3 for each point of spd, so spd 2
                        // gives 7 to 10 along the diagonal.
                        rb.AddForce(offVec * (force + 3f * myData.levelDataMechDict[mechType].spd), ForceMode.Force);
                    }
                }
                else
                {
                    float force = Random.Range(1f, 4f);
                    Vector3 offVec = new Vector3(1f, 1f, 0);
                    rb.AddForce(offVec * (force + 3f * myData.levelDataMechDict[mechType].spd), ForceMode.Force);
                }

            }
            other.GetComponent<Item>().damage(myData.levelDataMechDict[mechType].atk * myData.levelDataStarDict[mechType].powerRate / 60);
        }
    }
}
