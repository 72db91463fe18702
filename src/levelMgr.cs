/*
 * Sets up one level button named by its level number: it shows the number, locks the button when
 * the number exceeds passLevel, and lights one star object per saved star.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelMgr : MonoBehaviour {
	public Text levelText;
	private int curLevel;
	public GameObject lockBtn;
	public GameObject[] starts; 

	// Use this for initialization
	void Start () {
		string str = gameObject.name;
		levelText.text = str;
		curLevel = PlayerPrefs.GetInt ("passLevel",1);
		Debug.Log (curLevel);
		Debug.Log (int.Parse (str) < curLevel);
		// With passLevel 3, buttons 1 to 3 are open and 4 is locked; the object name must parse as
		// an integer or int.Parse throws.
		lockBtn.SetActive (int.Parse (str) > curLevel);


		int nowStar = PlayerPrefs.GetInt ("stars" + str, 0);
		if (nowStar > 0) {
			for (int i = 0; i < nowStar; i++) {
				starts [i].gameObject.SetActive (true);
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void click(){
		Constant.instance.mode = 1;
		Constant.instance.chooseLevel = int.Parse (gameObject.name);
		SceneManager.LoadScene ("transformer");
	}
}
