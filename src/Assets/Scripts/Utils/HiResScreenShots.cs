/*
 * Saves a screenshot when K is pressed or TakeHiResShot was called, to a fixed path named with the
 * configured size and the current time. Capture uses factor 2, twice the screen resolution, and resWidth and resHeight
 * affect only the name.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class HiResScreenShots : MonoBehaviour
    {
        public int resWidth = 1136;
        public int resHeight = 640;

        private bool takeHiResShot = false;

        public static string ScreenShotName(int width, int height)
        {
            // Timestamps are to the second, so two shots within one second share a file name.
            return string.Format("C:\\Users\\Calrarel\\Documents\\Work\\IceClimber\\Screens\\FromGame\\screen_{0}x{1}_{2}.png",
                                 width, height,
                                 DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
        }

        public void TakeHiResShot()
        {
            takeHiResShot = true;
        }

        void LateUpdate()
        {
            if (takeHiResShot || Input.GetKeyDown("k"))
            {
                takeHiResShot = false;
                var filename = ScreenShotName(resWidth, resHeight);
                Debug.Log("Screenshot captured: " + filename);
                Application.CaptureScreenshot(filename, 2);
            }
        }
    }
}
