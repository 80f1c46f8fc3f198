/*
 * Oscillates skybox exposure and ambient intensity with scaled time.
 */
using UnityEngine;

public class DayAndNight : MonoBehaviour
{
    float DayLength = 360;
    float DayFrequency; 
    float defaultExposure = 0.8f;
    float exposure;

    void Start()
    {
        // The cosine period is 720 seconds: exposure is 1.1 at time 0 and 0.5 at 360.
        DayFrequency = Mathf.PI / DayLength;
    }

    void Update()
    {

      
            exposure = defaultExposure + Mathf.Cos(Time.time * DayFrequency) * 0.3f;        

        
            RenderSettings.skybox.SetFloat("_Exposure", exposure);  
            RenderSettings.ambientIntensity = exposure;
        
    }
}
