using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The UI texts in the saved language. Each static string field is filled from the line of
/// Resources/Words/&lt;language code&gt;.txt ("key|text") named like it, or from English when the
/// language has no such line or no file. The settings' next/previous language buttons switch it.
/// </summary>
public static class Words
{
    /// <summary>
    /// Language codes in the order the language buttons step through.
    /// </summary>
    public static readonly string[] languages = { "EN", "RU", "CN", "FR", "DE", "IT", "JP", "KO", "PT", "ES" };

    private const string LanguageKey = "app_language";
    private const string Folder = "Words/";

    private static Dictionary<string, string> _texts = new Dictionary<string, string>();

    public static string achievements, advertisement, back, controls, day_city, destroyed_quarter,
        do_you_want_buy_this_item, double_bonus, experience, getFree, graphics_quality, headshots, high,
        infinit_ammo, language, leaderboards, level, level_required, loading, low, menu, mid, mission,
        mission_complete, mission_failed, mission_objectives, missions, missions_completed, music, next,
        night_city, not_enough_gold, not_enough_money, pause, play, player_stats, rage, resume, reward,
        rewards, seconds, select_game_mode, select_location, settings, shop, shots, shots_accuracy,
        skyscrapers, start, story, street, survival, tap_screen_to_continue, total_reward, total_shots, xray,
        your_place, zombie_detector, zombies, zombies_killed;

    /// <summary>
    /// The tutorial's voice subtitles, keys tutorialVoicePhrases0..6.
    /// </summary>
    public static string[] tutorialVoicePhrases = new string[7];

    static Words()
    {
        UI.EventManager.menuSettingsNextLanguage += NextLanguage;
        UI.EventManager.menuSettingsPrevLanguage += PrevLanguage;
        Load();
    }

    /// <summary>
    /// The saved language code, English by default.
    /// </summary>
    public static string currentLanguage
    {
        get { return PlayerPrefs.GetString(LanguageKey, languages[0]); }
    }

    /// <summary>
    /// The text of any key (achievement and mission texts have no field); the key when missing.
    /// </summary>
    public static string Get(string key)
    {
        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }

    private static void Load()
    {
        _texts = Read(languages[0]);
        foreach (var pair in Read(currentLanguage))
        {
            _texts[pair.Key] = pair.Value;
        }

        foreach (FieldInfo field in typeof(Words).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.FieldType == typeof(string))
            {
                field.SetValue(null, Get(field.Name));
            }
        }

        for (int i = 0; i < tutorialVoicePhrases.Length; i++)
        {
            tutorialVoicePhrases[i] = Get("tutorialVoicePhrases" + i);
        }
    }

    private static Dictionary<string, string> Read(string code)
    {
        var texts = new Dictionary<string, string>();
        var file = Resources.Load<TextAsset>(Folder + code);

        if (file != null)
        {
            foreach (string line in file.text.Replace("\r\n", "\n").Split('\n'))
            {
                int bar = line.IndexOf('|');
                if (bar > 0)
                {
                    texts[line.Substring(0, bar)] = line.Substring(bar + 1);
                }
            }
        }

        return texts;
    }

    private static void NextLanguage()
    {
        SetLanguage(1);
    }

    private static void PrevLanguage()
    {
        SetLanguage(-1);
    }

    /// <summary>
    /// Steps through the list with wrap-around, saves the choice and reloads the texts, then tells
    /// the flag (appLanguage with the code) and every label (updateAllText).
    /// </summary>
    private static void SetLanguage(int step)
    {
        int index = (System.Array.IndexOf(languages, currentLanguage) + step + languages.Length) % languages.Length;
        PlayerPrefs.SetString(LanguageKey, languages[index]);
        Load();

        UI.EventManager.SendAppLanguage(languages[index]);
        UI.EventManager.SendUpdateAllText();
    }
}
