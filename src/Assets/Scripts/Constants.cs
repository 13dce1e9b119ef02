/*
 * Shared names and formats. The scene names are what AdUtils compares against the current scene.
 * The prefs keys name PlayerPrefs-style entries, and the format strings build score text and share
 * links. The static strings, unlike the consts, can be reassigned at runtime, and
 * ANDROID_PLAY_STORE_URL starts null.
 */
namespace Assets.Scripts
{
    public class Constants
    {
        public const string START_SCENE_NAME = "Start";
        public const string GAME_SCENE_NAME = "Climb";
        public const string INSTRUCTIONS_SCENE_NAME = "Instructions";
        public const string GAMEOVER_SCENE_NAME = "GameOver";
        public const string AD_INITIALIZER_SCENE_NAME = "AdInitialize";
		public static string HIGH_SCORE_PREFS_KEY = "_TRETsd123aze31";
		public static string DEFEATED_TROLLS_PREFS_KEY = "_12dAdssd11daz";
		public static string TUTORIAL_DISABLED_FLAG_PREFS_KEY = "_TutorialDisabled";
        public static string MUTE_PREFS_KEY = "Mute";

        public static string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
        public static string ANDROID_PLAY_STORE_URL;
        /// <summary>
        /// Fields are separated by '|', in the order score, left attacker, right attacker.
        /// </summary>
        public static string HIGH_SCORE_URL_PARAM_FORMAT = "score={0}|leftattacker={1}|rightattacker={2}";
        public static string HIGH_SCORE_URL_FORMAT = "http://games.example/iceclimb/share/?u={0}";
        public static string ANDROID_AMAZON_PLAY_STORE_URL = "http://www.amazon.com/gp/mas/dl/android?p=com.example.iceclimb";
        public static string ANDROID_GOOGLE_PLAY_STORE_URL = "https://play.google.com/store/apps/details?id=com.example.iceclimb";
        public static string ITUNES_APP_STORE_URL = "https://itunes.apple.com/app/idYOUR_ITUNES_APP_ID";

        public static string LEADBOLT_ANDROID_BANNER_AD_UNIT_ID = "YOUR_LEADBOLT_ANDROID_AD_UNIT_ID";
        public static string ADMOB_ANDROID_BANNER_AD_UNIT_ID = "YOUR_ADMOB_ANDROID_BANNER_AD_UNIT_ID";
        public static string ADMOB_IOS_BANNER_AD_UNIT_ID = "YOUR_ADMOB_IOS_BANNER_AD_UNIT_ID";
        /// <summary>
        /// Appends an apostrophe to the count, so 42 becomes "42'".
        /// </summary>
        public static string SCORE_STRING_FORMAT = "{0}'";
    }
}
