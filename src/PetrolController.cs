/*
 * Drains fuel from the GUIBarScript on the same object while the player drives, and handles an
 * empty tank and two reward-video refills. Update drains at different rates depending on isItHel,
 * which ChangePlayer toggles. At zero it shows reklamPanel, blocks input and calls changeState(3)
 * every frame. The starting value is kept in the static petrolNum so a refill can restore it.
 */
using UnityEngine;
using CnControls;

public class PetrolController : MonoBehaviour {

	private GUIBarScript petrol;
	[SerializeField]
	private HelicopterController helContr;
	[SerializeField]
	private Transformer trans;
	[SerializeField]
	private GameObject reklamPanel;

	private bool isItHel = true;
	private float value = 0.01f;

	public static float petrolNum=0;
	public bool bReward;
	[SerializeField]
	private GameObject FullHp;

	public int nChangePlayerNum=-1;

	[SerializeField]
	private GameObject FullHpBtn;

	void Awake(){
		bReward = Constant.instance.getReward ();
	}

	void Start () {
		petrol = gameObject.GetComponent<GUIBarScript>();
		petrolNum = petrol.Value;//当前燃料 

		if (bReward) {
			FullHpBtn.SetActive (true);
		}else{
			FullHpBtn.SetActive (false);
		}

	}


	/// <summary>
	/// Limits the one-third prompt to a single showing per scene instance.
	/// </summary>
	bool isCanOpen=true;
	// Update is called once per frame
	void Update () {

		//游戏运行消耗燃料
		if (isItHel) {//操作直升机
			if(helContr.EngineForce != 0f){
				// Summed over frames this removes 1 per 100 seconds of engine use, so a full bar
				// lasts 100 seconds; the transformer branch drains twice as fast.
				petrol.Value -= Time.deltaTime/100f;//使用燃料
				Constant.instance.petrolNum = petrol.Value;
			}
		}else{
			if (CnInputManager.GetAxis("Vertical") > 0f) {
				petrol.Value -= Time.deltaTime/50f;//使用燃料
				Constant.instance.petrolNum = petrol.Value;
			}
		}
		//燃料为0
		if (petrol.Value <= 0f) {
			reklamPanel.SetActive (true);//显示广告
			BlockUser ();//燃料为空后 不能操纵
			Debug.Log ("insert 游戏结束");

			Constant.instance.changeState (3);


		}

		// With a start value of 0.9 the prompt opens once the bar reaches 0.3, and time stays
		// stopped until getFullHp or closeFullHp sets timeScale back to 1.
		if (bReward && petrol.Value <= petrolNum / 3&& isCanOpen) {
			Debug.Log ("video 还有剩余30%");
			isCanOpen = false;
			openFullHp ();
			Time.timeScale = 0;
		}
	}

	//不能操作飞机
	public void BlockUser (){
		helContr.V = -3f;
		trans.V = -1f;
	}

	public void ChangePlayer(){
		Debug.Log ("ChangePlayer");
		isItHel = !isItHel;
		nChangePlayerNum++;
		if (nChangePlayerNum%2==0) {
			Debug.Log ("insert 换了");
		} else {
			Debug.Log ("video 换了");
		}
	}

	public void FullCistern(){//补满水
		petrol.Value = 1f;
		helContr.V = 0f;
		trans.V = 0f;
	}

	public void clickFullHp(){
		Constant.instance.openVideo (0);
	}

	public void getFullHp(){
		Time.timeScale = 1;
		petrol.Value = petrolNum;
		FullHp.SetActive (false);
	}

	public void closeFullHp(){
		Time.timeScale = 1;
		FullHp.SetActive (false);
		Debug.Log ("insert 关闭面板");
	}

	public void openFullHp(){
		if (bReward) {
			FullHp.SetActive (true);
			Constant.instance.changeState (0);
		}
	}

	public void clickFullHpBtn(){
		Constant.instance.openVideo (1);
	}

	public void getFullHp2(){
		petrol.Value = 1;
		FullHpBtn.SetActive (false);
		Invoke ("disPlayFullHpBtn",20);
	}

	public void disPlayFullHpBtn(){
		FullHpBtn.SetActive (true);

	}


}
