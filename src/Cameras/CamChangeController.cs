/*
 * Each ChangeCam call turns off the active camera and turns on the next, wrapping around to the
 * first.
 */
using UnityEngine;

namespace Cameras {
	public
	class CamChangeController:MonoBehaviour {
		[SerializeField] GameObject[] cams;
		int i;

		public void ChangeCam() {
			cams[i].SetActive(false);
			i++;
			if(i==cams.Length){
				i=0;
			}
			cams[i].SetActive(true);
		}
	}
}
