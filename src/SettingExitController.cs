/*
 * Drives a settings panel and an exit-confirmation panel, saving the music and sound toggles in
 * PlayerPrefs under "Music" and "Sound". In these keys, 1 means on, and a missing key also counts
 * as on. Start restores the toggle icons and audio pause state from the keys, the toggle handlers
 * flip them, and the panel methods show or hide the GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingExitController : MonoBehaviour
{
    public GameObject settingPanel;
    public GameObject exitPanel;
    public GameObject musicImg, soundImg;
    public Sprite musicOn, musicOff, soundOn, soundOff;
    // Start is called before the first frame update
    void Start()
    {
        // Only the off state sets a sprite here; when on, the image keeps its current sprite, and
        // menu music starts only in this branch.
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            musicImg.GetComponent<Image>().overrideSprite = musicOff;
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
            GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.MMMUSIC);
        }

        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            soundImg.GetComponent<Image>().overrideSprite = soundOff;
        }
    }

    public void openSettings()
    {
        // An interstitial ad is requested on every opening, before the click sound plays and the
        // panel appears.
        GVAdsManager.instance.ShowInterstitial();
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.SettingsBtn);
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.NORMALCLICK);
        settingPanel.SetActive(true);
    }

    public void closeSettings()
    {
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.NORMALCLICK);
        settingPanel.SetActive(false);
    }

    public void musicBtnClick()
    {
        // Decides from the stored value, not the icon; stored 1 pauses the AudioListener, and any
        // other value unpauses it.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            musicImg.GetComponent<Image>().overrideSprite = musicOff;
            AudioListener.pause = true;
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {            
            musicImg.GetComponent<Image>().overrideSprite = musicOn;
            PlayerPrefs.SetInt("Music", 1);
            AudioListener.pause = false;
        }
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.NORMALCLICK);
    }


    public void soundBtnClick()
    {
        // Only the key and icon change here; AudioListener is left untouched.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            soundImg.GetComponent<Image>().overrideSprite = soundOff;
            PlayerPrefs.SetInt("Sound", 0);

        }
        else
        {
            soundImg.GetComponent<Image>().overrideSprite = soundOn;
            PlayerPrefs.SetInt("Sound", 1);

        }
        GTSoundManager.instance_.PlayMusic(GTSoundManager.SoundName.NORMALCLICK);
    }

    public void openExit()
    {
        exitPanel.SetActive(true);
    }


    public void exitOk()
    {
        exitPanel.SetActive(false);
        // Application.Quit has no effect in the Unity Editor, so there the panel simply closes.
        Application.Quit();
    }

    public void exitCancel()
    {
        exitPanel.SetActive(false);
    }

}
