/*
 * Survives scene loads, and once SetOpen(true, ...) is called it loads the transformer scene on
 * the next Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Reklama : MonoBehaviour {

	bool open;

	[SerializeField]
	private Button btnPlay;

	void Awake() {
		DontDestroyOnLoad(transform.gameObject);
	}
	// Use this for initialization
	public void NewSceneOpened () {
	}

	void LoadBanner(){
		//不做任何处理  因为 不能写Advertisement.Banner.Show 不然会报错 banner和 插屏不兼容
	}

	void Update () {

		// Clearing open first makes each request load the scene only once.
		if (open) {
			open = false;
			SceneManager.LoadScene ("transformer");
		}
	
	}

	public void SetOpen(bool m_open,bool m_reload){
		open = m_open;
	}

}
