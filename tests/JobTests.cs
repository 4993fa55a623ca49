/*
 * Each test starts a scene through the harness, types the commands a player would, and checks the
 * printed lines, the saved PlayerPrefs and the object state that follow. Start loads a scene with
 * a prefs file, and Do returns only what its own commands printed, so each assertion sees the
 * output of one step. Several tests pass the same prefs file to more than one Start, which checks
 * that a choice outlives a scene restart. Web checks fail by default and pass only inside
 * Online().
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test a job, through the example's scenes and typed input.</summary>
public class JobTests : Harness
{
    /// <summary>
    /// The prefs file starts empty, yet the splash scene starts the music and the test expects a
    /// stored sound setting of 1, so sound begins switched on.
    /// </summary>
    [Fact]
    public void SplashSoundSwitchKeepsTheChoiceAndTheMusicFollows()
    {
        string prefs = Prefs();
        Assert.Contains("Sound started: backgrnd", Start("splash", prefs));
        Assert.Equal(1, PlayerPrefs.GetInt("CityTruck_Sound"));
        // The stop line appears only because the music was playing, since AudioSource.Stop prints
        // nothing for a silent source.
        Assert.Contains("Sound stopped: backgrnd", Do("SoundOffClick"));
        Assert.False(Get<RawImage>("soundOn").enabled);
        Assert.True(Get<RawImage>("soundOff").enabled);

        // Restarting with the same file keeps sound off, so neither the splash nor the scene that
        // playClick loads starts any sound.
        Assert.DoesNotContain("Sound started", Start("splash", prefs, "playClick"));
        Start("splash", prefs);
        // The test expects a second SoundOnClick to print nothing, which means it does not call
        // Play on music that is already on.
        Assert.Contains("Sound started: backgrnd", Do("SoundOnClick"));
        Assert.True(Get<RawImage>("soundOn").enabled);
        Assert.Equal("", Do("SoundOnClick"));
    }

    /// <summary>
    /// After half a second on the splash both a banner and an interstitial are expected, then the
    /// share panel swaps canvases with the main menu and back.
    /// </summary>
    [Fact]
    public void SplashMenu()
    {
        string shown = Start("splash", null, "wait 0.5");
        Assert.Contains("Banner ad shown", shown);
        Assert.Contains("Interstitial ad shown", shown);
        Do("shareClick");
        Assert.True(Get<Canvas>("shareCanvas").enabled && !Get<Canvas>("mainCanvas").enabled);
        Assert.True(Get<Animation>("shareAnimation").IsPlaying("share"));
        Do("shareClose");
        Assert.True(!Get<Canvas>("shareCanvas").enabled && Get<Canvas>("mainCanvas").enabled);
        // Each of the three link buttons opens one URL, so splitting the output on the prefix
        // gives four pieces, which is 3 after subtracting one.
        Assert.Equal(3, Do("rateUsClick", "moreGameClick", "PrivacyPolicyClick").Split("Open URL http").Length - 1);
        // Quit must print its line and also raise Engine.quit, the flag the engine reads to stop.
        Assert.Contains("Quit", Do("quitClick"));
        Assert.True(Engine.quit);
        Assert.Contains("Scene loaded: controller1", Start("splash", null, "playClick"));
    }

    /// <summary>
    /// The buttons map in order to the modes 1 to 4, the numbers Drive passes later, and each
    /// choice goes on to level1.
    /// </summary>
    [Fact]
    public void ControlChoiceSavesTheModeAndBackGoesToSplash()
    {
        string[] buttons = { "tiltClick", "buttonClick", "wheelClick", "joyStickClick" };
        for (int i = 0; i < 4; i++)
        {
            Assert.Contains("Scene loaded: level1", Start("controller1", null, buttons[i]));
            Assert.Equal(i + 1, PlayerPrefs.GetInt("Control"));
        }
        string back = Start("controller1", null, "backClick");
        Assert.Contains("Interstitial ad shown", back);
        Assert.Contains("Scene loaded: splash", back);
    }

    /// <summary>
    /// With no prefs the menu stores unlockLevel 1: level 1 is open, level 2 is locked and level 1
    /// shows zero stars.
    /// </summary>
    [Fact]
    public void LevelMenu()
    {
        Start("level1");
        Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(Get<RawImage>("lock1").enabled);
        Assert.True(Get<RawImage>("lock2").enabled);
        Assert.Equal("zeroStar", Get<RawImage>("star1").texture.name);
        // A click on a locked level prints nothing and loads no scene.
        Assert.Equal("", Do("Level2"));
        Assert.Contains("Scene loaded: playarea1", Do("Level1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));

        // With three levels unlocked and stars saved for two of them, each star image matches its
        // saved count, the lock moves to level 4 and the rate prompt is showing.
        Start("level1", Prefs("new123=123", "unlockLevel=3", "ForRateUs=3", "starLevel1=3", "starLevel2=2"));
        Assert.Equal(new[] { "threeStar", "twoStar", "zeroStar" }, new[] { 1, 2, 3 }.Select(i => Get<RawImage>("star" + i).texture.name));
        Assert.False(Get<RawImage>("lock3").enabled);
        Assert.True(Get<RawImage>("lock4").enabled);
        Assert.True(Get<Canvas>("rateUsCan").enabled);
        Assert.Contains("Open URL", Do("rateClick"));
        Do("rateClose");
        Assert.False(Get<Canvas>("rateUsCan").enabled);
        // Level 3 goes through the Loading scene, unlike level 1, which loads playarea1 directly.
        Assert.Contains("Scene loaded: Loading", Do("Level3"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        string back = Start("level1", null, "backClick");
        Assert.Contains("Interstitial ad shown", back);
        Assert.Contains("Scene loaded: controller1", back);
    }

    [Fact]
    public void LoadingLoadsTheBusScene() =>
        Assert.Contains("Scene loaded: playarea1", Start("Loading"));

    /// <summary>
    /// Control=2 is the buttons mode, which is checked at the end through the visible panel.
    /// </summary>
    [Fact]
    public void VehicleChooser()
    {
        Start("level1", Prefs("CityTruck_Sound=1", "Control=2"), "Level1");
        Assert.True(Get<Canvas>("chooseCarCan").enabled);
        Assert.True(Obj("Bus1").activeSelf && !Obj("Bus2").activeSelf);
        // There are two buses: Bus1 is index 0 and Bus2 is index 1, and a left hit from Bus1 wraps
        // to Bus2. A right hit from Bus2 gives index 0 and the next gives 1.
        Do("getLeftHit");
        Assert.True(Obj("Bus2").activeSelf && !Obj("Bus1").activeSelf);
        Do("getRightHit");
        Assert.True(Obj("Bus1").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("selectedCar"));
        Do("getRightHit");
        Assert.Equal(1, PlayerPrefs.GetInt("selectedCar"));

        // Play hides the banner and plays the start sound, and after 1.2 s the chosen bus has
        // started at its spawn point, with the main camera following it and the map camera over
        // it.
        string play = Do("getPlayHit", "wait 1.2");
        Assert.Contains("Banner ad hidden", play);
        Assert.Contains("Sound started: letsPlay", play);
        Assert.True(Get<BusDrive>("Bus2").getStarted);
        Assert.Equal(new Vector3(-28f, 0.6f, 32.2f), Obj("Bus2").transform.position);
        Assert.True(Get<Canvas>("playAreaCan").enabled && !Get<Canvas>("chooseCarCan").enabled);
        Assert.Equal("Bus2", Get<carcamcsharp>("Main Camera").car.name);
        Assert.Equal(-28f, Obj("MapCam").transform.position.x, 3);
        Assert.Equal("1", Get<Text>("timeText").text);
        Assert.True(Obj("buttons panel").activeSelf && !Obj("tilt panel").activeSelf);

        // The video button needs a successful web check, so Online() is what lets the interstitial
        // show.
        using (Online())
            Assert.Contains("Interstitial ad shown: YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID", Do("WatchVideoToTruck"));
    }

    /// <summary>
    /// Control=2 allows both the on-screen pedals and the arrow keys, which are compared against
    /// each other here.
    /// </summary>
    [Fact]
    public void BusPedalsAndEachControlModeSteer()
    {
        Start("level1", Prefs("Control=2", "CityTruck_Sound=1"), "Level1", "getPlayHit", "wait 0.3");
        WheelCollider wheel = Get<BusDrive>("Bus1").FLWheelCollider;
        // Holding up at speed 20 for 5.5 s plays the woho sound; speed is then set back to 0 so
        // the pedal checks below start from rest.
        Assert.Contains("Sound started: woho", Do("key up", "speed 20", "wait 5.5", "release up", "speed 0"));
        Do("forCheckDown");
        Assert.Equal(100f, wheel.motorTorque);
        Do("forCheckUp", "revCheckDown");
        // Reverse torque is half of the forward value, -50 against 100, and the up key gives the
        // same torque as the forward pedal.
        Assert.Equal(-50f, wheel.motorTorque);
        Do("revCheckUp", "key up");
        Assert.Equal(100f, wheel.motorTorque);
        Do("release up", "leftCheckDown");
        Assert.Equal(-30f, wheel.steerAngle);

        // Each mode starts fresh through Drive. Tilt 0.3 gives 15 degrees, wheel -100 gives -15
        // and raises leftCheck, and stick 0.4 gives 10.
        Drive(1);
        Do("tilt 0.3", "wait 0.1");
        Assert.Equal(15f, Get<BusDrive>("Bus1").FLWheelCollider.steerAngle, 3);
        Drive(3);
        Do("wheel -100", "wait 0.1");
        Assert.Equal(-15f, Get<BusDrive>("Bus1").FLWheelCollider.steerAngle, 3);
        Assert.True(Get<BusDrive>("Bus1").leftCheck);
        // After the wheel is let go, one second is enough for the angle to return to exactly 0.
        Do("release wheel", "wait 1");
        Assert.Equal(0f, Get<BusDrive>("Bus1").FLWheelCollider.steerAngle);
        Drive(4);
        Do("stick 0.4", "wait 0.1");
        Assert.Equal(10f, Get<BusDrive>("Bus1").FLWheelCollider.steerAngle, 3);
    }

    /// <summary>
    /// One tree hit leaves the life bar at 0.78, and the tree is retagged Unused and given a mass
    /// of 18.
    /// </summary>
    [Fact]
    public void CrashesCostLifeAndAnEmptyBarEndsTheRound()
    {
        Drive(2);
        Do("hit Tree");
        Assert.Equal(0.78f, Get<BusDrive>("Bus1").lifeScroll.size, 3);
        Assert.Equal("Unused", Obj("Tree 1").tag);
        Assert.Equal(18f, Get<Rigidbody>("Tree 1").mass);
        // Four more box hits empty the bar, but the game-over canvas only appears between 4.9 and
        // 5.1 s later, so the round ends after a delay.
        Do("hit Box", "hit Box", "hit Box", "hit Box", "wait 4.9");
        Assert.False(Get<Canvas>("gameOver").enabled);
        Do("wait 0.2");
        Assert.True(Get<Canvas>("gameOver").enabled);
    }

    /// <summary>
    /// Stopping on the pickup point shows a parking bar part-filled. Moving at speed 10 hides it
    /// and leaves health at 0. Standing still for 1.2 s boards the passenger, which hides the
    /// pickup and shows the drop point, and the same stop at the drop point clears it.
    /// </summary>
    [Fact]
    public void PassengerBoardsAndGetsOffAtStops()
    {
        Drive(2);
        Do("enter PickUpPoint", "wait 0.5");
        Assert.True(Obj("parking bar").activeSelf);
        Assert.InRange(Get<Scrollbar>("parking bar").size, 0.3f, 0.7f);
        Do("speed 10", "wait 0.1");
        Assert.False(Obj("parking bar").activeSelf);
        Assert.Equal(0, Get<PlayArea>("Main Camera").health);
        Do("speed 0", "wait 1.2");
        Assert.False(Obj("PickUpPoint").activeSelf);
        Assert.True(Obj("DropPoint").activeSelf);
        Do("speed 10", "wait 0.1", "enter DropPoint", "speed 0", "wait 1.2");
        Assert.False(Obj("DropPoint").activeSelf);
    }

    /// <summary>
    /// A single box hit still earns three stars and unlocks level 2, and the level menu reloaded
    /// from the same file shows both.
    /// </summary>
    [Fact]
    public void FinishGivesStarsAndTheNextLevel()
    {
        string prefs = Prefs("Control=2", "Level=1", "new123=123");
        Start("playarea1", prefs, "wait 0.5", "hit Box", "ground Finish");
        Assert.True(Get<Canvas>("levelComplete").enabled);
        Assert.Equal("threeStar", Get<RawImage>("starImage").texture.name);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Start("level1", prefs);
        Assert.False(Get<RawImage>("lock2").enabled);
        Assert.Equal("threeStar", Get<RawImage>("star1").texture.name);
    }

    /// <summary>
    /// Hitting the boy plays his Deth clip, turns the camera to the front and stops the timer, and
    /// game over follows about 5 s later. Hitting the patient ends the round within 0.1 s.
    /// </summary>
    [Fact]
    public void PedestriansEndTheRoundWhenHitAndWaitForCars()
    {
        Drive(2);
        Do("hit BusStopBoy");
        Assert.True(Get<Animation>("BusStopBoy").IsPlaying("Deth"));
        Assert.True(BusDrive.enableCameraFrontSide);
        Assert.False(PlayArea.forTimer);
        Do("wait 5.1");
        Assert.True(Get<Canvas>("gameOver").enabled);
        Drive(2);
        Do("hit Patient", "wait 0.1");
        Assert.True(Get<Canvas>("gameOver").enabled);

        // While the taxi is in the crossing the walker stops on its Idle clip and keeps its exact
        // position. Once the taxi leaves it walks the C1 clip and covers about 1.2 units in a
        // second.
        Do("enter Crossing by taxi 1_1");
        Assert.False(Get<CharacterWalking>("Walker").Walk);
        Assert.True(Get<Animation>("Walker").IsPlaying("Idle"));
        Vector3 stood = Obj("Walker").transform.position;
        Do("wait 1");
        Assert.Equal(stood, Obj("Walker").transform.position);
        Do("leave Crossing by taxi 1_1", "wait 1");
        Assert.True(Get<Animation>("Walker").IsPlaying("C1"));
        Assert.InRange(Obj("Walker").transform.position.x - stood.x, 1.1f, 1.3f);

        // When the taxi and the bus are both in the crossing, the taxi leaving is not enough, and
        // the walker only sets off once the bus has left as well.
        Start("playarea", null, "enter Crossing by taxi 1_1", "enter Crossing", "leave Crossing by taxi 1_1");
        Assert.False(Get<CharacterWalking>("Walker").Walk);
        Do("leave Crossing");
        Assert.True(Get<CharacterWalking>("Walker").Walk);
    }

    /// <summary>
    /// At this point on its path the taxi steers hard left, below -30 degrees, with drive torque
    /// 10. When the bus enters its trigger it sounds the horn and brakes at 50000, and it lets go
    /// of the brakes when the bus leaves.
    /// </summary>
    [Fact]
    public void TrafficCarFollowsItsPathAndStopsForTheBus()
    {
        Drive(2);
        PoliceCar taxi = Get<PoliceCar>("taxi 1_1");
        taxi.transform.position = new Vector3(-3.86f, 0.5f, 10f);
        Do("wait 0.1");
        Assert.True(taxi.FrontLeftWheel.steerAngle < -30f);
        Assert.Equal(10f, taxi.RearLeftWheel.motorTorque);
        Assert.Contains("Sound started: horn", Do("enter taxi 1_1"));
        Assert.Equal(50000f, taxi.RearLeftWheel.brakeTorque);
        Do("leave taxi 1_1");
        Assert.Equal(0f, taxi.FrontLeftWheel.brakeTorque);
    }

    /// <summary>
    /// In tilt mode a mark needs speed 30 and tilt 0.3 together: less tilt, speed 5, or wheels off
    /// the ground each clear it. In buttons mode a right key held at speed 20 shows it until the
    /// key is released.
    /// </summary>
    [Fact]
    public void SkidMarkOnSharpFastTurnsOnly()
    {
        Drive(1);
        GameObject mark = Obj("SkidMarkPrefab");
        Do("speed 30", "tilt 0.3", "wait 0.1");
        Assert.True(mark.activeSelf);
        Do("tilt 0.1", "wait 0.1");
        Assert.False(mark.activeSelf);
        Do("speed 5", "tilt 0.3", "wait 0.1");
        Assert.False(mark.activeSelf);
        Do("speed 30", "ground none", "wait 0.1");
        Assert.False(mark.activeSelf);
        Drive(2);
        Do("key up", "speed 20", "key right", "wait 0.1");
        Assert.True(Obj("SkidMarkPrefab").activeSelf);
        Do("release right", "wait 0.1");
        Assert.False(Obj("SkidMarkPrefab").activeSelf);
    }

    /// <summary>
    /// The chase camera sits 6.4 units along the bus's negative right axis and 1.4 up, and the map
    /// camera sits 60 above the bus. A crash at speed plays ouch and moves the camera to the
    /// positive side.
    /// </summary>
    [Fact]
    public void ChaseCameraBehindTheBusAndInFrontAfterACrash()
    {
        Drive(2);
        Transform bus = Obj("Bus1").transform, camera = Obj("Main Camera").transform;
        Assert.Equal(bus.position - bus.right * 6.4f + Vector3.up * 1.4f, camera.position);
        Assert.Equal(new Vector3(bus.position.x, 60f, bus.position.z), Obj("MapCam").transform.position);
        Assert.Contains("Sound started: ouch", Do("speed 30", "key up", "hit House"));
        Assert.Equal(bus.position + bus.right * 6.4f + Vector3.up * 1.4f, camera.position);
    }

    /// <summary>
    /// atmosphere=7 gives the night snow setting: no sun, a snow material on the hill and the night
    /// skybox.
    /// </summary>
    [Fact]
    public void CarSceneControls()
    {
        Start("playarea", Prefs("atmosphere=7"));
        Assert.False(Get<Light>("sun").enabled);
        Assert.Equal("snowmaterial", Get<Renderer>("hil8").material.name);
        Assert.Equal("nightsky", RenderSettings.skybox.name);
        p_cardrive car = Get<p_cardrive>("car");
        // The booster shows 1 and runs the side particles, and after 10.1 s the torque is 150 and
        // the particles have stopped.
        Do("BusterStart");
        Assert.Equal("1", car.tt1.text);
        Assert.True(car.leftside.IsAlive(false));
        Do("wait 10.1");
        Assert.Equal(150f, car.maxTroque);
        Assert.False(car.leftside.IsAlive(false));
        Do("headlightonoff");
        Assert.Equal(4f, car.headleft.intensity);
        Do("parkinglight", "wait 0.11");
        Assert.True(car.indicatorleft.enabled && car.backright.enabled);
        // Pausing shows the pause panel and sets the time scale so that deltaTime reads 0.
        Do("pauseclick", "wait 2");
        Assert.True(car.pause1.enabled);
        Assert.Equal(0, Time.deltaTime);
        // A first cameraSet sets the follow distance to 1.7, and a second switches from the main
        // camera to cam2.
        Do("resume", "cameraSet");
        Assert.Equal(1.7f, Get<carcamcsharp>("Main Camera").distance);
        Do("cameraSet");
        Assert.True(car.cam2.enabled && !car.maincamera.enabled);
        Do("wheel 200", "wait 0.1");
        Assert.Equal(30f, car.FrontLeftWheel.steerAngle, 3);
        // Double fuel saves doublefuel 1 only while online. Offline it shows the no-internet
        // panel, and closing that panel reveals the no-fuel panel.
        using (Online())
            Do("doubleclick");
        Assert.Equal(1, PlayerPrefs.GetInt("doublefuel"));
        Do("doubleclick");
        Assert.True(car.nointernet.enabled);
        Do("nointernetclose");
        Assert.True(car.noFuel.enabled);
        // Rate disables its own button and loads choosecar 0.2 s later.
        Do("p_cardrive.rateus");
        Assert.False(car.rate.interactable);
        Assert.Contains("Scene loaded: choosecar (empty", Do("wait 0.2"));
        Start("playarea");
        Assert.Contains("Scene loaded: playarea", Do("restart"));
        Assert.Contains("Scene loaded: splash", Do("home"));
    }

    /// <summary>
    /// The Instance kept from the splash survives a scene load, and a second ads object added by
    /// hand does not replace it, so exactly one remains.
    /// </summary>
    [Fact]
    public void OneAdsObjectInterstitialsReloadAndBackQuits()
    {
        string start = Start("splash");
        Assert.Contains("StartApp banner ad shown", start);
        var ads = GoogleMobileAdsDemoScript.Instance;
        new GameObject("ForAdd").AddComponent<GoogleMobileAdsDemoScript>();
        Do("playClick");
        Assert.True(ads == GoogleMobileAdsDemoScript.Instance && ads);
        Assert.Single(Engine.Scripts.OfType<GoogleMobileAdsDemoScript>());
        // Two interstitials in a row both show, so each one is reloaded after it is shown.
        for (int i = 0; i < 2; i++)
            Assert.Contains("Interstitial ad shown", Do("showI"));
        Assert.Contains("StartApp interstitial ad shown", Do("showAtartAppIntertial"));
        // Releasing escape on the splash quits.
        Start("splash", null, "release escape");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// The splash image changes every 2 s, from image1 through image2 and image3 and back to
    /// image1.
    /// </summary>
    [Fact]
    public void SplashImagesCycleAndMoreGamesOpens()
    {
        Start("splash");
        RawImage image = Get<RawImage>("first");
        string[] seen = Enumerable.Range(0, 3).Select(_ => { Do("wait 2"); return image.texture.name; }).ToArray();
        Assert.Equal(new[] { "image2", "image3", "image1" }, seen);
        Assert.Contains("Open URL", Do("change.click"));
    }

    /// <summary>
    /// A tree hit spawns a leaves clone with a burst child. At 0.5 s the burst is emitting and
    /// turned 85 to 100 degrees about y, and by 2 s both are destroyed, so the Unity object test on
    /// each reads false.
    /// </summary>
    [Fact]
    public void EffectsPlayOutThenGo()
    {
        Drive(2);
        Do("hit Tree");
        GameObject leaves = Obj("leaves(Clone)");
        ParticleSystem burst = Obj("leaves burst").GetComponent<ParticleSystem>();
        Do("wait 0.5");
        Assert.True(burst.enableEmission && burst.IsAlive(true));
        Assert.InRange(Obj("leaves burst").transform.eulerAngles.y, 85f, 100f);
        Do("wait 1.5");
        Assert.False(Obj("leaves burst"));
        Assert.False(leaves);
    }

    /// <summary>
    /// On the 1032 by 600 screen the play button scales with its canvas to 300 by 120.
    /// </summary>
    [Fact]
    public void ButtonScalesWithItsCanvas()
    {
        Start("splash");
        Assert.Equal(new Vector2(300f, 120f).ToString(), ((RectTransform)Obj("play button").transform).sizeDelta.ToString());
    }

    /// <summary>
    /// The gizmos command prints what was drawn: three route lines, the last one ending in a sphere
    /// of radius 0.1 at its end point.
    /// </summary>
    [Fact]
    public void PathDrawsItsRoute()
    {
        string drawn = Start("playarea1", null, "gizmos");
        Assert.Equal(3, drawn.Split('\n').Count(d => d.StartsWith("line ")));
        Assert.Contains("line (-13.86, 0.5, 20) (10, 0.5, 20)\nsphere (10, 0.5, 20) 0.1\n", drawn);
    }
}
