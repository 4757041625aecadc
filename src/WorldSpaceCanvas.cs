/*
 * Billboards a world-space UI. Each late frame it turns to the main camera's rotation and scales
 * with depth, so its screen size stays roughly constant under perspective. Its child graphics
 * share one material that always passes the depth test.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldSpaceCanvas : MonoBehaviour
{
	private Transform tr;

	private Material _material;

	private Material material
	{
		get
		{
			if(_material == null)
			{
				_material = new Material(Graphic.defaultGraphicMaterial);
				_material.SetInt("unity_GUIZTestMode",(int)UnityEngine.Rendering.CompareFunction.Always);
			}
			return _material;
		}
	}

	public float scale = 1;

	// Use this for initialization
	void Awake ()
	{
		tr = GetComponent<Transform>();
	}

	void Start () {
		SetMaterial();
	}


	void LateUpdate()
	{
		UpdateTransform(Camera.main);
	}

	void SetMaterial()
	{
		Graphic[] gs = GetComponentsInChildren<Graphic>();
		foreach(Graphic g in gs)
		{
			g.material = material;
		}
	}

	void UpdateTransform(Camera cam)
	{
		if(cam == null)
			return;

		Transform camTransform = cam.GetComponent<Transform>();
		tr.rotation = camTransform.rotation;
		
		// Depth along the view axis; e.g. 10 units ahead with scale 0.01 gives localScale 0.1.
		float distance = Vector3.Dot(camTransform.forward, tr.position - camTransform.position);

		float ds = distance * scale;
		tr.localScale = new Vector3(ds,ds,ds);
	}
}
