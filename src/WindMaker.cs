/*
 * Produces a global wind value from a sine of real time with a period of 10π seconds, scaling its
 * positive and negative halves by separate amplitudes. Whenever the wave turns from rising to
 * falling or back, the amplitude for the coming half is drawn again. While the camera's x is below
 * 55, it also tilts a transform and speeds up an idle animation by the wind's strength.
 */
using UnityEngine;

public class WindMaker : MonoBehaviour
{
    public Transform polse1;
    public Camera MainCamera;
    public Transform anim;

    // Private memeber data
    private float lastWind;
    private float negativeMax = 1.3f;
    private float positiveMax = 1.3f;
    private bool rising = true;
    /// <summary>
    /// Static so that Wind() and other components can read it without a reference; the last
    /// instance to run FixedUpdate sets it.
    /// </summary>
    public static float wind = 0;

    void Start()
    {
        randomize();
    }

    void FixedUpdate()
    {
        float sinValue = Mathf.Sin(Time.realtimeSinceStartup / 5);
        if (sinValue > 0)
        {
            wind = positiveMax * sinValue;
        }
        else
        {
            wind = negativeMax * sinValue;
        }

        if (rising)
        {
            if (lastWind > wind)
            {
                rising = false;
                randomize();
            }
        }
        else
        {
            if (lastWind < wind)
            {
                rising = true;
                randomize();
            }
        }
        lastWind = wind;
        if (MainCamera.transform.position.x < 55)
        {
            Quaternion rotation = Quaternion.AngleAxis(wind * 60, new Vector3(0, 0, 1));
            polse1.rotation = rotation;
            // Example: wind 1.0 gives a 60° tilt about z and an animation speed of 0.8; calm wind
            // gives speed 0.3.
            anim.animation["idle"].speed = 0.3f + 0.5f * Mathf.Abs(wind);
        }
    }

    public static float Wind()
    {
        return wind;
    }

    private void randomize()
    {
        if (rising)
        {
            // Random.value lies in [0, 1], so the amplitude lands in [0.6, 1.3].
            positiveMax = Random.value * 0.7f + 0.6f;
        }
        else
        {
            negativeMax = Random.value * 0.7f + 0.6f;
        }
    }
}
