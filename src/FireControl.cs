/*
 * Fires a rocket on each shoot press, then refuses further shots until the Reload coroutine sets
 * isReady again after reloadTime seconds. Each rocket is created as a child so it can be placed in
 * local space, then detached and sent along the current forward direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireControl : MonoBehaviour
{
    [SerializeField] private GameObject rocketPref;
    [Header("Fire control settings")]
    [Tooltip("Loading time. (Sec)")]
    public float reloadTime = 2;
    private bool isReady = true;
    private float p = 1f;

    // Use this for initialization
    void Start() {        

    }
        
    IEnumerator Reload()
    {
        yield return new WaitForSeconds(reloadTime);
        isReady = true;
        yield break;
    }

    // Deactivation stops the Reload coroutine, so a reload cut short starts again here.
    void OnEnable()
    {
        if (!isReady) StartCoroutine("Reload");
    }

    public void ShootButtonDown()
    {


        
        if (isReady && gameObject.activeSelf)
        {            
            isReady = false;

            // p flips between 1 and 2 on each shot, so Mathf.Pow(-1, p) below gives -1 and then
            // +1, and the rocket's x offset alternates between -0.6 and 0.6.
            if (p == 1) {
                p = 2;
            } else {
                p = 1;
            }

            var direction = transform.forward;
            if (direction.magnitude > 1) {
                direction.Normalize();
            }            

            GameObject rocket = Instantiate(rocketPref, transform);
            rocket.transform.localPosition = new Vector3(0.6f * Mathf.Pow(-1, p), -0.128f, -0.427f);
            rocket.transform.rotation = transform.rotation;

            rocket.transform.parent = null;

            rocket.GetComponent<ShotController>().SetDirection(direction);
            
            StartCoroutine("Reload");
        }
    }
}
