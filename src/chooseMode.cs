/*
 * Runs the mode-selection screen: normal mode loads the transformer scene directly, while the
 * other option opens the level list. Its lock cover is hidden once passLevel reaches 6, and a
 * missing key reads as 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chooseMode : MonoBehaviour {

	public GameObject levelObj;
	public GameObject tip;//锁住的解锁
	public GameObject lockWujinBtn;

	// Use this for initialization
	void Start () {
		int passLevel = PlayerPrefs.GetInt ("passLevel",1);

		if (passLevel >= 6) {
			lockWujinBtn.SetActive (false);
		}
		Constant.instance.changeState (0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any num other than 0 or 1 only sets mode.
	/// </summary>
	public void selectMode(int num){
		Constant.instance.mode = num;
		if (num == 0) {
			Constant.instance.mode = 0;
			SceneManager.LoadScene ("transformer");
		}else if (num == 1) {
			levelObj.SetActive (true);
			Constant.instance.changeState (0);
		}
	}


	public void backMode(){
		levelObj.SetActive (false);
		Constant.instance.changeState (0);
	}

	public void backMenu(){
		SceneManager.LoadScene ("menu");
	}

	public void lockWuJin(){
		Constant.instance.changeState (0);
		tip.SetActive (true);
	}

}
