/*
 * Holds one troll's name, achievement id and sound path, plus a sprite and audio clip assigned
 * later; the sound path is built from the name.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class Troll
    {
        public string Name { get; set; }
        public string AchievementId { get; set; }
        public string SoundPath { get; set; }
        public Sprite Sprite { get; set; }
        public AudioClip AudioClip { get; set; }

        public Troll(string name, string achievementId)
        {
            Name = name;
            AchievementId = achievementId;
            SoundPath = string.Format(BirdController.TROLL_SOUND_FORMAT, Name);
        }
    }
}
