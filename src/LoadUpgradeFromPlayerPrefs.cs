/*
 * Applies the stored upgrade levels of the current car model to its CarControl once on start, each
 * level adding one percent. Top speed scales forward grip, handling scales sideways grip and grip
 * range, and acceleration scales motorPerformancePeak.
 */
using UnityEngine;

public class LoadUpgradeFromPlayerPrefs : MonoBehaviour {
    void Start()
    {
        CarControl carControl = GetComponent<CarControl>();

        string modelName = PlayerPrefsWrapper.GetString("car_body_model");

        int topSpeed = PlayerPrefsWrapper.GetInt("Upgrade_" + modelName + "_TopSpeed", 0);
        int acceleration = PlayerPrefsWrapper.GetInt("Upgrade_" + modelName + "_Acceleration", 0);
        int handling = PlayerPrefsWrapper.GetInt("Upgrade_" + modelName + "_Handling", 0);

        // Level 10 multiplies a value by 1.1, and level 0 leaves it unchanged.
        carControl.ForwardWheelFriction.grip = carControl.ForwardWheelFriction.grip * (1 + (topSpeed * 0.01f));
        carControl.SidewaysWheelFriction.grip = carControl.SidewaysWheelFriction.grip * (1 + (handling * 0.01f));
        carControl.SidewaysWheelFriction.gripRange = carControl.SidewaysWheelFriction.gripRange * (1 + (handling * 0.01f));

        carControl.motorPerformancePeak = carControl.motorPerformancePeak * (1 + (acceleration * 0.01f));

    }
}
