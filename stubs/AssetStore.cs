// Stand-ins for the asset-store code that src/ calls, written from its callers: the tweening
// library (LeanTween), the car controller's settings asset (RCC_Settings) and a camera screen
// effect (CameraFilterPack_AAA_WaterDrop).
using UnityEngine;

/// <summary>Eases an object's localScale.x over game time; a new call on the object takes over.</summary>
public class LeanTween : MonoBehaviour
{
    float from, to, time, elapsed;

    public static void scaleX(GameObject gameObject, float to, float time)
    {
        var tween = gameObject.GetComponent<LeanTween>() ?? gameObject.AddComponent<LeanTween>();
        tween.from = gameObject.transform.localScale.x;
        tween.to = to;
        tween.time = time;
        tween.elapsed = 0;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        var scale = transform.localScale;
        scale.x = Mathf.Lerp(from, to, elapsed / time);
        transform.localScale = scale;
    }
}

/// <summary>Holds the steering flags; nothing here steers a car.</summary>
public class RCC_Settings
{
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}

/// <summary>Draws nothing; it is only enabled or not.</summary>
public class CameraFilterPack_AAA_WaterDrop : MonoBehaviour { }
