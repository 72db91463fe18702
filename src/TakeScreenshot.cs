/*
 * Saves a numbered PNG on F9, raising the count until no file with that name exists.
 */
using UnityEngine;
using System.IO;



public class TakeScreenshot : MonoBehaviour {
	
	private int screenshotCount = 0;
	
	void Update () {
		if (Input.GetKeyDown ("f9")){
			string name;
			do{
				screenshotCount++;
				name = "screenshot" + screenshotCount + ".png";
			}while(File.Exists(name));
			
			Application.CaptureScreenshot(name);			
		}
	}
}
