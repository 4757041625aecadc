using UnityEngine;

/// <summary>
/// Awake is empty, so this component does nothing.
/// </summary>
public class Test : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
}
