/*
 * A bar whose Value runs from 0 (empty) to 1 (full) and is shown as the fill of the Image on the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIBarScript : MonoBehaviour {

	private float value = 1f;

	public float Value {
		get { return value; }
		set {
			this.value = Mathf.Clamp (value, 0f, 1f);
			GetComponent<Image> ().fillAmount = this.value;
		}
	}

	public void DecValue(float dec){
		Value -= dec;
	}
}
