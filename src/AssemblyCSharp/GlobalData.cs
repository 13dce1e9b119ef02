/*
 * Holds game-wide state in static members and keeps player progress in PlayerPrefs. The static
 * constructor runs before any static member is first used. It picks the store URL from the build
 * type, preloads shared assets into one cache, builds the troll table, and attaches each troll's
 * sprite and sound. AddDefeatedTroll records a troll both in the persisted name list and in
 * NewDefeatedTrolls, and ReportDefeatedTrollAchievements later drains that pending list as reports
 * succeed. SetHighScoreIfHigher stores the best score in encoded form, and HighScore decodes it on
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Models;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace AssemblyCSharp
{
    public static class GlobalData
    {
        public static bool HasPlayedOnce;
        public static int lastScore;
        public static bool NewHighScore;
        public static ResourceCache ResourceCache;
        public static ResourceCache TrollResourceCache;
        public static bool NewTrollSpotted;
        public static GenericDictionary<string, Troll> TrollMap;

        /// <summary>
        /// Trolls defeated for the first time whose achievements have not yet been reported
        /// successfully; entries are removed by a successful report or by ClearDefeatedTrolls.
        /// </summary>
        public static List<Troll> NewDefeatedTrolls = new List<Troll>();
        public static List<GameObjectTransitionInfo> LastAttackers = new List<GameObjectTransitionInfo>();
        public static GenericDictionary<string, GameObjectTransitionInfo> TransitionBucket;
        /// <summary>
        /// Field initializers run before the static constructor body, so this value is already set
        /// when the constructor chooses the store URL below.
        /// </summary>
        public static AndroidBuildTypes AndroidBuildType = AndroidBuildTypes.GOOGLE_PLAY;
        public static GameObjectWrapper ButtonAudioSource;
        public static GameObjectWrapper BirdAudioSource;
		
		
		static GlobalData ()
		{
		    ResourceCache = new ResourceCache();
            TrollResourceCache = new ResourceCache();
		    // With NONE, neither branch runs and ANDROID_PLAY_STORE_URL keeps whatever value
		    // Constants gives it.
		    if (AndroidBuildType == AndroidBuildTypes.GOOGLE_PLAY)
		    {
		        Constants.ANDROID_PLAY_STORE_URL = Constants.ANDROID_GOOGLE_PLAY_STORE_URL;
		    }
		    else if (AndroidBuildType == AndroidBuildTypes.AMAZON)
		    {
                Constants.ANDROID_PLAY_STORE_URL = Constants.ANDROID_AMAZON_PLAY_STORE_URL;    
		    }

            ResourceCache.Cache(new string[] {
                "Fonts/Minecraftia-Regular",
                "Fonts/small_bold_pixel-7",
                "Sounds/ButtonPress",
                "Sounds/IcePick",
                "Sounds/Caw",
                "Sounds/Dead",
                "Sounds/ButtonError",
                "Prefabs/LeadboltController",
                "Prefabs/iAdController",
                "Prefabs/buttonAudioSource"
            });

		    // Every sprite sliced from the sheet is loaded at once; the loop below matches trolls
		    // to these sprites by name.
		    var trollSprites = Resources.LoadAll<Sprite>("Sprites/troll/troll_sprite_sheet");
            // Keys equal each Troll's Name, so lookups by name and the sprite match below use the
            // same string; as a sorted dictionary, Values enumerates in key order, not in this
            // listing order.
            TrollMap = new GenericDictionary<string, Troll> { 
                { "ninja", new Troll("ninja", "YOUR_ACHIEVEMENT_ID_01") }, 
                { "birthdaycake", new Troll("birthdaycake", "YOUR_ACHIEVEMENT_ID_02") }, 
                { "house", new Troll("house", "YOUR_ACHIEVEMENT_ID_03") }, 
                { "goat", new Troll("goat", "YOUR_ACHIEVEMENT_ID_04") }, 
                { "elephant", new Troll("elephant", "YOUR_ACHIEVEMENT_ID_05") }, 
                { "television", new Troll("television", "YOUR_ACHIEVEMENT_ID_06") }, 
                { "sodacan", new Troll("sodacan", "YOUR_ACHIEVEMENT_ID_07") }, 
                { "rubberduck", new Troll("rubberduck", "YOUR_ACHIEVEMENT_ID_08") }, 
                { "rescuechopper", new Troll("rescuechopper", "YOUR_ACHIEVEMENT_ID_09") }, 
                { "cellphone", new Troll("cellphone", "YOUR_ACHIEVEMENT_ID_10") },
                { "basketball", new Troll("basketball", "YOUR_ACHIEVEMENT_ID_11") }, 
                { "8ball", new Troll("8ball", "YOUR_ACHIEVEMENT_ID_12") }, 
                { "apple", new Troll("apple", "YOUR_ACHIEVEMENT_ID_13") }, 
                { "beehive", new Troll("beehive", "YOUR_ACHIEVEMENT_ID_14") }, 
                { "bicycle", new Troll("bicycle", "YOUR_ACHIEVEMENT_ID_15") }, 
                { "coffeemug", new Troll("coffeemug", "YOUR_ACHIEVEMENT_ID_16") }, 
                { "coin", new Troll("coin", "YOUR_ACHIEVEMENT_ID_17") }, 
                { "cursor", new Troll("cursor", "YOUR_ACHIEVEMENT_ID_18") }, 
                { "dinosaur", new Troll("dinosaur", "YOUR_ACHIEVEMENT_ID_19") }, 
                { "piano", new Troll("piano", "YOUR_ACHIEVEMENT_ID_20") }, 
                { "keyboard", new Troll("keyboard", "YOUR_ACHIEVEMENT_ID_21") }, 
                { "boxingglove", new Troll("boxingglove", "YOUR_ACHIEVEMENT_ID_22") }, 
                { "bubble", new Troll("bubble", "YOUR_ACHIEVEMENT_ID_23") }, 
                { "gong", new Troll("gong", "YOUR_ACHIEVEMENT_ID_24") }, 
                { "microphone", new Troll("microphone", "YOUR_ACHIEVEMENT_ID_25") }, 
                { "chicken", new Troll("chicken", "YOUR_ACHIEVEMENT_ID_26") },
                { "clock", new Troll("clock", "YOUR_ACHIEVEMENT_ID_27") },
                { "sneaker", new Troll("sneaker", "YOUR_ACHIEVEMENT_ID_28") }, 
                { "spaceship", new Troll("spaceship", "YOUR_ACHIEVEMENT_ID_29") }, 
                { "camera", new Troll("camera", "YOUR_ACHIEVEMENT_ID_30") }, 
                { "tissuebox", new Troll("tissuebox", "YOUR_ACHIEVEMENT_ID_31") }, 
                { "christmastree", new Troll("christmastree", "YOUR_ACHIEVEMENT_ID_32") }, 
                { "pencil", new Troll("pencil", "YOUR_ACHIEVEMENT_ID_33") }, 
                { "showertub", new Troll("showertub", "YOUR_ACHIEVEMENT_ID_34") }, 
                { "ducttape", new Troll("ducttape", "YOUR_ACHIEVEMENT_ID_35") }, 
                { "whistle", new Troll("whistle", "YOUR_ACHIEVEMENT_ID_36") }, 
                { "saltshaker", new Troll("saltshaker", "YOUR_ACHIEVEMENT_ID_37") }, 
                { "submarine", new Troll("submarine", "YOUR_ACHIEVEMENT_ID_38") }, 
                { "washingmachine", new Troll("washingmachine", "YOUR_ACHIEVEMENT_ID_39") },
		        { "lawnmower", new Troll("lawnmower", "YOUR_ACHIEVEMENT_ID_40") }
					
            };
		    foreach (var troll in TrollMap.Values)
		    {
		        // A troll with no sprite of the same name keeps a null Sprite and is left out of
		        // TrollResourceCache, but its sound is still cached.
		        var sprite = trollSprites.FirstOrDefault(t => t.name.Equals(troll.Name));
                if (sprite != null)
                {
                    TrollResourceCache.Add(sprite.name, sprite);
                    troll.Sprite = sprite;
                }
                // Caching comes before the clip lookup, which reads the same cache by the path
                // built in the Troll constructor.
                ResourceCache.Cache(troll.SoundPath);
                troll.AudioClip = ResourceCache.GetAudioClip(troll.SoundPath);
		    }
		}

        public static void ClearDefeatedTrolls()
        {
            NewDefeatedTrolls.Clear();
        }

        /// <summary>
        /// Reads the stored names, and only when the name is absent writes the whole array back and
        /// queues the troll, so defeating the same troll again queues nothing.
        /// </summary>
        public static void AddDefeatedTroll(Troll troll)
        {
            var defeatedTrollNames = DefeatedTrolls.ToList();
            if (!defeatedTrollNames.Contains(troll.Name))
            {
                defeatedTrollNames.Add(troll.Name);
                DefeatedTrolls = defeatedTrollNames.ToArray();
                NewDefeatedTrolls.Add(troll);
            }
        }

        /// <summary>
        /// Reports full progress for each pending achievement only when the local user is signed
        /// in; otherwise nothing happens and the pending list is kept for a later call.
        /// </summary>
        public static void ReportDefeatedTrollAchievements()
        {
            if (Social.localUser.authenticated == true && NewDefeatedTrolls != null && NewDefeatedTrolls.Count > 0)
            {
                // Looping over a separate id list keeps the enumeration apart from the RemoveAll
                // calls that the callbacks make on NewDefeatedTrolls.
                var allAchievementIds = NewDefeatedTrolls.Select(t => t.AchievementId).ToList();

                foreach (var id in allAchievementIds)
                {
                    Social.ReportProgress(id, 100d, (success) =>
                    {
                        if (success == true)
                        {
                            // Only a successful report removes the troll, so failed ones stay
                            // pending and are sent again on the next call.
                            NewDefeatedTrolls.RemoveAll(t => t.AchievementId.Equals(id));
                        }
                    });
                }
            }
        }
        
        /// <summary>
        /// Names of every troll ever defeated, stored as a string array under one prefs key; each
        /// set replaces the whole array.
        /// </summary>
        public static string[] DefeatedTrolls {
            get { return PlayerPrefsX.GetStringArray(Constants.DEFEATED_TROLLS_PREFS_KEY); }
            set { PlayerPrefsX.SetStringArray(Constants.DEFEATED_TROLLS_PREFS_KEY, value); }
        }

        /// <summary>
        /// Clears the persisted list only; trolls already queued in NewDefeatedTrolls stay there.
        /// </summary>
        public static void ResetDefeatedTrolls()
        {
            if (PlayerPrefs.HasKey(Constants.DEFEATED_TROLLS_PREFS_KEY))
            {
                PlayerPrefs.DeleteKey(Constants.DEFEATED_TROLLS_PREFS_KEY);
            }
        }

        public static string LastScoreString
        {
            get { return String.Format(Constants.SCORE_STRING_FORMAT, lastScore); }
        }
        
        /// <summary>
        /// The stored value is encoded, so it is decoded on read; with no saved key the result is
        /// 0.
        /// </summary>
        public static int HighScore 
		{ 
            get
            {
                if (PlayerPrefs.HasKey(Constants.HIGH_SCORE_PREFS_KEY))
                {
                    var highScore = PlayerPrefs.GetInt(Constants.HIGH_SCORE_PREFS_KEY);
                    return SecurityUtils.Decode(highScore);
                }
                return 0;
            }
        }

        public static string HighScoreString
        {
            get { return String.Format(Constants.SCORE_STRING_FORMAT, HighScore); }
        }

        public static bool TutorialDisabled
        {
            // Both flags read as false until first set.
            get { return PlayerPrefsX.GetBool(Constants.TUTORIAL_DISABLED_FLAG_PREFS_KEY, false); }
            set { PlayerPrefsX.SetBool(Constants.TUTORIAL_DISABLED_FLAG_PREFS_KEY, value); }
        }

        public static bool Mute
        {
            get { return PlayerPrefsX.GetBool(Constants.MUTE_PREFS_KEY, false); }
            set { PlayerPrefsX.SetBool(Constants.MUTE_PREFS_KEY, value); }
        }

        public static string CurrentSceneName { get; set; }

        public static void SetCurrentSceneName()
        {
            // Caches the loaded level's name; it keeps the old value until this is called again
            // after a scene change.
            CurrentSceneName = Application.loadedLevelName;
        }

        /// <summary>
        /// Always records score as lastScore, then saves it only if it is strictly greater than the
        /// decoded best. With a best of 12, a score of 12 changes nothing, while 13 is saved and
        /// sets NewHighScore, which this method only sets to true.
        /// </summary>
        public static void SetHighScoreIfHigher(int score)
        {
            lastScore = score;
            var currentHighScore = HighScore;
            if (score > currentHighScore)
            {
                PlayerPrefs.SetInt(Constants.HIGH_SCORE_PREFS_KEY, SecurityUtils.Encode(score));
                NewHighScore = true;
            }

            if (Social.localUser.authenticated == true)
            {
                // Reports the stored best, which can exceed the score just passed; the result of
                // the report is ignored.
                Social.ReportScore(HighScore, Constants.LEADERBOARD_ID, (success) =>
                {

                });
            }
        }

        /// <summary>
        /// Writes an encoded zero rather than deleting the key, so HighScore decodes the stored
        /// value instead of taking its no-key path.
        /// </summary>
        public static void ResetHighScore()
        {
            PlayerPrefs.SetInt(Constants.HIGH_SCORE_PREFS_KEY, SecurityUtils.Encode(0));
        }

        public enum AndroidBuildTypes {
            GOOGLE_PLAY,
            AMAZON,
            NONE
        }
	}
}
