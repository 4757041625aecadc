/*
 * Fills the attached Text once at Start: SDK state "2" or "3" shows a customer-service phone line,
 * and any other state shows a single space.
 */
using UnityEngine;
using UnityEngine.UI;
public class kefu : MonoBehaviour {


    Text _text;
    private void Awake()
    {
        _text = GetComponent<Text>();
    }

	void Start () {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.kefu)[0];
        Debug.Log("state:" + state);
        if (state == "2" || state == "3")
        {
            _text.text = "客服电话：4000000000";
        }
        else
        {
            _text.text = " ";
        }
        

	}
}
