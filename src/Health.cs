using UnityEngine;
using UnityEngine.SceneManagement;

public class Health : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("DownHealth",4);
		if (!PlayerPrefs.HasKey ("sound")) PlayerPrefs.SetInt ("sound", 1);
	}

	void DownHealth(){
		SceneManager.LoadScene ("menu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
