/*
 * Polls the Enemy on the same object each frame. On the first frame it finds it dead, it sends
 * enableOtherEnemy, activateOther or both by SendMessage to the components on that object, then
 * disables itself so the messages go out once.
 */
using UnityEngine;

public class EnemyActivatorOnDeath : MonoBehaviour 
{

	public Enemy m_AIScript;
	public actionOnDeath actionType;

	// Use this for initialization
	void Start () 
	{
		// Replaces any inspector value with the Enemy on this object.
		m_AIScript=gameObject.GetComponent<Enemy>();
	}
	public enum actionOnDeath
	{
		EnableOther,
		ActivateOther,
		EnableAndActivate
	}
	// Update is called once per frame
	void Update () 
	{
		if(!m_AIScript.isAlive)
		{
			if(actionType==actionOnDeath.EnableOther)
			{
				gameObject.transform.SendMessage("enableOtherEnemy",SendMessageOptions.DontRequireReceiver);
			}
			else if (actionType== actionOnDeath.ActivateOther)
			{
				gameObject.transform.SendMessage("activateOther",SendMessageOptions.DontRequireReceiver);
			}
			else if (actionType== actionOnDeath.EnableAndActivate)
			{
				gameObject.transform.SendMessage("enableOtherEnemy",SendMessageOptions.DontRequireReceiver);
				gameObject.transform.SendMessage("activateOther",SendMessageOptions.DontRequireReceiver);
			}
			this.enabled=false;
		}
	}
}
