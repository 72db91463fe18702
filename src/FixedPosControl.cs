/*
 * Rescues the person waiting at this spot when an object tagged Hel or Transformer touches it, and
 * reports the rescue to the GameController.
 */
using UnityEngine;

public class FixedPosControl : MonoBehaviour {

	
	void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.tag != "Hel" && collider.gameObject.tag != "Transformer"){
            return;
        }
        
        // Once Man is detached it can no longer be found, so a later touch throws here and is
        // caught, and each rescue counts only once.
        try {
            GameObject man = transform.Find("Man").gameObject;
            man.transform.SetParent(null);
            man.gameObject.SetActive(true);
            man.GetComponent<ManControl>().WentOrStay(1f);
            Destroy(man, 3.0f);            
            transform.GetChild(0).gameObject.SetActive(false);
            FindObjectOfType<GameController>().AddSavedPeople();
            Debug.Log("FixedPosControl"); 
        } catch { 
        }        
    }
}
