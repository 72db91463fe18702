/*
 * Flies the helicopter. V is the throttle command of the Gas and Brake buttons: each physics step
 * EngineForce follows it between 0 and maxEngineForce and lifts the body, while the joystick turns
 * it (Horizontal) and moves it forward (Vertical).
 */
using UnityEngine;
using CnControls;

public class HelicopterController : MonoBehaviour
{
    [SerializeField] private float maxEngineForce = 30f;
    [SerializeField] private float forwardSpeed = 10f;
    [SerializeField] private float turnSpeed = 60f;
    private Rigidbody m_Rigidbody;

    public float V { get; set; }
    public float EngineForce { get; set; }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        EngineForce = Mathf.Clamp(EngineForce + V * 0.2f, 0f, maxEngineForce);
        m_Rigidbody.AddForce(Vector3.up * EngineForce);

        transform.Rotate(new Vector3(0f, CnInputManager.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0f));
        transform.position += transform.forward * CnInputManager.GetAxis("Vertical") * forwardSpeed * Time.deltaTime;
    }
}
