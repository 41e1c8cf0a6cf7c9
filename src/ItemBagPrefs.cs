/*
 * Serializable save record holding one item-bag quantity; the Quantity property reads and writes
 * the public m_quantity field directly, and ToString reports it.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ItemBagPrefs 
{
    public int m_quantity;

    public ItemBagPrefs()
    {
        
    }

    public ItemBagPrefs(int quantity)
    {
        Quantity = quantity;
    }

    public int Quantity
    {
        get => m_quantity;
        set => m_quantity = value;
    }
    
    public override string ToString()
    {
        return $"item bag quantity={Quantity}";
    }
}
