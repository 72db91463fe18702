/*
 * Reacts when the helicopter or transformer enters or leaves this trigger. On entry it hides the
 * arrows, shows tips and starts the child figure walking, unless a figure is already stored under
 * the FixedPosControl object. On exit it stops the figure.
 */
using UnityEngine;

public class ParkingControl : MonoBehaviour {

	public GameObject tips;
	[SerializeField]
	private GameObject[] arrowObj;
	private bool taxiOnParking;
	private GameObject man;

	void OnTriggerEnter(Collider collider)
	{
		GameObject coll = collider.gameObject;
		if (coll.tag == "Hel"|| coll.tag=="Transformer"){
			//触发后关闭箭头，
			Debug.Log("坐到了");
			for (int i = 0; i < arrowObj.Length; i++) {
				if (arrowObj [i]) {
					arrowObj [i].gameObject.SetActive (false);			
				}
			}

			tips.SetActive (true);
			Constant.instance.changeState (0);

			// A missing FixedPosControl or child named Man throws and leaves man null, which
			// counts as no stored figure.
			GameObject man = null;
			try{
				man = FindObjectOfType<FixedPosControl> ().gameObject.transform.Find ("Man").gameObject;
			}catch{
				
			}
				
				if (man == null){
					transform.Find ("Man").GetComponent<ManControl> ().WentOrStay (1f);
				}
		}
	}

	void OnTriggerExit(Collider collider){
	
		GameObject coll = collider.gameObject;
		if (coll.tag == "Hel"|| coll.tag=="Transformer"){
			try{
				transform.Find ("Man").GetComponent<ManControl> ().WentOrStay (0f);
				Debug.Log ("OnTriggerExit");
			}catch{
			}
		}
	}

}
