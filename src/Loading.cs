/*
 * Pulses the alpha of this object's Text between about 0.2 and 1, stepping it by 0.02 each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private Text loadingText;
    private int i = 1;

    // Use this for initialization
    void Start()
    {
        loadingText = GetComponent<Text>();

        StartCoroutine(Anim());
    }

    IEnumerator Anim() {
        // i only ever becomes 1 or -1, so the loop never ends while the object lives; one sweep
        // from 0.2 to 1 takes about 40 frames.
        while (i != 0) {
            yield return new WaitForEndOfFrame();
            Color textColor = loadingText.color;
            if (textColor.a >= 1f) {
                i = -1;
            } else if (textColor.a <= 0.2f) {
                i = 1;
            }
            textColor.a += i * 0.02f;
            loadingText.color = textColor;
        }
    }
}
