/*
 * Raises the render queue of this object's shared material by AddQueue. Without a Renderer, it
 * raises the queue of the Projector's material instead, 0.1 seconds later.
 */
using UnityEngine;

public class ExplosionsShaderQueue : MonoBehaviour {
	public int AddQueue = 1;
	private Renderer rend;

	private void Start () {
		rend = GetComponent<Renderer>();

		if(rend!=null)
		{
			rend.sharedMaterial.renderQueue += AddQueue;
		}
		else
		{
			Invoke("SetProjectorQueue",0.1f);
		}
	}

	private void SetProjectorQueue ()
	{
		GetComponent<Projector>().material.renderQueue += AddQueue;
	}

	private void OnDisable () {
		if(rend!=null)
		{
			// A queue of -1 makes the material fall back to its shader's own queue.
			rend.sharedMaterial.renderQueue = -1;
		}
	}
}
