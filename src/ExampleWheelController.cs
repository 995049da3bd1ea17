/*
 * Spins a Rigidbody about its local x axis with the Up and Down arrows. Its spin rate is scaled,
 * clamped and passed to a material's _MotionAmount property.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ExampleWheelController : MonoBehaviour
{
    private static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised to 100 so that dividing by 100 in Update maps the full allowed spin to ±1.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // The Up arrow adds negative x spin, which this sign flip reads as positive. For example,
        // -40 rad/s gives 0.4, which is then clamped to 0.25.
        float angularVelocityNormalized = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount,
                Mathf.Clamp(angularVelocityNormalized, -0.25f, 0.25f));
        }
    }
}
