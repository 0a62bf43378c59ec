/*
 * Static helpers keep ad-related flags in PlayerPrefs and route splash, menu, level selection,
 * win, pause and save-me events to the show methods. SetSplashPreferences seeds the keys that the
 * win methods read, so each win method calls its show method once until the splash runs again.
 */
using UnityEngine;

namespace AddsHandlerReference
{
    public class AddsHandler : ScriptableObject
    {
        /// <summary>
        /// SaveMeAdds calls ShowInterstitial when this is true and ShowAddColony otherwise.
        /// </summary>
        static bool saveMeSwap = false;

        /// <summary>
        /// Each GamePauseAdds call flips this, so successive pauses go false, true, false.
        /// </summary>
        static bool addFlag = true;

        public static void SetSplashPreferences()
        {
            PlayerPrefs.SetInt("LevelCB", 0);
            PlayerPrefs.SetInt("CBGameOver", 0);
            PlayerPrefs.SetInt("ACGameOver", 0);
            PlayerPrefs.SetInt("AdColony", 0);

            PlayerPrefs.SetInt("GlobalRetry", 9999); // Retry Counter

            // Both win keys start at 1, so the first win after a splash passes each check once.
            PlayerPrefs.SetInt("CB1STWIN", 1);
            PlayerPrefs.SetInt("UnityAddOnWin", 1);

        }
        public static void ScreenNeverSleep()
        {
            // Keeps the display on.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        public static void ChacheChartBoost()
        {
        }
        public static void ShowBannerAdd()
        {
        }
        public static void DestroyBannerAdd()
        {
        }
        public static void ShowUnityAddVideo()
        {
        }
        public static void ShowInterstitial()
        {
        }
        public static void ShowAddColony()
        {
        }
        public static void ShowChartBoost()
        {
        }
        public static void LevelSelectionAddsSetup()
        {
            ChacheChartBoost();
            ShowChartBoost();
        }
        public static void MainMenuAddsSetup()
        {
            ShowUnityAddVideo();
            ChacheChartBoost();
            ShowBannerAdd();
        }
        public static void GameWinShowChartBoost()
        {
            // A missing key reads as 1, like a fresh splash; after one call it is 0 and later wins
            // skip ShowChartBoost.
            if (PlayerPrefs.GetInt("CB1STWIN", 1) == 1)
            {

                ShowChartBoost();
                PlayerPrefs.SetInt("CB1STWIN", 0);
            }
        }

        public static void GameWinNextAdds()
        {
            // Same one-shot rule as GameWinShowChartBoost, on its own key.
            if (PlayerPrefs.GetInt("UnityAddOnWin", 1) == 1)
            {
                ShowUnityAddVideo();
                PlayerPrefs.SetInt("UnityAddOnWin", 0);
            }
        }

        // ON SAVE ME

        public static void SaveMeAdds()
        {
            if (saveMeSwap == true)
            {
                ShowInterstitial();
            }
            else
            {
                ShowAddColony();
            }

        }

        public static void GamePauseAdds()
        {

            if (addFlag == true)
            {
                addFlag = false;
            }
            else
            {
                addFlag = true;
            }
        }

    }
}
