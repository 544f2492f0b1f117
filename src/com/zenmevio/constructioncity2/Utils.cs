/*
 * Static helpers that scale sprites to fill the main orthographic camera's view, load prefabs from
 * Resources under a prefabs folder, and store bools and Vector3 values in PlayerPrefs as ints and
 * comma-joined strings.
 */
using UnityEngine;
using System.Globalization;
using TMPro;
using System;

namespace com.zenmevio.constructioncity2 {
    public static class Utils
    {
        public static void setAlpha(SpriteRenderer spriteRenderer, Color tempColor, float alpha) {
            // Color is a struct, so the renderer's color is copied, only its alpha is changed, and
            // the whole value is written back.
            tempColor = spriteRenderer.color;
            tempColor.a = alpha;
            spriteRenderer.color = tempColor;
        }
        public static void ResizeSpriteWidthToScreen(SpriteRenderer sr)
        {
            float worldScreenHeight = Camera.main.orthographicSize * 2f;
            // Visible height is twice the orthographic size, and width follows the screen aspect;
            // for example, size 5 at 1920x1080 gives 10 by about 17.78 units.
            float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
            Vector3 scale = sr.transform.localScale;
            // A sprite 2 units wide would then get a scale.x of about 8.89, while y keeps its
            // current value.
            scale.x = worldScreenWidth / sr.sprite.bounds.size.x;
            scale.z = 0f;
            sr.transform.localScale = scale;
        }
        public static void ResizeSpriteToScreen(SpriteRenderer sr)
        {
            float worldScreenHeight = Camera.main.orthographicSize * 2f;
            float worldScreenWidth  = worldScreenHeight / Screen.height * Screen.width;
            sr.transform.localScale = new Vector3(worldScreenWidth  / sr.sprite.bounds.size.x,
                                                  worldScreenHeight / sr.sprite.bounds.size.y,
                                                  0);
        }
        public static GameObject getPrefabFromResources(string subFolder, string prefabName) {
            return Resources.Load("prefabs/" + subFolder + "/" + prefabName) as GameObject;
        }
        public static GameObject getPrefabFromResources(string prefabName)
        {
            return Resources.Load("prefabs/" + prefabName) as GameObject;
        }
        public static void setPrefsBool(string key, bool state) {
            if (state) {
                PlayerPrefs.SetInt(key, 1);
            }
            else {
                PlayerPrefs.SetInt(key, 0);
            }
        }

        public static bool getPrefsBool(string key, int defaultValue) {
            // Only a stored 1 reads as true, so pass 1 as the default to get true for a missing
            // key.
            return PlayerPrefs.GetInt(key, defaultValue) == 1;
        }

		public static void setPrefsVector3(string key, Vector3 value)
		{
			// Invariant culture keeps the decimal point a dot, so the comma stays a clean
			// separator when the string is split and parsed.
			PlayerPrefs.SetString(key, value.x.ToString(CultureInfo.InvariantCulture) + "," + value.y.ToString(CultureInfo.InvariantCulture) + "," + value.z.ToString(CultureInfo.InvariantCulture));
		}

		public static Vector3 getPrefsVector3(string key, Vector3 defaultValue)
		{
			string[] values = PlayerPrefs.GetString(key, defaultValue.x.ToString(CultureInfo.InvariantCulture) + "," + defaultValue.y.ToString(CultureInfo.InvariantCulture) + "," + defaultValue.z.ToString(CultureInfo.InvariantCulture)).Split(',');
			return new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
		}
	}
}
