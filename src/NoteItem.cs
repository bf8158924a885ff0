/*
 * Unity component that holds only public item data (an ID, name, text, coin and rarity values, and
 * five stat numbers) and has no methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security;

/**************************************************
 * 获取到的物品
 * *************************************************/
public class NoteItem : MonoBehaviour {

	public int itemID;
	public string itemName;
	public string details;
	public int coin;
    /// <summary>
    /// These integer fields have no range limits or checks, so any value set on them is kept as
    /// given.
    /// </summary>
    public int rare;
    public int smart;
    public int creativity;
    public int physical;
    public int politic;
    public int social;
}
