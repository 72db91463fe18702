using UnityEngine;

public class Mesege : MonoBehaviour {

	public GameObject nextDia;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		Constant.instance.changeState (99);
	}

	public void QuitMesege(GameObject text){
		text.SetActive (false);
		if (nextDia) {
			nextDia.SetActive (true);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
