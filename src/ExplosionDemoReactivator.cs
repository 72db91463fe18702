/*
 * Every TimeDelayToReactivate seconds, restarts the explosion demo by switching each object under
 * it, this one included, off and on again, so their OnEnable handlers run again.
 */
using UnityEngine;

public class ExplosionDemoReactivator : MonoBehaviour {
	public float TimeDelayToReactivate = 3f;

	private void Start ()
	{
		InvokeRepeating("Reactivate",0f,TimeDelayToReactivate);
	}

	private void Reactivate ()
	{
		var allChildren = GetComponentsInChildren<Transform>();
		foreach(var child in allChildren)
		{
			child.gameObject.SetActive(false);
			child.gameObject.SetActive(true);
		}
	
	}
}
