/*
 * Serializable wrapper that groups item entries into one list field.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemData
{
    public List<ItemBean> itemList;
}
