using UnityEngine;

/// <summary>
/// Asks the store's rating prompt. AdManager.AppRated is the prompt's callback and stores
/// "RaterShown" = 1, after which no prompt is shown again.
/// </summary>
public static class RatingManager
{
    public static bool hasRatedThisSession;

    public static void Init()
    {
        hasRatedThisSession = false;
    }

    /// <summary>
    /// Shows the prompt unless the game was rated; returns whether it was shown.
    /// </summary>
    public static bool Show()
    {
        if (PlayerPrefs.GetInt("RaterShown", 0) == 1)
        {
            return false;
        }
        RatingAndroid.ShowRatingPrompt();
        hasRatedThisSession = true;
        return true;
    }
}
