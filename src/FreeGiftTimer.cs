/*
 * Counts down to the next free gift from a time fetched on a background thread. Start and each
 * OnApplicationPause event launch the fetch, and a 60-second Invoke aborts the thread and, if the
 * fetch has not finished, starts it again. The worker stores the fetched time, sets
 * getNetworkTimeCompleted and computes leftSecond. Update then lowers leftSecond once per real
 * second and sets canGetGift at zero. CalculateTheLastGotFreeGiftDateTime stores a new claim time
 * and restarts the countdown.
 */
using UnityEngine;
using System.Threading;
using System;

public class FreeGiftTimer : MonoBehaviour
{
    private Thread getNetworkTimeThread;

    /// <summary>
    /// The pause event only sets this flag, and Update does the refetch on the main thread.
    /// </summary>
    private bool needGetNewTime;

    public DateTime lastGotDateTime;

    public bool getNetworkTimeCompleted;

    private bool startTimeBackwards;

    public bool canGetGift;

    public int leftSecond;

    private float time;

    private void Start()
    {
        GetNetworkTime();
    }

    private void GetNetworkTime()
    {
        // Cancelling the pending timeout first keeps a restart from leaving two 60-second timeouts
        // queued.
        CancelInvoke("DestroyTimeThread");
        getNetworkTimeCompleted = false;
        startTimeBackwards = false;
        canGetGift = false;
        if (getNetworkTimeThread != null)
        {
            getNetworkTimeThread.Abort();
            getNetworkTimeThread = null;
        }
        getNetworkTimeThread = new Thread(new ThreadStart(WaittingForNetworkTimeGetBack));
        getNetworkTimeThread.Start();
        Invoke("DestroyTimeThread", 60f);
    }

    private void WaittingForNetworkTimeGetBack()
    {
        lastGotDateTime = TimeTools.GetNistTime(); 
        getNetworkTimeCompleted = true;
        CalculateLeftSecond();
    }

    private void DestroyTimeThread()
    {
        if (getNetworkTimeThread != null)
        {
            getNetworkTimeThread.Abort();
            getNetworkTimeThread = null;
        }
        if (!getNetworkTimeCompleted)
        {
            GetNetworkTime();
        }
    }

    private void CalculateLeftSecond()
    {
        int theLastDateTimeToTargetDateTimePassedSecond = TimeTools.GetTheLastDateTimeToTargetDateTimePassedSecond(lastGotDateTime, TimeTools.StringToDateTime(PlayerInformation.theLastGotFreeGiftDateTime));
        // Example: a 3600-second wait with 1000 seconds reported as passed gives 2600, and a
        // negative result is clamped to 0.
        leftSecond = PlayerInformation.nextFreeGiftNeedSecond - theLastDateTimeToTargetDateTimePassedSecond;
        leftSecond = (leftSecond < 0) ? 0 : leftSecond;
        startTimeBackwards = true;
    }

    private void TimeBackwards()
    {
        // Each tick needs a full real second since the last one. leftSecond keeps falling past
        // zero, so its magnitude then counts the seconds since it ran out.
        if (startTimeBackwards && Time.realtimeSinceStartup - time >= 1f)
        {
            time = Time.realtimeSinceStartup;
            leftSecond--;
            if (leftSecond > 0)
            {
                canGetGift = false;
            }
            else
            {
                canGetGift = true;
            }
        }
    }

    private void Update()
    {
        if (needGetNewTime)
        {
            needGetNewTime = false;
            GetNetworkTime();
        }
        TimeBackwards();
    }

    private void OnApplicationPause()
    {
        needGetNewTime = true;
    }

    public void CalculateTheLastGotFreeGiftDateTime()
    {
        // The countdown reached zero at the fetch, or 10800 seconds after the stored claim if that is later.
        DateTime readyDateTime = TimeTools.StringToDateTime(PlayerInformation.theLastGotFreeGiftDateTime).AddSeconds(PlayerInformation.nextFreeGiftNeedSecond);
        PlayerInformation.SetFreeGiftTime((readyDateTime > lastGotDateTime ? readyDateTime : lastGotDateTime).AddSeconds(Mathf.Abs(leftSecond)).ToString());
        // Restoring the full wait makes canGetGift go false again at the next tick.
        leftSecond = PlayerInformation.nextFreeGiftNeedSecond;
    }
}
