/*
 * Each frame writes the held weapon's ammo into two texts. The Knife shows zero. Other weapons
 * show loaded bullets and reserve from WeaponBehavior, with the M1911 reserve shown as infinite.
 * GetWeapon sets which weapon is read.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class BulletsNum : MonoBehaviour {

    public GameObject weapon;
    public Text num;
    public Text numAll;

    public GameObject GetWeapon(GameObject go)
    {
        weapon = go;
        return weapon;
    }

	void Update ()
    {
        if(weapon!=null)
        {
            if(weapon.name=="Knife")
            {
                num.text = "0";
                numAll.text = "0";
            }
            else
            {
                var mWeapon = weapon.GetComponent<WeaponBehavior>();
                // Without WeaponBehavior the texts keep their last values.
                if (mWeapon!=null)
                {
                    num.text = mWeapon.bulletsLeft.ToString();

                    if(weapon.name=="M1911")
                    {
                        numAll.text = "∞"; 
                    }
                    else
                    {
                        numAll.text = mWeapon.ammo.ToString();
                    } 
                }
                
            }
        }
	}
}
