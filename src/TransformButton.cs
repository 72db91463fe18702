/*
 * Switches the player between the helicopter and the transformer and runs the pause panel.
 * TransformPlayer flips isHel. Going to the transformer, it places it just below the helicopter,
 * retargets the camera and swaps objects and buttons at once. Going back, it clears the robot's
 * opponent and waits 0.7 seconds in FromTransToHel before doing the reverse. Escape or the pause
 * button stops time until Back or MainUI restores it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransformButton : MonoBehaviour
{
	
	[SerializeField]
	private GameObject btnShoot;
	[SerializeField]
	private GameObject btnShootRocket;
	[SerializeField]
	private GameObject btnGas;
	[SerializeField]
	private GameObject btnBrake;
	[SerializeField]
	private Cameras.AutoCam m_AutoCam;
	[SerializeField]
	private GameObject transformer;
	[SerializeField]
	private GameObject hel;

	private Transform camPos;

	public GameObject Pause;

	private bool isHel = true;

	public void TransformPlayer(){

		isHel = !isHel;

		if (isHel) {
			StartCoroutine (FromTransToHel ());
			try{
				// FindObjectOfType returns null when no Robot exists, and the catch absorbs the
				// resulting exception.
				FindObjectOfType<Robot>().SetOpponent(null);
			}catch{
			}
		} else {

			transformer.transform.position=hel.transform.position+new Vector3(0f,-0.2f,0f);
			Vector3 helRot = hel.transform.rotation.eulerAngles;
			transformer.transform.rotation = Quaternion.Euler (0f, helRot.y, 0f);

			camPos = transformer.transform.Find ("CamPos");
			m_AutoCam.SetTarget (camPos);

			btnShoot.SetActive (!isHel);
			transformer.SetActive (!isHel);
			btnShootRocket.SetActive (isHel);
			btnGas.SetActive (isHel);
			btnBrake.SetActive (isHel);
			hel.SetActive (isHel);

			FindObjectOfType<GameController> ().isRobotAttacked = false;
		}
	}

	IEnumerator FromTransToHel(){
		yield return new WaitForSeconds (0.7f);
		// The helicopter reappears 4 units above the transformer with zero velocity and
		// EngineForce 15, keeping only the transformer's yaw.
		hel.GetComponent<Rigidbody>().velocity=Vector3.zero;
		hel.GetComponent<HelicopterController>().EngineForce = 15f;
		hel.transform.position=transformer.transform.position+new Vector3(0f,4f,0f);
		Vector3 transRot = transformer.transform.rotation.eulerAngles;
		hel.transform.rotation = Quaternion.Euler (0f, transRot.y, 0f);

		camPos = hel.transform.Find ("CamPos");
		m_AutoCam.SetTarget (camPos);


		btnShoot.SetActive (!isHel);
		transformer.SetActive (!isHel);
		btnShootRocket.SetActive (isHel);
		btnGas.SetActive (isHel);
		btnBrake.SetActive (isHel);
		hel.SetActive (isHel);
	}



	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ClickPause ();
		}
	}


	//use ui for pc
	public void ClickPause(){
		Pause.SetActive (true);//暂停面板
		Time.timeScale = 0f;

		Debug.Log ("insert 暂停");
		Constant.instance.changeState (0);
	}

	public void MainUI(){
		Pause.SetActive (false);
		Time.timeScale = 1;
		// timeScale carries across scene loads, so it must be reset first or the menu would start
		// paused.
		SceneManager.LoadScene ("menu");
	}

	public void Back(){
		Pause.SetActive (false);
		Time.timeScale = 1;

	}
}
