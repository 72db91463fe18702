/*
 * Sets up the main menu: it finds or creates the persistent Reklama object, shows the saved-people
 * count, and toggles channel-dependent buttons from the Android channel string. Button handlers
 * forward to Constant or Reklama, or load scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace menu{
	public class Menu : MonoBehaviour {

		private Reklama reklama;


		[SerializeField]
		private Text savedText;
		[SerializeField]
		private GameObject reklamaPref;
		private int savedPeople;
		public GameObject kf;
		public GameObject moreBtn;
		public GameObject ys;
		// Use this for initialization
		void Start () {
			// GameObject.Find returns null when nothing has that name, so the catch absorbs the
			// failed GetComponent call and a copy is made from reklamaPref; naming it Reklama lets
			// later menu loads find the copy that DontDestroyOnLoad keeps.
			try {
				reklama = GameObject.Find("Reklama").GetComponent<Reklama>() ;
			} catch {
			}
			if (reklama == null) {
				var newReklama = GameObject.Instantiate (reklamaPref);
				newReklama.name = "Reklama";
				reklama = newReklama.GetComponent<Reklama> ();
			}

			if (PlayerPrefs.HasKey ("savedPeople")) {
				savedPeople = PlayerPrefs.GetInt ("savedPeople");
			}

			try{
				savedText.text="拯救了" + savedPeople+" 人";
			}catch{

			}
			reklama.NewSceneOpened ();

			Constant.instance.changeState (1);//menu background play


			// Each check calls getChannel again, a separate call into Java every time.
			if(kf){
				kf.SetActive(Constant.instance.getChannel()=="none"? false:true);
			}
			if (ys) {
				ys.SetActive (Constant.instance.getChannel () == "none" ? false : true);
			}

			if(moreBtn){
				moreBtn.SetActive(Constant.instance.getChannel()=="oppo"? true:false);
			}

		}

		public void clickYS(){
			Constant.instance.clickYS ();
		}

		public void MainQuit(){
			Constant.instance.exit ();
		}

		public void PlayGame(){
			Invoke ("goNext", 2f);
		}
		void goNext(){
			Debug.Log ("选择模式");
				SceneManager.LoadScene ("chooseMode");
		}

		public void PlayThisGame() {
			try {
				reklama.SetOpen (true, false);
			} catch {

			}
		}
		public void OpenMarket(){
		}
		public void GoToMenu() {

			SceneManager.LoadScene ("menu");
		}

		public void moreGame(){
			Constant.instance.moreGame ();
		}
	}
}
