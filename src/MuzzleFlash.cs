/*
 * Fades a muzzle flash mesh by lowering the alpha of its material's _TintColor each frame,
 * starting from the tint read in Start.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour 
{

	public Color muzzleFlashColor=new Color(1.0f,1.0f,1.0f,0.0f);
	public float reductionRate=1.0f;

	// Use this for initialization
	void Awake () 
	{
	
	}

	void Start()
	{
		muzzleFlashColor=this.gameObject.GetComponent<MeshRenderer>().material.GetColor("_TintColor");
	}

	// Update is called once per frame
	void Update () 
	{
		if(muzzleFlashColor.a>0)
		{
			// At the default rate of 1 per second, an alpha of 0.5 reaches 0 in half a second,
			// after which updates stop.
			muzzleFlashColor.a-= reductionRate * Time.deltaTime;
			if(muzzleFlashColor.a<0)
			{
				muzzleFlashColor.a=0;
			}

			this.gameObject.GetComponent<MeshRenderer>().material.SetColor("_TintColor",muzzleFlashColor);
		}
	}

	void instantiateBullet()
	{
	}
}
