/*
 * Runs one randomly chosen special event at a time and then puts play back to normal, with every
 * step dispatched by method name through Invoke. StartOfEvent draws a name from LevelList, removes
 * it and calls its "Handler" method to change spawning. EnteringEvent then calls the bare-named
 * method, which applies the lighting, fog, mesh or control effect and writes _infoText. It also
 * schedules a return to default spawning after _replaceDelay. EndOfEvent calls the matching
 * "EndOf" method to undo the effect. Each listed name must therefore match three method names
 * exactly, or the string lookups find nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
[Serializable]
public class LevelEventManager : MonoBehaviour
{
    public ScoreManager myScoreManager;
    public NewSpawn mySpawner;
    public CameraMove myPlayerFollowMove;
    public rotatonMove myPlayerRotMove;
    public newProceduralmeshMaking myMeshGenereting;
    public LightAndEffects myLightScript;
    public BarrierManager myBarrierManager;
    public SoundManager mySoundManager;
    public AchievManager myAchievManager;
    public Crease myCrease;
    public GameObject myGem;
    public Image levelBar;
    /// <summary>
    /// Starts at LevelTimeInSec when Start runs.
    /// </summary>
    private float currLevelAmount;
    public int LevelTimeInSec;
    public float refreshBarRate;
    /// <summary>
    /// Name of the event drawn last; the entering and ending steps build their Invoke targets from
    /// it.
    /// </summary>
    private string _curLevelName;
    /// <summary>
    /// Pool of events not yet drawn; each draw removes its name.
    /// </summary>
    public List<string> LevelList = new List<string>();
    public GameObject mySpawnerController;
    public GameObject myEventController;
    /// <summary>
    /// True until the first StartOfEvent call.
    /// </summary>
    private bool notStartedEvent = true;
    public FlippingText myFlippingText;
    public Animator myFlippingTextAnimator;
    public Text myLevelText;
    public CameraSmoothFollow myCameraRotating;
    /// <summary>
    /// True from StartOfEvent until EndOfEvent.
    /// </summary>
    public bool iAmOnEvent;
    private bool _isInvokeDone;
    /// <summary>
    /// Size of the pool when Start filled it, so Geograph progress is the share of all events seen.
    /// </summary>
    private int _eventCount;
    /// <summary>
    /// Raised only by RestrictedCountdown.
    /// </summary>
    private int _counter;
    /// <summary>
    /// Seconds that InvokeDelayed and the barrier and web stops wait before acting.
    /// </summary>
    private int _replaceDelay;
    public Color myBlackColor;
    public FlippingText myInfoButton;
    public GameObject myInfoPanel;
    /// <summary>
    /// Written by each event method and shown by ShowInfo, so it always holds the text of the event
    /// entered most recently.
    /// </summary>
    public string _infoText;
    public PanelManager myPanelManager;
    public LevelEventManager()
    {
        // Created empty here and filled in Start by SetEventList.
        LevelList = new System.Collections.Generic.List<string>();
        notStartedEvent = true;
    }
    public virtual void Start()
    {
        // This first realignment runs five seconds after start, whether or not an event has
        // happened.
        Invoke("ReplaceEventCotroller", 5);
        currLevelAmount = LevelTimeInSec;
        SetDefaultSpawning();
        // SetEventList appends, so a second call would put duplicate names in the pool and let an
        // event be drawn twice.
        SetEventList();
        _eventCount = LevelList.Count;
    }
    private void ShowInfoButton()
    {
        myInfoButton.AnimIn();
    }
    public virtual void HideInfoButton()
    {
        myInfoButton.AnimOut();
    }
    public virtual void ShowInfo()
    {
        myPanelManager.ShowPanel(myInfoPanel);
        myInfoPanel.GetComponent<Text>().text = _infoText;
        HideInfoButton();
    }
    public virtual void HideInfo()
    {
        myPanelManager.HidePanel(myInfoPanel);
    }
    public virtual void ReplaceEventCotroller()
    {
        // Copies world position and rotation so the event controller sits exactly where the
        // spawner controller is now.
        myEventController.transform.position = mySpawnerController.transform.position;
        myEventController.transform.rotation = mySpawnerController.transform.rotation;
    }
    public virtual void EndOfEvent()
    {
        ReplaceEventCotroller();
        HideInfoButton();
        myFlippingText.SetText("Boring Again...");
        mySoundManager.PlaySound(SoundsTypes.textIn);
        mySoundManager.ChangeTheme();
        myFlippingTextAnimator.SetTrigger("play");
        // For "FogEvent" this calls EndOfFogEvent; the call is queued through Invoke rather than
        // made directly.
        Invoke("EndOf" + _curLevelName, 0);
        iAmOnEvent = false;
    }
    public virtual void SetEventList()
    {
        LevelList.Add("DarknessEvent");
        LevelList.Add("BigMinesEvent");
        LevelList.Add("NoTunelEvent");
        LevelList.Add("BarriersEvent");
        LevelList.Add("PipesEvent");
        LevelList.Add("InverseEvent");
        LevelList.Add("FogEvent");
        LevelList.Add("EpilepsiaEvent");
        LevelList.Add("SinoTunelEvent");
        LevelList.Add("BrokenScreenEvent");
    }
    public virtual void StartOfEvent()
    {
        ReplaceEventCotroller();
        iAmOnEvent = true;
        notStartedEvent = false;
        // When every event has been drawn, nothing new is chosen, but iAmOnEvent is still set
        // above and _curLevelName keeps the last name.
        if (LevelList.Count != 0)
        {
            // The integer Random.Range excludes its maximum, so with ten names the index is 0 to
            // 9.
            _curLevelName = LevelList[Random.Range(0, LevelList.Count)];
            LevelList.Remove(_curLevelName);
            // For "FogEvent" this calls FogEventHandler, so spawning changes here, before
            // EnteringEvent applies the visible effect.
            Invoke(_curLevelName + "Handler", 0);
            mySpawner.isOnEvent = true;
            // The PlayerPrefs key is the event name and is set to 1 after the first sighting, so
            // EventCounter counts distinct events across sessions.
            if (PlayerPrefs.GetInt(_curLevelName, 0) == 0)
            {
                int eventCounter = PlayerPrefs.GetInt("EventCounter", 0);
                eventCounter++;
                PlayerPrefs.SetInt("EventCounter", eventCounter);
                // The divisor is the size of the whole pool, as SetEventList filled it.
                myAchievManager.UnlockAchievement(Achievements.Geograph, (float)eventCounter / _eventCount);
                PlayerPrefs.SetInt(_curLevelName, 1);
            }
        }
    }
    public virtual void EnteringEvent()
    {
        // Clears the flag that StartOfEvent set on the spawner.
        mySpawner.isOnEvent = false;
        ShowInfoButton();
        // Runs the bare-named event method, which applies the effect and sets _infoText.
        Invoke(_curLevelName, 0);
        // Reset so that InvokeDelayed schedules the restores for this event.
        _isInvokeDone = false;
        InvokeDelayed();
        myFlippingText.SetText(_curLevelName);
        mySoundManager.PlaySound(SoundsTypes.textIn);
        mySoundManager.ChangeTheme();
        myLevelText.text = _curLevelName;
        myFlippingTextAnimator.SetTrigger("play");
    }
    /// <summary>
    /// Schedules realignment, default spawning and the done flag, all after the same delay. Once
    /// SetInvoke has run, neither this method nor CancelInvokeDelayed acts. Calling it again after
    /// a cancel restarts the full delay rather than the time that was left.
    /// </summary>
    public virtual void InvokeDelayed()
    {
        if (!_isInvokeDone)
        {
            Debug.Log("rozpoczynam invoki ");
            Invoke("ReplaceEventCotroller", _replaceDelay);
            Invoke("SetDefaultSpawning", _replaceDelay);
            Invoke("SetInvoke", _replaceDelay);
        }
    }
    private void SetInvoke()
    {
        _isInvokeDone = true;
    }
    /// <summary>
    /// Removes only the pending restores, so a later InvokeDelayed can schedule them afresh.
    /// </summary>
    public virtual void CancelInvokeDelayed()
    {
        if (!_isInvokeDone)
        {
            Debug.Log("pausuje invoki ");
            CancelInvoke("ReplaceEventCotroller");
            CancelInvoke("SetDefaultSpawning");
            CancelInvoke("SetInvoke");
        }
    }
    public virtual void LevelManager()
    {
    }
    public virtual void RandomSpawnerAmount()
    {
        // The integer range excludes 6, so between 1 and 5 spawners.
        mySpawner.UpdateSpawners(Random.Range(1, 6), 1);
    }
    public virtual void DarknessEvent()
    {
        // Called once here and once in EndOfDarknessEvent, so the two calls stay paired.
        myLightScript.ToggleInvoking();
        myLightScript.RemoteChangeLight(Color.black);
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.02f;
        RenderSettings.fogColor = Color.black;
        // The crease effect is turned off only when the "crease" pref is 1, and the end method
        // turns it back on under the same test.
        if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.enabled = false;
        _infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
    }
    private void DarknessEventHandler()
    {
        Debug.Log(" zaczynam spawnic Darnkes ");
        // The gem light stays on until SetDefaultSpawning turns it off.
        myGem.GetComponent<Light>().enabled = true;
        mySpawner.spinSpeed = 15;
        // Three spawners at twice the spawner's own ratio.
        mySpawner.UpdateSpawners(3, 2 * mySpawner.ratio);
    }
    public virtual void EndOfDarknessEvent()
    {
        Debug.Log(" koncze Event Dark");
        CancelInvoke("DarnkessEventHandler");
        CancelInvoke("DarknessEvent");
        if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.enabled = true;
        myLightScript.ToggleInvoking();
    }
    public virtual void BigMinesEvent()
    {
        myLightScript.RemoteChangeLight(Color.red);
        _infoText = "Sometimes there are really BIG MINES, they harm you even more, try to fit into a gap and pass them while they're spinning";
    }
    private void BigMinesEventHandler()
    {
        Debug.Log(" zaczynam Miny ");
        // For this event the light toggle sits in the handler rather than the event method;
        // EndOfBigMinesEvent makes the matching call.
        myLightScript.ToggleInvoking();
        mySpawner.UpdateSpawners(2, 2 * mySpawner.ratio);
        mySpawner.spawnBigMines = true;
    }
    public virtual void EndOfBigMinesEvent()
    {
        myLightScript.ToggleInvoking();
        CancelInvoke("BigMinesEvent");
        CancelInvoke("BigMinesHandler");
    }
    public virtual void BarriersEvent()
    {
        Debug.Log("skoncze spawnic za " + _replaceDelay);
        // Barrier spawning stops after _replaceDelay, the same wait that InvokeDelayed uses for
        // its restores.
        Invoke("StopSpawningBarries", _replaceDelay);
        myBarrierManager.doBarriers = true;
        _infoText = "Oh No!, What shall i do when i see a wall? BREAK IT! Tap the Seal with your finger to destroy the obstacle.";
    }
    private void StopSpawningBarries()
    {
        Debug.Log("koncze spawnic");
        mySpawner.StopSpawningBarrier();
        CancelInvoke("StopSpawningBarries");
    }
    private void BarriersEventHandler()
    {
        Debug.Log(" zaczynam Bariery ");
        // Sets zero spawners at a zero rate, so barriers are the only obstacles spawned.
        mySpawner.UpdateSpawners(0, 0);
        mySpawner.SpawnBarrier();
    }
    public virtual void EndOfBarriersEvent()
    {
        myBarrierManager.EndEvent("barriers");
        CancelInvoke("BarriersEvent");
        CancelInvoke("BarriersEventHandler");
    }
    public virtual void PipesEvent()
    {
        myBarrierManager.doWeb = true;
        Debug.Log("skoncze spawnic za " + _replaceDelay);
        _infoText = "Slide your finger to destroy pipes! Or maybe you are able to avoid them?";
        myBarrierManager.StartIntro();
    }
    /// <summary>
    /// Runs only through StartCoroutine; it logs at once, then waits _replaceDelay before ending
    /// web spawning.
    /// </summary>
    public virtual IEnumerator EndSpawnWeb()
    {
        Debug.Log("koncze spawnic");
        yield return new WaitForSeconds(_replaceDelay);
        mySpawner.EndSpawnWeb();
    }
    private void PipesEventHandler()
    {
        Debug.Log(" zaczynam Pipy ");
        mySpawner.UpdateSpawners(1, 1);
        mySpawner.SpawnWeb();
    }
    public virtual void EndOfPipesEvent()
    {
        myBarrierManager.EndEvent("pipes");
        CancelInvoke("PipesEvent");
        CancelInvoke("PipesEventHandler");
    }
    public virtual void NoTunelEvent()
    {
        _infoText = "It's Simple, there is no tunel. Or isn't it? Try to quess where you are heading and don't  touch the mines!";
    }
    private void NoTunelEventHandler()
    {
        // SetDefaultSpawning sets this back to false.
        myMeshGenereting.NoTunel = true;
    }
    public virtual void EndOfNoTunelEvent()
    {
        CancelInvoke("NoTunelEvent");
        CancelInvoke("NoTunelEventHandler");
    }
    public virtual void FogEvent()
    {
        _infoText = "Mist in the air, be carefull!";
        // The repeat interval is fixed from the deltaTime at this call; for example, 0.016 gives a
        // step every 0.032 seconds.
        InvokeRepeating("SmothFogIn", 0, Time.deltaTime * 2);
    }
    private void SmothFogIn()
    {
        // Each step moves the fog start a deltaTime fraction of the way toward -450. From 0 with
        // deltaTime 0.02, the first step gives -9. Since it only closes in on the target, it stops
        // once within 15, at -435 or below.
        if (RenderSettings.fogStartDistance - 15 > -450)
        {
            RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, -450, Time.deltaTime);
            RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 200, Time.deltaTime);
            if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.intensity = Mathf.Lerp(myCrease.intensity, 0.3f, Time.deltaTime);
        }
        else
        {
            // Snaps to the exact targets and stops repeating, so the slow tail of the approach is
            // skipped.
            RenderSettings.fogStartDistance = -450;
            RenderSettings.fogEndDistance = 200;
            if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.intensity = 0.3f;
            CancelInvoke("SmothFogIn");
        }
    }
    private void SmothFogOut()
    {
        // Mirrors SmothFogIn toward a start of 0 and an end of 300, and stops once the start
        // reaches -15 or above.
        if (RenderSettings.fogStartDistance + 15 < 0)
        {
            RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, 0, Time.deltaTime);
            RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 300, Time.deltaTime);
            if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.intensity = Mathf.Lerp(myCrease.intensity, 2, Time.deltaTime);
        }
        else
        {
            RenderSettings.fogStartDistance = 0;
            RenderSettings.fogEndDistance = 300;
            if (PlayerPrefs.GetInt("crease", 0) == 1) myCrease.intensity = 2;
            CancelInvoke("SmothFogOut");
        }
    }
    private void FogEventHandler()
    {
    }
    public virtual void EndOfFogEvent()
    {
        // The fade-in is cancelled first so that it and the fade-out cannot change the fog at the
        // same time.
        CancelInvoke("SmothFogIn");
        InvokeRepeating("SmothFogOut", 0, Time.deltaTime);
        CancelInvoke("FogEvent");
        CancelInvoke("FogEventHandler");
    }
    public virtual void InverseEvent()
    {
        _infoText = "WHOOPS, thigs got inversed from now!";
        // Multiplier read by the rotation script; -1 flips the steering and EndOfInverseEvent sets
        // it back to 1.
        myPlayerRotMove.inversion = -1;
    }
    private void InverseEventHandler()
    {
    }
    public virtual void EndOfInverseEvent()
    {
        myPlayerRotMove.inversion = 1;
        CancelInvoke("InverseEvent");
        CancelInvoke("InverseEventHandler");
    }
    public virtual void EpilepsiaEvent()
    {
        _infoText = "Gosh, stay focused!";
        myLightScript.ToggleInvoking();
        myLightScript.StartEpilepsiaLoop();
    }
    private void EpilepsiaEventHandler()
    {
    }
    public virtual void EndOfEpilepsiaEvent()
    {
        myLightScript.ToggleInvoking();
        myLightScript.EndEpilepsiaLoop();
        CancelInvoke("EpilepsiaEvent");
        CancelInvoke("EpilepsiaEventHandler");
        // Grants the achievement at full progress whenever this event ends.
        myAchievManager.UnlockAchievement(Achievements.IAmBlind, 1);
    }
    public virtual void SinoTunelEvent()
    {
        _infoText = "sin(x) = a/c";
        // EnteringEvent runs this after the handler has already passed true to the same method.
        myMeshGenereting.SinusMovement(false);
    }
    private void SinoTunelEventHandler()
    {
        myMeshGenereting.SinusMovement(true);
    }
    public virtual void EndOfSinoTunelEvent()
    {
        // Only cancels pending invokes; no mesh call is made here.
        CancelInvoke("SinoTunelEvent");
        CancelInvoke("SinoTunelEventHandler");
    }
    public virtual void SpiralEvent()
    {
        _infoText = "You spin my head right round, round round...";
        // Same pattern as SinoTunel: the handler passes true and the event method passes false.
        myMeshGenereting.Spiral(false);
    }
    private void SpiralEventHandler()
    {
        myMeshGenereting.Spiral(true);
    }
    public virtual void EndOfSpiralEvent()
    {
        CancelInvoke("SpiralEvent");
        CancelInvoke("SpiralEventHandler");
    }
    public virtual void BrokenScreenEvent()
    {
        _infoText = "Huston we have a problem";
        myCameraRotating.BrokenScreen(true);
    }
    private void BrokenScreenEventHandler()
    {
    }
    public virtual void EndOfBrokenScreenEvent()
    {
        // Reverses the true passed in BrokenScreenEvent.
        myCameraRotating.BrokenScreen(false);
        CancelInvoke("BrokenScreenEvent");
        CancelInvoke("BrokenScreenEventHandler");
    }
    public virtual void AccelleratorEvent()
    {
        // Matches DarknessEvent but uses myBlackColor and turns off the crease effect without
        // checking the pref.
        myLightScript.ToggleInvoking();
        myLightScript.RemoteChangeLight(myBlackColor);
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.02f;
        RenderSettings.fogColor = Color.black;
        myCrease.enabled = false;
        _infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
    }
    private void AccelleratorEventHandler()
    {
        Debug.Log(" zaczynam spawnic Darnkes ");
        myGem.GetComponent<Light>().enabled = true;
        mySpawner.spinSpeed = 15;
        mySpawner.UpdateSpawners(3, 2 * mySpawner.ratio);
    }
    public virtual void AccelleratorOfDarknessEvent()
    {
        Debug.Log(" koncze Event Dark");
        CancelInvoke("DarnkessEventHandler");
        CancelInvoke("DarknessEvent");
        // Turns the crease back on without checking the pref; the light toggle matches the one in
        // AccelleratorEvent.
        myCrease.enabled = true;
        myLightScript.ToggleInvoking();
    }
    public virtual void SetDefaultSpawning()
    {
        Debug.Log(" defaul spawning akeawueuawe");
        // Undoes NoTunelEventHandler, the big mines flag and the gem light from darkness, and the
        // spawner counts set by any handler.
        myMeshGenereting.NoTunel = false;
        mySpawner.spawnBigMines = false;
        myGem.GetComponent<Light>().enabled = false;
        // The call without arguments restores the spawner's default counts.
        mySpawner.UpdateSpawners();
    }
    public virtual void ChangeTunelMat()
    {
    }
    public virtual void ChangeGemMat()
    {
    }
    public virtual void RestrictedCountdown()
    {
        _counter++;
    }
}
