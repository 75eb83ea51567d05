/*
 * Inspector-editable data for one store item; MainMenu passes its ItemKey to Store.
 */
using UnityEngine.UI;
using UnityEngine;
[System.Serializable]
public class VirtualItem
{
	public string Name;
	public int ItemID;         
	public string ItemKey;
	public int Price;      
	public int AmountToGive; 
	public Sprite Icon;
	public Button ItemButton;
}
