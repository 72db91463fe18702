/*
 * While this UI button is held, the helicopter's V is 1, and releasing it sets V back to 0. At
 * Start the helicopter is found through its Hel tag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Car
{
    public class GasButtonController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Static, so every instance shares whichever controller was found last.
        /// </summary>
        private static HelicopterController helContr;
        // Use this for initialization
        void Start()
        {
            helContr = GameObject.FindGameObjectWithTag("Hel").GetComponent<HelicopterController>();
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            helContr.V = 1;
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            helContr.V = 0;
        }
    }
}
