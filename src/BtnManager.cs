/*
 * Wires every Button on this object or its children, inactive ones included, to one click handler
 * at start, then lets subclasses react via OnBtnClick and set up via OnStart.
 */
using UnityEngine.UI;
using UnityEngine;

public class BtnManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
        
        Button[] btns = GetComponentsInChildren<Button>(true);
        foreach (Button btn in btns)
        {
            // Each listener captures its own button, so the handler gets the one clicked.
            Button target = btn;
            target.onClick.AddListener(() =>{
                BtnClick(target.gameObject);
            });
        }

        OnStart();
       
	}

    void BtnClick(GameObject go)
    {
        OnBtnClick(go);
    }

    protected virtual void OnBtnClick(GameObject go)
    {
    }

    protected virtual void OnStart()
    {
    }
}
