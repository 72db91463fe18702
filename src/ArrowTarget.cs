/*
 * Keeps this object turned toward the current rescue target and searches the scene for one
 * whenever none is set. Update calls setTarget and does not aim on that frame. Once a target is
 * found, every later frame turns the object toward it.
 */
using UnityEngine;

public class ArrowTarget : MonoBehaviour {

	Transform target;
	public Transform self;
	public float direction;
	public Vector3 u;

	float showWidth;
	float showHeight;

	Quaternion originRot;
	float devValue = 10.0f;

	void Start () {
		originRot = this.transform.rotation;

	}

	void Update () {
		if (target == null) {
			setTarget ();
			return;
		}
		this.transform.LookAt (target.position);
	}

	//方法1
	void setTarget()
	{
		// Mode 0 scans HumanPositions without breaking, so the last active child wins: with
		// children 1 and 3 active, the target is child 3.
		if (Constant.instance.mode == 0) {
			Transform trans = GameObject.Find ("HumanPositions").gameObject.transform;

			int num = trans.childCount;
			Debug.Log (num);
			//遍历所有子物体
			for (int i = 0; i < num; i++) {
				GameObject obj = trans.GetChild (i).gameObject;
				if (obj.active) {
					//找到当前目标物体
					target = obj.transform;
					Debug.Log ("找到目标 a");
				}
			}

		} else {
			
			Transform trans = GameObject.Find ("newHumanPositions").gameObject.transform;

			int num = trans.childCount;
			Debug.Log (num);
			//遍历所有子物体
			for (int ii = 0; ii < num; ii++) {
				GameObject obj = trans.GetChild (ii).gameObject;
				if (obj.active) {
					int num2 = obj.transform.childCount;
					//遍历所有子物体
					for (int i = 0; i < num2; i++) {
						GameObject objm = obj.transform.GetChild (i).gameObject;
						if (objm) {
							//找到当前目标物体
							target = objm.transform;
							Debug.Log ("找到目标 b");
							break;
						}
					}
				}
			}
		}


	}
}
