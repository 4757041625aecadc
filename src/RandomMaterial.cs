using UnityEngine;

public class RandomMaterial : MonoBehaviour 
{
	public Material[] allMaterials;
	public Material[] currentMaterial;
	
	// Use this for initialization
	void Start () 
	{
		currentMaterial=new Material[1];
		// Always uses the second entry, so allMaterials needs at least two elements.
		currentMaterial[0]=allMaterials[1];


		this.gameObject.GetComponent<Renderer>().materials=currentMaterial;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
