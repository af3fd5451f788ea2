using UnityEngine;

public static class Device {
    static private float uiRange;
    static private ScreenRatio screenAspect = ScreenRatio.RatioUnset;

    public static ScreenRatio ScreenAspect {
        get {
            // Computed on first access and then cached. Later changes in resolution or orientation
            // are not picked up.
            if (screenAspect == ScreenRatio.RatioUnset) {
                screenAspect = GetAspectRatio();
            }
            return screenAspect;
        }
    }

    /// <summary>
    /// Gets the screen aspect ratio corresponding to the device. This includes both the ratio and the the UI range for that ratio.
    /// </summary>
    /// <returns>The screen ratio of the device.</returns>
    private static ScreenRatio GetAspectRatio() {
        float width, height;
        // Orders the sides so the ratio is always long side over short side, which gives the same
        // result in portrait and landscape.
        if (Screen.width > Screen.height) {
            width		= Screen.width;
            height		= Screen.height;
        } else {
            height		= Screen.width;
            width		= Screen.height;
        }
        float ratio = width / height;
        ScreenRatio currentRatio = ScreenRatio.RatioUnset;
        // Example: 1920x1080 gives 1.78, so 16:9 with range 0.57. 2048x1536 gives 1.33, so 4:3
        // with range 0.76. Ratios below 1.32 fall to the 4:3 default.
        if (ratio >= 1.32f && ratio <= 1.49f) {
            currentRatio = ScreenRatio.Ratio43;
            uiRange = UIParams.limit43;
        } else if (ratio > 1.49f && ratio <= 1.59f) {
            currentRatio = ScreenRatio.Ratio32;
            uiRange = UIParams.limit32;
        } else if (ratio > 1.59f && ratio <= 1.74f) {
            currentRatio = ScreenRatio.Ratio1610;
            uiRange = UIParams.limit1610;
        } else if (ratio > 1.74f) {
            currentRatio = ScreenRatio.Ratio169;
            uiRange = UIParams.limit169;
        } else {// if aspect ratios do not match, default to 4:3
            currentRatio = ScreenRatio.Ratio43;
            uiRange = UIParams.limit43;
        }

        return currentRatio;
    }


    // The aspect range we want the UI to play nicely within
    public static float UIRange {
        get {
            // uiRange is nonzero after any GetAspectRatio call, so this runs at most once. It also
            // fills the ScreenAspect cache.
            if (uiRange == 0) { // Should only be 0 when fist called
                screenAspect = GetAspectRatio();
            }
            return uiRange;
        }
    }

    public static bool IsConnected() {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool SupportsShadows() {
        return SystemInfo.supportsShadows;
    }
}
