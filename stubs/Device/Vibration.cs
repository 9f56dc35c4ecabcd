// Stand-ins for the device's vibration plug-ins (Android's Vibrator and the iOS haptic engine): each logs what
// it is asked to do.
using UnityEngine;

namespace ToolShed.Android.OS
{
    public static class Vibrator
    {
        public static void Vibrate(long milliseconds, int amplitude)
        {
            Debug.Log("[Vibrator] " + milliseconds + " ms at amplitude " + amplitude);
        }
    }
}

public class iOSHapticFeedback
{
    public enum iOSFeedbackType
    {
        ImpactLight,
        ImpactMedium,
        ImpactHeavy
    }

    public static iOSHapticFeedback Instance { get; } = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType feedbackType)
    {
        Debug.Log("[iOSHapticFeedback] " + feedbackType);
    }
}
