/*
 * Refills the linked petrol bar to full whenever an object tagged Hel or Transformer enters this
 * trigger.
 */
using UnityEngine;

public class FillingController : MonoBehaviour
{
    [SerializeField] private GUIBarScript petrol;      

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Hel" || col.gameObject.tag == "Transformer") {            
             
            petrol.Value = 1;
        }

    }
}
