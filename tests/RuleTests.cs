/*
 * Each test pushes one rule of the game to its edge: the bus brakes before reversing and has a
 * speed cap, tilt steering lags a frame, reset keeps the heading, the rate prompt repeats, traffic
 * cars follow waypoints, fuel runs down by ticks, the lamps interact, and the round-end guards
 * hold. Several tests set fields, call methods directly or step single frames with Engine.Frame to
 * reach states that typed commands cannot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Harness
{
    /// <summary>
    /// Rolling backward at -10, up brakes at 100 with no torque, and at speed 60 the cap gives
    /// brake 10 and no torque. The same holds for down: rolling forward it brakes at 100, and at
    /// -15 the reverse cap gives brake 10.
    /// </summary>
    [Fact]
    public void BusBrakesFirstWhileTheWheelsRollTheOtherWayAndCapsItsSpeed()
    {
        Drive(2);
        WheelCollider wheel = Get<BusDrive>("Bus1").RLWheelCollider;
        Do("speed -10", "key up");
        Assert.Equal((100f, 0f), (wheel.brakeTorque, wheel.motorTorque));
        Do("speed 60");
        Assert.Equal((10f, 0f), (wheel.brakeTorque, wheel.motorTorque));
        Do("release up", "speed 10", "key down");
        Assert.Equal(100f, wheel.brakeTorque);
        Do("speed -15");
        Assert.Equal((10f, 0f), (wheel.brakeTorque, wheel.motorTorque));
    }

    /// <summary>
    /// Tilt sets currentsteer at once, but the wheel only takes the angle after one more frame.
    /// </summary>
    [Fact]
    public void TiltReachesTheWheelsOneFrameLate()
    {
        Drive(1);
        BusDrive bus = Get<BusDrive>("Bus1");
        Do("tilt 0.3");
        Assert.Equal(0f, bus.FLWheelCollider.steerAngle);
        Assert.Equal(15f, bus.currentsteer, 3);
        Engine.Frame();
        Assert.Equal(15f, bus.FLWheelCollider.steerAngle, 3);
    }

    /// <summary>
    /// Reset on level 2 clears the 40-degree roll, keeps the 90-degree heading and lifts the bus to
    /// y 1.6.
    /// </summary>
    [Fact]
    public void ResetLiftsTheBusAndKeepsItsHeading()
    {
        Drive(2, "Level=2");
        Transform bus = Obj("Bus1").transform;
        bus.rotation = Quaternion.Euler(0f, 90f, 40f);
        Do("reSet");
        Assert.Equal(new Vector3(0f, 90f, 0f), bus.eulerAngles);
        Assert.Equal(1.6f, bus.position.y, 3);
    }

    /// <summary>
    /// The prompt shows once unlockLevel reaches ForRateUs, and showing it raises ForRateUs by 3,
    /// from 3 to 6. The next start at level 3 therefore stays quiet.
    /// </summary>
    [Fact]
    public void RatePromptShowsAtEachThirdUnlockedLevel()
    {
        string prefs = Prefs("new123=123", "ForRateUs=3", "unlockLevel=2");
        Start("level1", prefs);
        Assert.False(Get<Canvas>("rateUsCan").enabled);
        PlayerPrefs.SetInt("unlockLevel", 3);
        Start("level1", prefs);
        Assert.True(Get<Canvas>("rateUsCan").enabled);
        Assert.Equal(6, PlayerPrefs.GetInt("ForRateUs"));
        Start("level1", prefs);
        Assert.False(Get<Canvas>("rateUsCan").enabled);
    }

    /// <summary>
    /// Waypoint 4 wraps to 1. At 12 km/h, which is 12/3.6 m/s, near a waypoint the drive torque
    /// drops to -1, and away from it the torque is back to 10.
    /// </summary>
    [Fact]
    public void TrafficCarWrapsToTheFirstWaypointSlowsNearOneAndResetsWhenStuck()
    {
        Drive(2);
        PoliceCar taxi = Get<PoliceCar>("taxi 1_1");
        taxi.curentObj = 4;
        taxi.transform.position = new Vector3(-13.86f, 0.5f, -20f);
        Do("wait 0.02");
        Assert.Equal(1, taxi.curentObj);

        taxi.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 12f / 3.6f);
        taxi.transform.position = new Vector3(-13.86f, 0.5f, 16f);
        Do("wait 0.02");
        Assert.Equal(-1f, taxi.RearLeftWheel.motorTorque);
        taxi.transform.position = new Vector3(-13.86f, 2f, 6.38f);
        Do("wait 0.02");
        Assert.Equal(10f, taxi.RearLeftWheel.motorTorque);

        // Stuck near waypoint 3 for 4.5 s, the car is put back at waypoint 1's spot. Moved to the
        // origin and then to z 8, it stays put through two 5 s waits and keeps waypoint 3.
        taxi.curentObj = 3;
        Do("wait 4.5");
        Assert.Equal(new Vector3(-13.86f, 0.5f, 6.38f), taxi.transform.position);
        Assert.Equal(1, taxi.curentObj);
        taxi.curentObj = 3;
        taxi.transform.position = new Vector3(0f, 0.5f, 0f);
        Do("wait 5");
        Assert.Equal(3, taxi.curentObj);
        taxi.transform.position = new Vector3(0f, 0.5f, 8f);
        Do("wait 5");
        Assert.Equal(new Vector3(0f, 0.5f, 8f), taxi.transform.position);
    }

    /// <summary>
    /// Before tick 179 there is no no-fuel panel and health is 11. One second later the panel
    /// replaces Main and the bar reads 0.105, and two more seconds bring health to 10.5.
    /// </summary>
    [Fact]
    public void FuelRunsOutAtTheHundredAndSeventyNinthTick()
    {
        Start("playarea");
        p_cardrive car = Get<p_cardrive>("car");
        while (car.i < 179)
            Engine.Frame();
        Assert.False(car.noFuel.enabled);
        Assert.Equal(11f, car.health);
        Do("wait 1");
        Assert.True(car.noFuel.enabled && !car.Main.enabled);
        Assert.Equal(0.105f, car.EnergyBar.size, 3);
        Do("wait 2");
        Assert.Equal(10.5f, car.health);
    }

    /// <summary>
    /// The right indicator turns the left one off and shows the r1 texture, and switching the
    /// hazard lights off leaves all four lamps dark.
    /// </summary>
    [Fact]
    public void OneIndicatorAtATimeAndHazardOffClearsEveryLamp()
    {
        Start("playarea");
        p_cardrive car = Get<p_cardrive>("car");
        Do("leftindicator", "wait 0.1");
        Assert.True(car.indicatorleft.enabled);
        Do("rightindicator", "wait 0.25");
        Assert.False(car.indicatorleft.enabled);
        Assert.Equal("r1", car.rightindi.texture.name);
        Do("parkinglight", "wait 0.1", "parkinglight", "wait 0.3");
        Assert.False(car.indicatorleft.enabled || car.indicatorright.enabled || car.backleft.enabled || car.backright.enabled);
    }

    /// <summary>
    /// On level 10 two box hits show two stars, yet the saved three stars stay and the unlock stays
    /// at 10. A second completion still shows two stars.
    /// </summary>
    [Fact]
    public void LevelCompletesAndEndsOnceStarsStayAndTheUnlockStopsAtTen()
    {
        Drive(2, "Level=10", "unlockLevel=10", "starLevel10=3");
        PlayArea area = Get<PlayArea>("Main Camera");
        Do("hit Box", "hit Box");
        area.gameComplete();
        Assert.Equal("twoStar", Get<RawImage>("starImage").texture.name);
        Assert.Equal(3, PlayerPrefs.GetInt("starLevel10"));
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Do("hit Box", "hit Box");
        area.gameComplete();
        Assert.Equal("twoStar", Get<RawImage>("starImage").texture.name);

        // With the canvas hidden, a second GameOverCall does not show it again. A later completion
        // still unlocks level 10 and saves three stars for an undamaged level 9.
        Drive(2, "Level=9", "unlockLevel=3");
        area = Get<PlayArea>("Main Camera");
        area.GameOverCall();
        area.gameOver.enabled = false;
        area.GameOverCall();
        Assert.False(area.gameOver.enabled);
        area.gameComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Assert.Equal(3, PlayerPrefs.GetInt("starLevel9"));
    }
}
