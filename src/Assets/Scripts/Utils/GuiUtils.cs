/*
 * Draws GUI labels and buttons pinned next to a world object and must be called from OnGUI. Both
 * methods scale GUI.matrix from a fixed 1136x640 design size to the real screen. They convert the
 * object's position plus an offset to a screen point and place a rectangle there. Afterwards they
 * restore the previous matrix.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class GuiUtils
    {
        private static float originalWidth = 1136;  // design width for label
        private static float originalHeight = 640;   // design height for label
        private static Vector3 defaultOffset = new Vector3();

        public static void DrawTextAdjacent(Transform gameObjectTransform, string text, float width, float height, GUIStyle style, Vector3 offset)
        {
            var guiMatrix = GUI.matrix;
            Vector3 scale;
            // On a 2272x1280 screen the scale is 2 on both axes, so a 60x32 rect draws as 120x64
            // pixels.
            scale.x = Screen.width / originalWidth;
            scale.y = Screen.height / originalHeight;
            scale.z = 1.0f;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

            var point = Camera.main.WorldToScreenPoint(gameObjectTransform.position + offset);
            var guiPoint = GUIUtility.ScreenToGUIPoint(point);
            // Screen points grow upward while GUI y grows downward, hence the subtraction from the
            // height.
            var area = new Rect(guiPoint.x, originalHeight - guiPoint.y, width, height);
            GUI.Label(area, text, style);
            // Restored so later GUI calls are not drawn with this scale.
            GUI.matrix = guiMatrix;
        }

        public static bool CreateGUIButtonAdjacent(Transform gameObjectTransform, float width, float height, Vector3 offset, string text)
        {
            var guiMatrix = GUI.matrix;
            Vector3 scale;
            scale.x = Screen.width / originalWidth;
            scale.y = Screen.height / originalHeight;
            scale.z = 1.0f;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

            var point = Camera.main.WorldToScreenPoint(gameObjectTransform.position + offset);
            var guiPoint = GUIUtility.ScreenToGUIPoint(point);
            var area = new Rect(guiPoint.x, originalHeight - guiPoint.y, width, height);
            // True only on the GUI event in which the button is clicked.
            var result = GUI.Button(area, text);
            GUI.matrix = guiMatrix;
            return result;
        }
    }
}
