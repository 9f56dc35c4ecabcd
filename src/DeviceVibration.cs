/*
 * Turns a force value into a device vibration on iOS and Android and does nothing on other
 * platforms. On iOS the force picks one of three haptic impact strengths. On Android it is scaled
 * to an amplitude and passed to Vibrator.
 */
using ToolShed.Android.OS;
using UnityEngine;

public static class DeviceVibration
{
    public static void Vibrate(float force)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TriggerHaptic(force);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            TriggerAndroidVibration(force);
        }
    }

    private static void TriggerHaptic(float force)
    {
        iOSHapticFeedback.iOSFeedbackType hapticFeedbackType = iOSHapticFeedback.iOSFeedbackType.ImpactLight;

        // Below 0.33 gives light, below 0.66 gives medium, and anything else gives heavy. For
        // example, 0.5 gives medium and 1 gives heavy.
        if (force < 0.33f)
        {
            hapticFeedbackType = iOSHapticFeedback.iOSFeedbackType.ImpactLight;
        }
        else if (force < 0.66f)
        {
            hapticFeedbackType = iOSHapticFeedback.iOSFeedbackType.ImpactMedium;
        }
        else
        {
            hapticFeedbackType = iOSHapticFeedback.iOSFeedbackType.ImpactHeavy;
        }

        iOSHapticFeedback.Instance.Trigger(hapticFeedbackType);
    }

    private static void TriggerAndroidVibration(float force)
    {
        // A force of 1 gives 255 and 0.5 gives 128. Values outside 0 to 1 are passed on without
        // clamping.
        Vibrator.Vibrate(1, Mathf.RoundToInt(force * 255));
    }

}
