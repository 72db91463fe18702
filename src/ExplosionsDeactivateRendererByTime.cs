/*
 * Shows the renderer each time the object is enabled and hides it TimeDelay seconds later, which
 * replays a short flash.
 */
using UnityEngine;

public class ExplosionsDeactivateRendererByTime : MonoBehaviour {

	public float TimeDelay = 1f;
	private Renderer rend;
	
	private void Awake ()
	{
		rend = GetComponent<Renderer>();
	}

	private void DeactivateRenderer ()
	{
		rend.enabled = false;
	}

	private void OnEnable ()
	{
		rend.enabled = true;
		Invoke("DeactivateRenderer",TimeDelay);
	}
}
