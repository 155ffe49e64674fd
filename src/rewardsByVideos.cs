/*
 * Runs a video reward panel that keeps its progress in PlayerPrefs under "ppVids" plus the slot
 * index. Slot 0 is a one-time claim: it pays once, then its button is disabled. Slot 1 counts down
 * from three finished videos, paying and resetting when it reaches zero. Each step goes through
 * resumeFromVideo, which then calls Start again to refresh the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class rewardsByVideos : MonoBehaviour
{

    [HideInInspector]
    public int[] arrayIntVids;


    public GameObject[] buttons;
    public Text[] texts_;

    string ppVids = "ppVids";


    void oneTimeOnly()
    {
        
        // Seeds the slot 1 countdown to 3 only on the first run, marked by this key, so later
        // launches keep saved progress.
        string first_time_now = "first_time_198452";
        if (!PlayerPrefs.HasKey(first_time_now))
        {
            PlayerPrefs.SetInt(first_time_now, 10);

            PlayerPrefs.SetInt(ppVids+1, 3);

        }
    }

    // Use this for initialization
    void Start()
    {
        oneTimeOnly();
        arrayIntVids = new int[3];
        arrayIntVids[0] = 1;
        arrayIntVids[1] = PlayerPrefs.GetInt(ppVids + 1);

        if (!PlayerPrefs.HasKey("claimer1"))
        {
            texts_[0].text = "CLAIM";

        }
        else
        {
            texts_[0].text = "CLAIMED";
            buttons[0].GetComponent<Button>().interactable = false;


        }

        texts_[1].text = "WATCH " + arrayIntVids[1] + " VIDEOS";

    }

    public void functionVideo(int i)
    {
        if (i == 0)
        {
            if (!PlayerPrefs.HasKey("claimer1"))
                resumeFromVideo(i);
        }


        else
            watchVideoTime(i);

    }

    public void watchVideoTime(int i)
    {
        // In the editor no ad is shown and the reward step runs at once.
        if ((Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor))
        {


            resumeFromVideo(i);
            return;
        }


        GVAdsManager.instance.ShowRewardedVideo((network, callback) =>
        {
            if (network.Equals("incentivized_result_complete"))
            {
                resumeFromVideo(i);
            }
        });

        GVAnalyticsManager.instance.LogEvent("watch_video_for_cash_bundle");
    }

    public void resumeFromVideo(int i)
    {
        int cashReward = cashBundlesManager.instance.cashRewards_Videos[i];
        bool add = false;

        // Every call decrements the slot's counter, slot 0 included. Slot 1 at 1 drops to 0, is
        // reset to 3 and pays cashRewards_Videos[1].
        PlayerPrefs.SetInt(ppVids + i, PlayerPrefs.GetInt(ppVids + i) - 1);
        if (i == 0)
        {
            PlayerPrefs.SetInt("claimer1", 10);
            add = true;
        }

        if (i == 1 && PlayerPrefs.GetInt(ppVids + i) <= 0)
        {
            PlayerPrefs.SetInt(ppVids + i, 3);
            add = true;
        }

        if (i == 2 && PlayerPrefs.GetInt(ppVids + i) <= 0)
        {
            PlayerPrefs.SetInt(ppVids + i, 6);
            add = true;
        }

        if (add)
            cashBundlesManager.addCash(cashReward);

        Start();
    }
}
