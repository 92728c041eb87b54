/*
 * Runs a timed cycle of special gameplay events on top of normal spawning. A repeating timer picks
 * a random name from LevelList, removes it, and reaches each event's methods through Invoke with
 * strings built from that name. StartOfEvent calls name+"Handler", EnteringEvent calls the
 * preparation method named exactly after the event, and ExitEvent calls "EndOf"+name. StartOfEvent
 * and EndOfEvent each place a copy of myEventController at the spawner controller's pose, and
 * EndOfEvent restores default spawning and reschedules the next start. Per-event progress and
 * first-run state live in PlayerPrefs under the event names, so renaming an event method means
 * changing its string as well.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;
using UnityEngine.UI;




[Serializable]
public class levelManager : MonoBehaviour{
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
	public Material myMat;
	public Shader[] myShaders;
	public EdgeDetectEffectNormals myEdgeDetection;
	public Material[] myOutlinedMaterials;
	public GameObject myGem;
	public Image levelBar;
	private float currLevelAmount;
	public int LevelTimeInSec;
	public float refreshBarRate;
	private string _curLevelName;
	/// <summary>
	/// Pool of event names still to be played. StartOfEvent removes each name it picks, so in one
	/// session an event runs at most once unless its name is added again.
	/// </summary>
	public List<string> LevelList = new List<string>();
	public GameObject mySpawnerController;
	public GameObject myEventController;
	private bool notStartedEvent = true;
	public FlippingText myFlippingText;
	public Animator myFlippingTextAnimator;
	public Text myLevelText;
	public CameraSmoothFollow myCameraRotating;
	/// <summary>
	/// True from StartOfEvent until EndOfEvent. UnPause reads it to decide whether EndOfEvent must
	/// be rescheduled.
	/// </summary>
	public bool iAmOnEvent;
	/// <summary>
	/// Length of one event in seconds. EndOfEvent adds 5/eventTime after each event, e.g. 20
	/// becomes 20.25, so the cycle period noEventTime + eventTime slowly lengthens.
	/// </summary>
	public float eventTime;
	/// <summary>
	/// Quiet seconds between the end of one event and the next StartOfEvent.
	/// </summary>
	public float noEventTime;
	/// <summary>
	/// Once SetInvoke sets this, both InvokeDelayed and CancelInvokeDelayed do nothing for the rest
	/// of this component's life.
	/// </summary>
	private bool _isInvokeDone;
	private int _counter;
	/// <summary>
	/// Delay in seconds shared by InvokeDelayed and the EndSpawnWeb coroutine.
	/// </summary>
	private int _replaceDelay;
	public Color myBlackColor;
	public FlippingText myInfoButton;
	public GameObject myInfoPanel;
	/// <summary>
	/// Text that ShowInfo puts into myInfoPanel. Each event's preparation method overwrites it.
	/// </summary>
	public String _infoText;
	public PanelManager myPanelManager;
	public virtual void  EventManager (){}
	    public virtual void Start () {
        //ustawienie jak dlugo set powinien sie toczyc i jak szybko te japstkie beda sie pojawiac
        currLevelAmount = LevelTimeInSec;
        //tworze losowe eventy
        SetDefaultSpawning();
        // On a first run StartOfEvent is called before SetEventList, so the pick comes from
        // IntroEvent plus whatever the list already held, and no repeating timer is set here. On
        // later runs the first event starts after 10 seconds and then repeats every noEventTime +
        // eventTime seconds.
        if (PlayerPrefs.GetInt("veryFirstTime", 0) == 0)
        {
            LevelList.Add("IntroEvent");
            StartOfEvent();
        }
        else
        {
            LevelList.Remove("IntroEvent");
            InvokeRepeating("StartOfEvent", 10, noEventTime + eventTime);
        }

        // These names are appended after the branch above, so on a first run they join the pool
        // only after the opening pick.
        SetEventList();
    }

    void ShowInfoButton()
    {
        
        myInfoButton.AnimIn();
    }

    public virtual void  HideInfoButton (){
		myInfoButton.AnimOut ();
	}

    public virtual void ShowInfo()
    {
        
        // myInfoPanel must carry a Text component for the next line to work.
        myPanelManager.ShowPanel(myInfoPanel);
        myInfoPanel.GetComponent<Text>().text = _infoText;
        HideInfoButton();
    }

    public virtual void HideInfo()
    {
        myPanelManager.HidePanel(myInfoPanel);
    }


    /// <summary>
    /// Aligns the myEventController template with mySpawnerController. InvokeDelayed schedules this
    /// after _replaceDelay seconds.
    /// </summary>
    public virtual void ReplaceEventCotroller()
    {
        myEventController.transform.position = mySpawnerController.transform.position;
        myEventController.transform.rotation = mySpawnerController.transform.rotation;
    }

    //przeciaza tworzy liste z wszystkimi eventami
    public virtual void SetEventList()
    {
        // Each name here must have a matching preparation method, Handler method and EndOf method
        // below, because all three are called by string.
        LevelList.Add("DarknessEvent");
        LevelList.Add("BigMinesEvent");
        LevelList.Add("NoTunelEvent");
        LevelList.Add("BarriersEvent");
        LevelList.Add("PipesEvent");
        LevelList.Add("InverseEvent");
        LevelList.Add("FogEvent");
        LevelList.Add("EpilepsiaEvent");
        LevelList.Add("SinoTunelEvent");
        LevelList.Add("OutlineEvent");
        LevelList.Add("BrokenScreenEvent");
    }

    public virtual void StartOfEvent()
    {
        // These flags are set before the empty check. With an empty pool, iAmOnEvent becomes true
        // while no EndOfEvent is scheduled.
        iAmOnEvent = true;// ustawienie pałki
        notStartedEvent = false;
        if (LevelList.Count != 0)
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Count-1, e.g. 0 to 10 for 11 names.
            _curLevelName = LevelList[Random.Range(0, LevelList.Count)];
            LevelList.Remove(_curLevelName);//jesli nie wystapilo eventow z listy to spawnerManager wychodzi ze startu
            // Invoke with zero delay runs, for example, DarknessEventHandler on a later update
            // rather than inline.
            Invoke(_curLevelName + "Handler", 0);
            // EndOfEvent fires eventTime seconds from now unless Pause cancels it first.
            Invoke("EndOfEvent", eventTime);
            mySpawner.isOnEvent = true;
            // The copy sits at the spawner controller's position and rotation and is tagged with
            // the event name through levelInfo.Set.
            var controller = Instantiate(myEventController, mySpawnerController.transform.position, mySpawnerController.transform.rotation) as GameObject;
            controller.GetComponent<levelInfo>().Set(_curLevelName, true);

            // Each event's key is 0 if the event was never started, 1 once started here, and 2
            // once ExitEvent has paid its reward. EventCounter counts distinct events ever
            // started.
            if (PlayerPrefs.GetInt(_curLevelName, 0) == 0)
            {
                var eventsShown = PlayerPrefs.GetInt("EventCounter", 0);
                eventsShown += 1;

                PlayerPrefs.SetInt("EventCounter", eventsShown);

                PlayerPrefs.SetInt(_curLevelName, 1);
            }

        }

    }

    public virtual void EnteringEvent(string eventName)
    {
        ShowInfoButton();
        // Runs the preparation method named exactly as the event, e.g. "FogEvent" calls FogEvent,
        // which also sets _infoText.
        Invoke(eventName, 0);
        myFlippingText.SetText(eventName);
        mySoundManager.PlaySound(SoundsTypes.textIn);
        mySoundManager.ChangeTheme();
        myLevelText.text = eventName;
        myFlippingTextAnimator.SetTrigger("play");
    }

    public virtual void EndOfEvent()
    {
        // This second copy gets only levelName assigned, not the Set(name, true) call used in
        // StartOfEvent.
        var controller = Instantiate(myEventController, mySpawnerController.transform.position, mySpawnerController.transform.rotation) as GameObject;
        controller.GetComponent<levelInfo>().levelName = _curLevelName;

        mySpawner.isOnEvent = false;
        SetDefaultSpawning();
        iAmOnEvent = false;
        // Worked example: with eventTime 10, this adds 0.5, giving 10.5.
        eventTime = eventTime + 5 / eventTime;
        // The repeating start is cancelled and restarted, so the next event begins noEventTime
        // seconds after this end and then repeats at the newly lengthened period.
        CancelInvoke("StartOfEvent");
        InvokeRepeating("StartOfEvent", noEventTime, noEventTime + eventTime);


    }

    public virtual void ExitEvent(string eventName)
    {
        HideInfoButton();
        myFlippingText.SetText("Boring Again...");
            //give 250 gems for first time passing level
            

        if (PlayerPrefs.GetInt(_curLevelName, 0) == 1 || PlayerPrefs.GetInt(_curLevelName, 0) == 0)
        {
            // The check covers key values 0 and 1, so the 250 reward is paid once per event name,
            // and writing 2 stops later exits from paying again. The key comes from _curLevelName,
            // not from eventName, and this text replaces "Boring Again..." set above.
            myFlippingText.SetText("+250 gems");
            
                myScoreManager.AddMoney(250);
                PlayerPrefs.SetInt(_curLevelName, 2);
            
        }

        mySoundManager.PlaySound(SoundsTypes.textIn);
        mySoundManager.ChangeTheme();

        


        myFlippingTextAnimator.SetTrigger("play");
        // Runs the matching end method, e.g. EndOfFogEvent, deferred by Invoke.
        Invoke("EndOf" + eventName, 0);
    }

    //poza odmierzana w levelManagerze
    public virtual void Pause()
    {
        // Only the two cycle timers stop here. Repeating fades such as SmothFogIn keep running.
        CancelInvoke("StartOfEvent");
        CancelInvoke("EndOfEvent");
    }

    //poza odmierzana w levelManagerze;
    public virtual void UnPause()
    {
        // Full intervals restart instead of the remaining time. For example, paused 3 s before
        // EndOfEvent with eventTime 20, the event now ends 20 s after resuming.
        InvokeRepeating("StartOfEvent", noEventTime + eventTime, noEventTime + eventTime);
        if (iAmOnEvent)
            Invoke("EndOfEvent", eventTime);


    }

    public virtual void InvokeDelayed()
    {
        // All three calls share one delay, and SetInvoke marks completion so that later calls do
        // nothing.
        if (!_isInvokeDone)
        {
            Debug.Log("rozpoczynam invoki ");
            Invoke("ReplaceEventCotroller", _replaceDelay);
            Invoke("SetDefaultSpawning", _replaceDelay);
            Invoke("SetInvoke", _replaceDelay);
        }
    }

    void SetInvoke() { _isInvokeDone = true; }

    public virtual void CancelInvokeDelayed()
    {
        // Cancelling has an effect only while the delayed calls are still pending.
        if (!_isInvokeDone)
        {
            Debug.Log("pausuje invoki ");
            CancelInvoke("ReplaceEventCotroller");
            CancelInvoke("SetDefaultSpawning");
            CancelInvoke("SetInvoke");
        }
    }


    //wydarzenia nastepuja rownolegle wiec przydziele im srtWydarzenia(ogolne) i eWydarzenie(Szczegolowe)
    //--------------OGOLNE-------------------
    public virtual void LevelManager(){}
    //--------------SZCZEGOLOWE-------------------

    public virtual void RandomSpawnerAmount()
    {
        // The integer range gives 1 to 5 spawners.
        mySpawner.UpdateSpawners(Random.Range(1,6), 1);
    }
    //ciemności
    //przygotowanie
    public virtual void DarknessEvent()
    {
        // ToggleInvoking is called again in EndOfDarknessEvent, so the two calls must stay paired.
        myLightScript.ToggleInvoking();
        myLightScript.RemoteChangeLight(myBlackColor);
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.02f;
        RenderSettings.fogColor = Color.black;
        if (PlayerPrefs.GetInt("crease", 0) == 1)
            myCrease.enabled = false;
            // Only the myCrease line is governed by the if above; this text is assigned whatever
            // the crease preference is.
            _infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
    }

    //akcja
    void DarknessEventHandler()
    {
        Debug.Log(" zaczynam spawnic Darnkes "); //because Darkness with big D causes null exception due to hard '.' tags in scenes
        // The gem light is switched off again by SetDefaultSpawning when the event ends.
        myGem.GetComponent<Light>().enabled = true;
        mySpawner.spinSpeed = 15;
        mySpawner.UpdateSpawners(3, mySpawner.ratio);
    }
    //konczenie wydarzenia
    public virtual void EndOfDarknessEvent()
    {
        Debug.Log(" koncze Event Dark");
        CancelInvoke("DarnkessEventHandler");
        CancelInvoke("DarknessEvent");
        // Uses the same key and default as DarknessEvent, so the crease is re-enabled only in the
        // case where it was disabled.
        if (PlayerPrefs.GetInt("crease", 0) == 1)
            myCrease.enabled = true;
        myLightScript.ToggleInvoking();
    }

    //spawn czerwonych wroskich min
    //przygotowaine
    public virtual void BigMinesEvent()
    {
        myLightScript.RemoteChangeLight(Color.red);
        _infoText = "Sometimes there are really BIG MINES, they harm you even more, try to fit into a gap and pass them while they're spinning";
    }

    //akcja
    void BigMinesEventHandler()
    {
        Debug.Log(" zaczynam Miny ");
        // Here the light toggle happens in the handler rather than the preparation method, and
        // EndOfBigMinesEvent pairs with it.
        myLightScript.ToggleInvoking();
        mySpawner.UpdateSpawners(2, mySpawner.ratio);

        // Cleared by SetDefaultSpawning in EndOfEvent, not by EndOfBigMinesEvent.
        mySpawner.spawnBigMines = true;
    }
    //konczenie wydarzenia
    public virtual void EndOfBigMinesEvent()
    {
        myLightScript.ToggleInvoking();
        CancelInvoke("BigMinesEvent");
        CancelInvoke("BigMinesHandler");
    }

    //spawn barier co X czasu w odleglsoci Y z lewego, prawego i srodka
    //przygotowanie
    public virtual void BarriersEvent()
    {
        myBarrierManager.doBarriers = true;
        _infoText = "Oh No!, What shall i do when i see a wall? BREAK IT! Tap the Seal with your finger to destroy the obstacle.";
    }

    void StopSpawningBarries()
    {
        Debug.Log("koncze spawnic");
        mySpawner.StopSpawningBarrier();
        CancelInvoke("StopSpawningBarries");
    }

    //akcja
    void BarriersEventHandler()
    {
        Debug.Log(" zaczynam Bariery ");
        mySpawner.UpdateSpawners(0, 0);
        mySpawner.SpawnBarrier();
    }
    public virtual void EndOfBarriersEvent()
    {
        // The barrier manager is told which event ended by the string "barriers".
        myBarrierManager.EndEvent("barriers");
        CancelInvoke("BarriersEvent");
        CancelInvoke("BarriersEventHandler");
    }

    //spawnianie na sciane jedengo losowego kawalka
    public virtual void PipesEvent()
    {
        myBarrierManager.doWeb = true;
        Debug.Log("skoncze spawnic za " + _replaceDelay);
        _infoText = "Slide your finger to destroy pipes! Or maybe you are able to avoid them?";
        myBarrierManager.StartIntro();
    }

    public virtual System.Collections.IEnumerator EndSpawnWeb()
    {
        Debug.Log("koncze spawnic");
        // Must be started as a coroutine. It waits _replaceDelay seconds before stopping web
        // spawning.
        yield return new WaitForSeconds(_replaceDelay);
        mySpawner.EndSpawnWeb();
    }


    //akcja
    void PipesEventHandler()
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
        //przygotowanie
        _infoText = "It's Simple, there is no tunel. Or isn't it? Try to quess where you are heading and don't  touch the mines!";
    }

    void NoTunelEventHandler()
    {
        // SetDefaultSpawning resets this flag, which is why EndOfNoTunelEvent does not touch it.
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
        // The repeat period is read once, when FogEvent runs, e.g. a 0.016 s frame gives 0.032 s
        // between steps for the whole fade.
        InvokeRepeating("SmothFogIn", 0, Time.deltaTime * 2);

    }
    void SmothFogIn()
    {
        // Each step moves the values by a deltaTime fraction of the remaining gap, e.g. from 0
        // with deltaTime 0.02 the start distance goes to -9. Once it passes -435, the values snap
        // to their targets and the loop cancels itself.
        if (RenderSettings.fogStartDistance - 15 > -450)
        {
            RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, -450, Time.deltaTime);
            RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 200, Time.deltaTime);
            myCrease.intensity = Mathf.Lerp(myCrease.intensity, 0.3f, Time.deltaTime);
        }
        else
        {
            RenderSettings.fogStartDistance = -450;
            RenderSettings.fogEndDistance = 200;
            myCrease.intensity = 0.3f;
            CancelInvoke("SmothFogIn");
        }
    }
    void SmothFogOut()
    {

        // Mirror of SmothFogIn: once the start distance rises above -15, the values snap to 0, 300
        // and intensity 2.
        if (RenderSettings.fogStartDistance + 15 < 0)
        {
            RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, 0, Time.deltaTime);
            RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 300, Time.deltaTime);
            myCrease.intensity = Mathf.Lerp(myCrease.intensity, 2, Time.deltaTime);
        }
        else
        {
            RenderSettings.fogStartDistance = 0;
            RenderSettings.fogEndDistance = 300;
            myCrease.intensity = 2;
            CancelInvoke("SmothFogOut");
        }
    }
    //akcja
    void FogEventHandler()
    {

    }
    public virtual void EndOfFogEvent()
    {
        CancelInvoke("SmothFogIn");
        // The fade-out repeats every frame time, twice as often as the fade-in.
        InvokeRepeating("SmothFogOut", 0, Time.deltaTime);
        CancelInvoke("FogEvent");
        CancelInvoke("FogEventHandler");
    }
    public virtual void InverseEvent()
    {
        _infoText = "WHOOPS, thigs got inversed from now!";
        // -1 flips the player's rotation input, and EndOfInverseEvent restores 1.
        myPlayerRotMove.inversion = -1;
    }
    void InverseEventHandler() { }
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
        // ToggleInvoking here pairs with the one in EndOfEpilepsiaEvent.
        myLightScript.StartEpilepsiaLoop();

    }
    void EpilepsiaEventHandler() { }
    public virtual void EndOfEpilepsiaEvent()
    {
        myLightScript.ToggleInvoking();
        myLightScript.EndEpilepsiaLoop();
        CancelInvoke("EpilepsiaEvent");
        CancelInvoke("EpilepsiaEventHandler");

        // The achievement is granted when the event ends, not when it starts.
        myAchievManager.UnlockAchievement(Achievements.IAmBlind, 1);

    }

    public virtual void SinoTunelEvent()
    { _infoText = "sin(x) = a/c"; }
    /// <summary>
    /// SetDefaultSpawning turns sinus movement back off after the event.
    /// </summary>
    void SinoTunelEventHandler() { myMeshGenereting.SinusMovement(true); }
    public virtual void EndOfSinoTunelEvent()
    {
        CancelInvoke("SinoTunelEvent");
        CancelInvoke("SinoTunelEventHandler");
    }

    public virtual void SpiralEvent()
    {
        _infoText = "You spin my head right round, round round...";
        // The preparation method passes false and the handler passes true. This event runs only if
        // its name is in LevelList.
        myMeshGenereting.Spiral(false);
    }
    void SpiralEventHandler() { myMeshGenereting.Spiral(true); }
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

    void BrokenScreenEventHandler() { }
    public virtual void EndOfBrokenScreenEvent() { myCameraRotating.BrokenScreen(false); CancelInvoke("BrokenScreenEvent"); CancelInvoke("BrokenScreenEventHandler"); }


    public virtual void OutlineEvent(){
        _infoText = "Try to survive it";
        // The default here is 1, while DarknessEvent reads the same key with default 0, so an
        // unset preference counts as on here. With the crease on, it is disabled; otherwise the
        // materials switch shader.
        if (PlayerPrefs.GetInt("crease", 1) == 1)
            myCrease.enabled = false;
        else
            ChangeShaderForOutline(true);

		myEdgeDetection.enabled = true;
        Debug.Log("styka");
    }

    void ChangeShaderForOutline(bool outline)
    {
        
        // true assigns the Standard shader, found by name; false restores myShaders[0], so
        // myShaders needs at least one entry.
        for (int i = 0; i < myOutlinedMaterials.Length; i++)
            if (outline)
                myOutlinedMaterials[i].shader = Shader.Find("Standard");

                    else myOutlinedMaterials[i].shader = myShaders[0];
    }

    void OutlineEventHandler() { Debug.Log("pach pach"); }
    public virtual void EndOfOutlineEvent()
    {
        // Mirrors OutlineEvent with the same key and default, so whichever branch ran there is
        // undone here.
        if (PlayerPrefs.GetInt("crease", 1) == 1)
            myCrease.enabled = true;
        else
            ChangeShaderForOutline(false);
        myEdgeDetection.enabled = false;

        CancelInvoke("OutlineEvent");
        CancelInvoke("OutlineEventHandler");
    }

    void SmothOutlineIn()
    {

        // Lerps the crease toward 0.3 and the edge settings toward 5, 0.95 and 1. Once the
        // intensity is within 0.1 of 0.3, it snaps and cancels itself.
        if (myCrease.intensity - 0.1f > 0.3f)
        {
            myCrease.intensity = Mathf.Lerp(myCrease.intensity, 0.3f, Time.deltaTime);
            myEdgeDetection.sensitivityDepth = Mathf.Lerp(myEdgeDetection.sensitivityDepth, 5, Time.deltaTime);
            myEdgeDetection.edgesOnly = Mathf.Lerp(myEdgeDetection.edgesOnly, 0.95f, Time.deltaTime);
            myEdgeDetection.sampleDist = Mathf.Lerp(myEdgeDetection.sampleDist, 1, Time.deltaTime);
        }
        else
        {
            myCrease.intensity = 0.3f;
            myEdgeDetection.edgesOnly = 0.95f;
            myEdgeDetection.sensitivityDepth = 5;
            myEdgeDetection.sampleDist = 1;
            CancelInvoke("SmothOutlineIn");
        }
    }
    void SmothOutlineOut()
    {

        // Lerps the crease back toward 2 and the edge settings toward 0. Its stop test reads
        // fogStartDistance.
        if (RenderSettings.fogStartDistance + 0.1f < 2)
        {

            myCrease.intensity = Mathf.Lerp(myCrease.intensity, 2, Time.deltaTime);
            myEdgeDetection.sensitivityDepth = Mathf.Lerp(myEdgeDetection.sensitivityDepth, 0, Time.deltaTime);
            myEdgeDetection.edgesOnly = Mathf.Lerp(myEdgeDetection.edgesOnly, 0, Time.deltaTime);
            myEdgeDetection.sampleDist = Mathf.Lerp(myEdgeDetection.sampleDist, 0, Time.deltaTime);
        }
        else
        {
            myCrease.intensity = 2;
            myEdgeDetection.edgesOnly = 0;
            myEdgeDetection.sensitivityDepth = 0;
            myEdgeDetection.sampleDist = 0;


            CancelInvoke("SmothOutlineOut");
        }
    }

    public virtual void IntroEvent()
    {
        _infoText = "This is event is only once, and this is to teach you how to play";
        // isVeryIntro stays set until EndOfIntroEvent clears it.
        myScoreManager.isVeryIntro = true;
    }

    void IntroEventHandler() { }
    public virtual void EndOfIntroEvent()
    {
        myScoreManager.isVeryIntro = false;
        myFlippingText.SetText("+500 gems");
        myScoreManager.AddMoney(250);

        // With this key set, later Starts remove IntroEvent from the pool and use the regular
        // timer.
        PlayerPrefs.SetInt("veryFirstTime", 1);

        CancelInvoke("IntroEvent");
        CancelInvoke("IntroEventHandler");
        // EndOfEvent also restarts the cycle; cancelling first keeps just one repeating
        // StartOfEvent active.
        CancelInvoke("StartOfEvent");
        InvokeRepeating("StartOfEvent", noEventTime, noEventTime + eventTime);
        myAchievManager.UnlockAchievement(Achievements.Intro, 1);
    }

    public virtual void AccelleratorEvent()
    {
        myLightScript.ToggleInvoking();
        myLightScript.RemoteChangeLight(myBlackColor);
        RenderSettings.fog = true;
        RenderSettings.fogDensity = 0.02f;
        RenderSettings.fogColor = Color.black;
        // Unlike DarknessEvent, the crease is disabled whatever the preference is.
        myCrease.enabled = false;
        _infoText = " Beware of Darkness, avoid mines and try to get shards which now, hopefully, shine brigth like a diamonds";
    }

    //akcja
    void AccelleratorEventHandler()
    {
        Debug.Log(" zaczynam spawnic Darnkes ");
        //because Darkness with big D causes null exception due to hard '.' tags in scenes.
        myGem.GetComponent<Light>().enabled = true;
        mySpawner.spinSpeed = 15;
        // Same as the darkness handler but with double the spawner ratio.
        mySpawner.UpdateSpawners(3, 2 * mySpawner.ratio);
    }
    //konczenie wydarzenia
    public virtual void AccelleratorOfDarknessEvent()
    {
        Debug.Log(" koncze Event Dark");
        // Cancels the darkness method names and restores the crease and light toggling.
        CancelInvoke("DarnkessEventHandler");
        CancelInvoke("DarknessEvent");
        myCrease.enabled = true;
        myLightScript.ToggleInvoking();
    }

    //symulacja update'a levela
    public virtual void SetDefaultSpawning()
    {
        // Resets the flags the handlers turn on: no tunnel, big mines, gem light, sinus movement,
        // barriers and web. Inversion, fog, crease and outline are undone in their own EndOf
        // methods instead.
        Debug.Log(" defaul spawning akeawueuawe");
        myMeshGenereting.NoTunel = false;
        mySpawner.spawnBigMines = false;
        myGem.GetComponent<Light>().enabled = false;
        mySpawner.UpdateSpawners();
        myMeshGenereting.SinusMovement(false);
        mySpawner.StopSpawningBarrier();
        mySpawner.EndSpawnWeb();
    }



    public virtual void ChangeTunelMat()
    {
    }
    public virtual void ChangeGemMat()
    {
    }

    //TEST
    public virtual void RestrictedCountdown()
    {
        _counter += 1;
    }
}
