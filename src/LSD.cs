/*
 * Switches a post-processing behaviour between a normal and an lsd profile. The active profile's
 * colour-grading hue is rotated every frame.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class LSD : MonoBehaviour
{

    [SerializeField]
    private PostProcessingProfile lsd;
    [SerializeField]
    private PostProcessingProfile normal;
    [SerializeField]
    private PostProcessingBehaviour behavior;

    // Use this for initialization
    void Start()
    {
        this.behavior.profile = normal;

        
    }

    public void enableLSD()
    {
        this.behavior.profile = lsd;
    }

    public void Update()
    {
        // The settings are copied, the hue shift is raised by 1, and the settings are assigned
        // back so the change takes effect.
        var colorGrading = this.behavior.profile.colorGrading.settings;
        colorGrading.basic.hueShift = this.behavior.profile.colorGrading.settings.basic.hueShift + 1f;
        this.behavior.profile.colorGrading.settings = colorGrading;
    }
}
