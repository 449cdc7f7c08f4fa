/*
 * Keeps one persistent key-to-text table built from "key|value" lines, first from the
 * default_localization resource and later merged with more text through Rewrite. UI code reads
 * strings through the indexers, optionally swapping placeholder substrings. Setting the language
 * only stores it in PlayerPrefs and raises a request event; a listener must pass new text to
 * Rewrite, which then raises OnLanguageChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace GrandSniperZombieShow
{
    public struct StringPair
    {
        public string Key;
        public string Value;

        public StringPair(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    public class Localization : MonoBehaviour
    {
        private static Localization _instanse;
        public UnityEvent OnLanguageChanged = new UnityEvent();
        public UnityEvent OnChangeLanguageRequest = new UnityEvent();
        private Dictionary<string, string> _dic = new Dictionary<string, string>();
        public const string DefaultLocalizationResourceFile = "default_localization";

        public static Localization Instanse
        {
            get
            {
                // On first access an instance already in the scene is reused, or else a
                // "[Localization]" object is made; either way the default file is loaded into it
                // and it survives scene loads.
                if (!_instanse)
                {
                    _instanse = FindObjectOfType<Localization>();
                    if (!_instanse)
                    {
                        var newObj = new GameObject("[Localization]");
                        _instanse = newObj.AddComponent<Localization>();
                    }

                    var localization = Resources.Load<TextAsset>(DefaultLocalizationResourceFile);
                    _instanse.Rewrite(localization.text);

                    DontDestroyOnLoad(_instanse.gameObject);
                }
                return _instanse;
            }
        }

        public SystemLanguage CurrenLanguage
        {
            get
            {
                // Falls back to the device language name; a stored name that is not a
                // SystemLanguage member makes Enum.Parse throw.
                var lang = PlayerPrefs.GetString("Language", Application.systemLanguage.ToString());
                return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), lang);
            }

            set
            {
                PlayerPrefs.SetString("Language", value.ToString());
                OnChangeLanguageRequest.Invoke();
            }
        }

        public void Rewrite(string csv)
        {
            if (String.IsNullOrEmpty(csv))
                return;
            // Lines of one character or less, lines starting with '#', and lines that do not split
            // into exactly two parts on '|' are ignored; e.g. "Menu.Play|Play" maps Menu.Play to
            // Play, while "a|b|c" is skipped. Existing keys are overwritten, others kept.
            var lines = csv.Replace("\r\n", "\n").Split('\n');
            foreach (var line in lines)
            {
                if (line.Length > 1 && line[0] != '#')
                {
                    var keyValue = line.Split('|');
                    if (keyValue.Length == 2)
                        _dic[keyValue[0]] = keyValue[1];
                }
            }
            // Raised even when no line was usable, but not for null or empty input.
            OnLanguageChanged.Invoke();
        }

        public string this[string key]
        {
            get
            {
                string value;
                if (_dic.TryGetValue(key, out value))
                {
                    return value;
                }

                // A missing key is logged and yields an empty string instead of throwing.
                Debug.LogError(string.Format("Localization error key {0}", key), this);
                return string.Empty;
            }
        }

        public string this[string key, params StringPair[] pairs]
        {
            get
            {
                string value;
                if (_dic.TryGetValue(key, out value))
                {
                    // Pairs run in order on the growing result, so a later pair can match text
                    // inserted by an earlier one.
                    foreach (var pair in pairs)
                    {
                        value = value.Replace(pair.Key, pair.Value);

                    }
                    return value;
                }

                Debug.LogError("Localization error", this);
                return string.Empty;
            }
        }

        public string this[string key, string keyInText, string valueInText]
        {
            get
            {
                string value;
                if (_dic.TryGetValue(key, out value))
                {
                    value = value.Replace(keyInText, valueInText);
                    return value;
                }
                Debug.LogError("Localization error", this);
                return string.Empty;
            }
        }

        public static string GetValueFromKeyInEditor(string key)
        {
            // Parses the resource directly without creating the singleton; returns the first
            // matching value, or null when none matches.
            var fileAsset = Resources.Load<TextAsset>(DefaultLocalizationResourceFile);
            var file = fileAsset.text;

            var lines = file.Replace("\r\n", "\n").Split('\n');
            foreach (var line in lines)
            {
                if (line.Length > 1 && line[0] != '#')
                {

                    var keyValue = line.Split('|');
                    if (keyValue.Length == 2 && keyValue[0] == key)
                    {
                        return keyValue[1];
                    }
                }
            }

            return null;
        }


    }
}
