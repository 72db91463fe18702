/*
 * Keeps a building marker facing the main camera, raising and enlarging it with distance and
 * showing that distance as a number. Flashing fades the label and icon in and out. Child 0 must be
 * the icon and child 1 a TextMesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingIcon : MonoBehaviour {
	Transform cam;
	TextMesh dis;
	GameObject icon;

	int i = 1;

	// Use this for initialization
	void Start () {
		cam = Camera.main.gameObject.transform;
		icon = transform.GetChild (0).gameObject;
		dis = transform.GetChild (1).GetComponent<TextMesh> ();
	}

	/// <summary>
	/// Tick budget shared by all flashes and never reset, so flashing stops for good after 199
	/// ticks in total.
	/// </summary>
	int j = 199;

	public void Flashing()
	{
		StartCoroutine (Anim());
	}

	// Update is called once per frame
	void Update () {
		this.transform.LookAt (cam);
		float disd = Vector3.Distance (this.transform.position, cam.position);

		Vector3 v = this.transform.position;
		v.y = 0.02f * disd + 8.0f;
		this.transform.position = v;

		float s = 0.007f * disd + 0.1f;
		this.transform.localScale = new Vector3 (s,s,s);

		// Shows tens of units beyond 20: a distance of 73 gives round(5.3) = 5, and anything under
		// 15 clamps to 0.
		disd = Mathf.Round((disd-20)/10);
		if (disd < 0) {
			disd = 0;
		}
		dis.text = disd.ToString ();
	}

	IEnumerator Anim()
	{
		while (j > 0) {
			yield return new WaitForSeconds (0.05f);
			Color textColor = dis.color;
			// Alpha bounces between 0.5 and 1 in steps of 0.05, one step every 0.05 seconds.
			if (textColor.a >= 1.0f) {
				i = -1;
			} else if (textColor.a <= 0.5f) {
				i = 1;
			}
			textColor.a += i * 0.05f;
			dis.color = textColor;
			icon.GetComponent<MeshRenderer> ().material.color = new Color (1.0f,1.0f,1.0f,textColor.a);
			j--;
		}
	}
}
