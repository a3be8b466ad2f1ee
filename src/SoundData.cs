/*
 * Loads the music, sound-effect and language settings from PlayerPrefs into GameManager's static
 * flags and GlobalData.CurLanguage. OutputData writes them back. SoundData keeps no state of its
 * own, so the current settings live only in those globals. A missing key falls back to a default:
 * on for both audio flags, and the device language for language.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundData
{
    #region method
    public void Init()
    {
        // A missing key means on; any stored value other than 1 means off.
        if (PlayerPrefs.HasKey(KeyName.NAME_O_CUR_BGM.ToString()))
        {
            int value = PlayerPrefs.GetInt(KeyName.NAME_O_CUR_BGM.ToString());

            GameManager.IsBGMOn = value == 1;
        }
        else
        {
            GameManager.IsBGMOn = true;
        }

        if (PlayerPrefs.HasKey(KeyName.NAME_O_CUR_SOUND.ToString()))
        {
            int value = PlayerPrefs.GetInt(KeyName.NAME_O_CUR_SOUND.ToString());

            GameManager.IsSoundOn = value == 1;
        }
        else
        {
            GameManager.IsSoundOn = true;
        }

        if (PlayerPrefs.HasKey(KeyName.NAME_O_CUR_LANGUAGE.ToString()))
        {
            // The language is stored as the enum's int value.
            GlobalData.CurLanguage = (GlobalData.Language)PlayerPrefs.GetInt(KeyName.NAME_O_CUR_LANGUAGE.ToString(), 0);
        }
        else
        {
            // With no saved language, the first run takes it from the device.
            SetLanguage();
        }
    }

    public void OutputData()
    {
        // Flags are saved as 1 or 0, which is the form Init reads back.
        if (GameManager.IsBGMOn)
        {
            PlayerPrefs.SetInt(KeyName.NAME_O_CUR_BGM.ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(KeyName.NAME_O_CUR_BGM.ToString(), 0);
        }

        if (GameManager.IsSoundOn)
        {
            PlayerPrefs.SetInt(KeyName.NAME_O_CUR_SOUND.ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(KeyName.NAME_O_CUR_SOUND.ToString(), 0);
        }

        PlayerPrefs.SetInt(KeyName.NAME_O_CUR_LANGUAGE.ToString(), (int)GlobalData.CurLanguage);
    }

    public void SetLanguage()
    {
        // Korean maps to KOR and Japanese to JPN; English and every other system language map to
        // ENG.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                GlobalData.CurLanguage = GlobalData.Language.KOR;
                break;
            case SystemLanguage.English:
                GlobalData.CurLanguage = GlobalData.Language.ENG;
                break;
            case SystemLanguage.Japanese:
                GlobalData.CurLanguage = GlobalData.Language.JPN;
                break;	
            default:
                GlobalData.CurLanguage = GlobalData.Language.ENG;
                break;
        }
    }
    #endregion method
}
