/// <summary>
/// Lists ad screen anchor positions; a second enum lists banner sizes and smart-banner
/// orientations.
/// </summary>
public enum AdMobAdPos {
    TopLeft,
    TopCenter,
    TopRight,
    Centered,
    BottomLeft,
    BottomCenter,
    BottomRight
}

public enum AdMobAdType {
    Phone320x50,
    Tablet300x250,
    Tablet468x60,
    Tablet728x90,
    SmartBannerPortrait,
    SmartBannerLandscape
}
