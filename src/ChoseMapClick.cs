/*
 * Clicking deactivates every object listed in btns.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 场景方块点击
/// </summary>
public class ChoseMapClick : MonoBehaviour {		
	public GameObject[] btns;
	public void OnClick()
    {
		foreach(var go in btns)
		{
			go.SetActive(false);
		}
    }
}
