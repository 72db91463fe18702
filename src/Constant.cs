/*
 * Keeps one scene-surviving instance that other scripts reach through the static instance field,
 * and forwards calls to the current Android activity over the Unity JNI bridge. Each bridge call
 * looks up the UnityPlayer class's currentActivity and invokes a Java method by name. The getters
 * also store the returned value in the matching public field. Menu and gameplay scripts write
 * mode, chooseLevel and petrolNum here and read them back after scene changes.
 */
using UnityEngine;

public class Constant : MonoBehaviour {

	public static Constant instance;
	public int nStatus;
	public int chooseLevel;
	public int mode;//0 正常 1 无尽
	public float petrolNum;
	public bool bReward=true;
	public bool bOrder=true;
	public string sChannel="none";//注意java  获取sChanel 还没有执行  会返回default
	/// <summary>
	/// Only the first instance registers and survives scene loads; a later copy leaves instance
	/// pointing at the first.
	/// </summary>
	void Awake(){
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
			Debug.Log ("Constant Start");
		}
	}
		
	/// <summary>
	/// The activity is looked up afresh on every call, and AndroidJavaClass works only in an
	/// Android player.
	/// </summary>
	public AndroidJavaObject getAndroidJo(){
		AndroidJavaClass ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
		return jo;
	}

	public void androidJni(string name)
	{
		AndroidJavaObject jo = getAndroidJo ();
		jo.Call (name);
	}

	public int getStatus(){
		nStatus = getAndroidJo ().Call<int>("getStatus");
		return nStatus;
	}

	public bool getReward(){
		bReward = getAndroidJo ().Call<bool>("getReward");
		return bReward;
	}

	public bool getOrder(){
		bOrder = getAndroidJo ().Call<bool>("getOrder");
		return bOrder;
	}

	public string getChannel(){
		sChannel = getAndroidJo ().Call<string>("getChannel");
		return sChannel;
	}

	public void openInsert(){
		androidJni ("openInsert");
	}

	public void openBanner(){
		androidJni ("openBanner");
	}

	public void destroyBanner(){
		androidJni ("destroyBanner");
	}

	/// <summary>
	/// Passes num through to the Java openVideo method; the callers shown use 0 and 1.
	/// </summary>
	public void openVideo(int num){
		AndroidJavaObject jo = getAndroidJo ();
		jo.Call("openVideo",num);
	}

	public void exit(){
		androidJni ("exit");
	}

	public void pay(int num){
		getAndroidJo ().Call ("pay",num);
	}
		
	public void gameOver(){
		androidJni ("gameOver");
	}

	public void changeState(int num){
		Debug.Log ("changeState"+num);
		getAndroidJo ().Call ("changeState",num);
	}
	public void setScene(int num){
		getAndroidJo ().Call ("setScene",num);
	}

	public void moreGame(){
		androidJni ("moreGame");
	}

	public void clickYS(){
		androidJni ("clickYS");
	}
}
