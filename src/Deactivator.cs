using UnityEngine;

public class Deactivator : MonoBehaviour {
	/// <summary>
	/// Each time this object is enabled, it switches itself off 2 s later.
	/// </summary>
	void OnEnable()
	{
		Invoke ("Disable",2.00f);

	}
	// Update is called once per frame
	void Update () {
		
	}
	void Disable()
	{
		gameObject.SetActive(false);
	}
}
