/*
 * Serializable item settings: hit points, type, money and diamond rewards, optional successor.
 */
using UnityEngine;

[System.Serializable]
public class ItemBean
{
    public float HP;
    public MyDef.ItemType itemType;
    public float money;
    public int diamond;
    public bool hasNext;
    public ItemBean next;
}
