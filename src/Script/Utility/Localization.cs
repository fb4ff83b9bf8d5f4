/*
 * Loads textures from a per-language folder under Resources/Localization and passes the player's
 * language choice to and from RecordManager. The constants hold the folder names for each Language
 * value.
 */
using UnityEngine;

public static class Localization
{
    private const string Chinese_Trandition = "Chinese_Trandition";
    private const string Chinese_Simple = "Chinese_Simple";
    private const string English = "English";
    private const string Japanese = "Japanese";
    private const string Korean = "Korean";
    private const string French = "French";
    private const string German = "German";
    private const string Spanish = "Spanish";
    private const string Portuguese = "Portuguese";

    public static Texture LoadTexture(Language language, string path, string name)
    {
        string languageFolderName = string.Empty;
        switch (language)
        {
            case Language.Chinese_Trandition:
                languageFolderName = Chinese_Trandition;
                break;
            case Language.Chinese_Simple:
                languageFolderName = Chinese_Simple;
                break;
            case Language.English:
                languageFolderName = English;
                break;
            case Language.Japanese:
                languageFolderName = Japanese;
                break;
            case Language.Korean:
                languageFolderName = Korean;
                break;
            case Language.French:
                languageFolderName = French;
                break;
            case Language.German:
                languageFolderName = German;
                break;
            case Language.Spanish:
                languageFolderName = Spanish;
                break;
            case Language.Portuguese:
                languageFolderName = Portuguese;
                break;
            default:
                // Default to English.
                languageFolderName = English;
                break;
        }

        // A non-empty path gets a trailing slash and an empty one adds nothing: English, "UI",
        // "Start" loads "Localization/English/UI/Start", and English, "", "Start" loads
        // "Localization/English/Start". The as-cast gives null when no texture is found.
        Texture tex = Resources.Load("Localization/" + languageFolderName + "/" + path + (string.Empty != path ? "/" : path) + name, typeof(Texture)) as Texture;
        return tex;
    }

    public static void setLanguage(Language language)
    {
        // The setting is stored through RecordManager.Instance, so that object must exist before
        // this is called.
        RecordManager.Instance.writeLanguageSetting(language);
    }

    public static Language getLanguage()
    {
        return RecordManager.Instance.readLanguageSetting();
    }
}
