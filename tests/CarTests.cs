/*
 * xUnit tests that drive the car scripts through the stub engine: each test starts from Play.Fresh
 * or Play.Level with a car file, acts by setting touches, input axes, transform positions or
 * button clicks, then advances time with Engine.Frame or Engine.Frames. Results are read back
 * through Player.Instance, PlayerPrefs, CarSettings and the components of found objects. Player
 * coins, PlayerPrefs and the scene's root objects are static and outlive a single call, so later
 * steps inside a test see what earlier steps changed.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests
{
    [Fact]
    public void CarSettingsLoadFromBuiltInThenSavedCopy_AndAVersionChangeResetsOnlyAnUnownedPrice()
    {
        Play.Fresh("baracuda.xml");
        CarSettings cherokee = new CarSettings("cherokee.xml");
        Assert.Equal(6000, cherokee.price);
        Assert.Equal(0.81f, cherokee.suspensionSettings.whealRadius);
        Assert.Equal(SuspensionType._kAWD, cherokee.engineSettings.suspensionType);
        Assert.Equal(new Vector2(2.81f, -1.3f), cherokee.suspensionSettings.frontWheal);

        // Editing the saved copy under the file's key and loading again gives 5, so a saved copy
        // takes precedence over the built-in 6000.
        PlayerPrefs.SetString("cherokee.xml", PlayerPrefs.GetString("cherokee.xml").Replace("6000", "5"));
        Assert.Equal(5, new CarSettings("cherokee.xml").price);
        // A changed stored version makes the next load give the built-in 6000 again. The second
        // load still gives 6000, so the reset also replaced the saved copy rather than affecting
        // one load only.
        PlayerPrefs.SetFloat("cherokee.xmlversion", 1f);
        Assert.Equal(6000, new CarSettings("cherokee.xml").price);
        Assert.Equal(6000, new CarSettings("cherokee.xml").price);

        Player.Instance.Coins = 6000;
        new CarSettings("cherokee.xml").BuyCar();
        // Once bought, the price reads 0, and a version change keeps that 0 instead of restoring
        // 6000.
        PlayerPrefs.SetFloat("cherokee.xmlversion", 1f);
        Assert.Equal(0, new CarSettings("cherokee.xml").price);

        CarSettings evo = new CarSettings("evolution.xml");
        // Checks that collider points keep their file order: the point after (-3.6, 0.4) is (-3.8,
        // 0.2).
        int i = evo.colliderPath.IndexOf(new Vector2(-3.6f, 0.4f));
        Assert.Equal(new Vector2(-3.8f, 0.2f), evo.colliderPath[i + 1]);
    }

    [Fact]
    public void BuyingACarTakesItsPriceOnlyWhenTheCoinsReach()
    {
        Play.Fresh("baracuda.xml");
        // 2999 is one short of the 3000 price, so the purchase fails and neither the coins nor the
        // price change.
        Player.Instance.Coins = 2999;
        Assert.False(new CarSettings("baracuda.xml").BuyCar());
        Assert.Equal(2999, Player.Instance.Coins);
        Assert.Equal(3000, new CarSettings("baracuda.xml").price);

        // With 3100 coins the purchase takes 3000, leaving 100, and the price then reads 0 as the
        // owned marker.
        Player.Instance.Coins = 3100;
        Assert.True(new CarSettings("baracuda.xml").BuyCar());
        Assert.Equal(100, Player.Instance.Coins);
        Assert.Equal(0, new CarSettings("baracuda.xml").price);
    }

    [Fact]
    public void GarageUpgradeRaisesTheLevelTakesTheCostAndShowsTheNextOne()
    {
        Play.Fresh("baracuda.xml");
        Player.Instance.Coins = 2000;
        Play.Scene("Menu");
        // The Garage panel is switched on through its parent, because GameObject.Find only
        // searches active objects; SetActive also runs its OnEnable.
        GameObject.Find("Canvas").transform.FindChild("Garage").gameObject.SetActive(true);
        GarageButton engine = GameObject.Find("Engine").GetComponent<GarageButton>();
        GarageButton transmission = GameObject.Find("Transmission").GetComponent<GarageButton>();
        // Invoking onClick stands in for a tap on the upgrade button.
        Button click = engine.transform.FindChild("Button").GetComponent<Button>();
        Assert.Equal("Upgrade 300", engine.cost.text);

        // One click spends 300 of 2000, leaving 1700, raises the engine to level 2, moves the
        // progress bar to x = -78 and shows the next cost of 600.
        click.onClick.Invoke();
        Assert.Equal(2, Player.Instance.carSettings.GetUpgradeLevel(UpgradeType.kEngine));
        Assert.Equal(1700, Player.Instance.Coins);
        Assert.Equal(-78f, engine.upgrade_progress.anchoredPosition.x);
        Assert.Equal("Upgrade 600", engine.cost.text);

        // Two more clicks leave 150 of the 1700, so the third upgrade cost 1700 - 600 - 150 = 950.
        // The level is then at its maximum, the button turns off and the bar reaches x = 25.
        click.onClick.Invoke();
        click.onClick.Invoke();
        Assert.Equal(150, Player.Instance.Coins);
        Assert.Equal("Maximum", engine.cost.text);
        Assert.False(click.interactable);
        Assert.Equal(25f, engine.upgrade_progress.anchoredPosition.x);
        // With 150 coins left, the transmission's button is off and its cost is shown in red.
        Assert.False(transmission.transform.FindChild("Button").GetComponent<Button>().interactable);
        Assert.Equal(Color.red, transmission.cost.color);
    }

    [Fact]
    public void TouchesDriveShiftAndBrake_AndTheKeyboardAxisDrivesToo()
    {
        CarBehavior car = Play.Level("baracuda.xml", 1);
        WheelJoint2D[] joints = car.GetComponents<WheelJoint2D>();
        // A touch on the right quarter of the screen accelerates: after 100 frames the car is in
        // gear 1 with negative motor speed and rear torque, and after 300 more it has shifted to
        // gear 2.
        Play.Touch(Screen.width * 0.75f);
        Engine.Frames(100);
        Assert.Equal(1, car.CurGear);
        Assert.True(car.motorSpeed < 0f && joints[0].motor.maxMotorTorque > 0f);
        Engine.Frames(300);
        Assert.Equal(2, car.CurGear);

        float revs = car.motorOPHM;
        // A touch on the left quarter brakes: within 5 frames the revs fall, the motor speed is 0
        // and both wheel joints hold torque.
        Play.Touch(Screen.width * 0.25f);
        Engine.Frames(5);
        Assert.True(car.motorOPHM < revs);
        Assert.Equal(0f, car.motorSpeed);
        Assert.True(joints[0].motor.maxMotorTorque > 0f && joints[1].motor.maxMotorTorque > 0f);

        // With no touches, both joint torques drop to 0 within 2 frames.
        Input.touches = new Touch[0];
        Engine.Frames(2);
        Assert.Equal(0f, joints[0].motor.maxMotorTorque);
        Assert.Equal(0f, joints[1].motor.maxMotorTorque);

        // The keyboard's Horizontal axis at 1 drives the rear wheel just as a touch does.
        Input.axes["Horizontal"] = 1f;
        Engine.Frames(2);
        Assert.True(joints[0].motor.maxMotorTorque > 0f);
    }

    /// <summary>
    /// joints[0] is the rear wheel and joints[1] the front: baracuda drives the rear, swift the
    /// front and cherokee both.
    /// </summary>
    [Theory]
    [InlineData("baracuda.xml", true, false)]
    [InlineData("swift.xml", false, true)]
    [InlineData("cherokee.xml", true, true)]
    public void EachDriveLayoutPutsTheTorqueOnItsWheels(string carFile, bool rear, bool front)
    {
        CarBehavior car = Play.Level(carFile, 1);
        Play.Touch(Screen.width * 0.75f);
        Engine.Frames(3);
        WheelJoint2D[] joints = car.GetComponents<WheelJoint2D>();
        Assert.Equal(rear, joints[0].motor.maxMotorTorque > 0f);
        Assert.Equal(front, joints[1].motor.maxMotorTorque > 0f);
    }

    [Fact]
    public void StartGivesTheTyresTheCarsRadiusAndTheHitchItsAnchor()
    {
        CarBehavior car = Play.Level("cherokee.xml", 0);
        Assert.Equal(0.81f, car.transform.FindChild("Tyre_rear").GetComponent<CircleCollider2D>().radius);
        Assert.Equal(0.81f, car.transform.FindChild("Tyre_front").GetComponent<CircleCollider2D>().radius);
        // GetSpeed(60) equals one wheel circumference, 2π × 0.81 ≈ 5.0894, compared to 4 decimals.
        Assert.Equal(2f * Mathf.PI * 0.81f, car.engine.GetSpeed(60f), 4);
        // The trailer hitch's connected anchor comes from the car's settings.
        Assert.Equal(new Vector2(-3.69f, -1.08f), GameObject.Find("Base").GetComponent<HingeJoint2D>().connectedAnchor);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // Under de-DE, where the decimal mark is a comma, the car values must still read 0.66, 0.8
        // and {1, 0.5}. The finally block restores the culture so later tests are unaffected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            car = Play.Level("baracuda.xml", 0);
            Assert.Equal(0.66f, car.transform.FindChild("Tyre_rear").GetComponent<CircleCollider2D>().radius);
            Assert.Equal(0.8f, car.GetComponent<WheelJoint2D>().suspension.dampingRatio);
            Assert.Equal(new float[] { 1f, 0.5f }, new Gear().gearRatio);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void EnginePitchAndSmokeFollowTheRevs()
    {
        CarBehavior car = Play.Level("baracuda.xml", 1);
        AudioSource engine = car.GetComponent<AudioSource>();
        ParticleEmitter smoke = car.GetComponentInChildren<ParticleEmitter>();
        Assert.Equal(0f, engine.pitch);
        Play.Touch(Screen.width * 0.75f);
        Engine.Frames(50);
        // Engine pitch is revs × 0.8 / 6500, smoke maximum emission is 30 × pitch, and minimum
        // emission stays at 2; the pitch is 0 before the car drives.
        Assert.Equal(car.motorOPHM * 0.8f / 6500f, engine.pitch, 4);
        Assert.Equal(30f * engine.pitch, smoke.maxEmission, 4);
        Assert.Equal(2f, smoke.minEmission);
    }

    [Fact]
    public void CameraWaitsForTheContractThenFollowsWithABoundedZoom_DiscsAndFollowersKeepUp()
    {
        CarBehavior car = Play.Level("baracuda.xml", 0);
        Transform camera = Camera.main.transform;
        car.transform.position = new Vector3(50f, 4f, 1f);
        Engine.Frame();
        // Until a contract is accepted, the camera stays at x = 6 although the car is at x = 50.
        Assert.Equal(6f, camera.position.x);

        Play.Rows()[0].OnAcceptPressed();
        Engine.Frame();
        float size = Camera.main.orthographicSize;
        // After accepting, the camera sits at car x + 4, for example 54 + 4 = 58 when i = 2. The
        // zoom changes by at most 0.05 per frame (0.0501 allows for rounding), and it ends above
        // 6.
        for (int i = 1; i < 10; i++)
        {
            car.transform.position = new Vector3(50f + i * i, 4f, 1f);
            Engine.Frame();
            Assert.Equal(54f + i * i, camera.position.x);
            Assert.True(Math.Abs(Camera.main.orthographicSize - size) <= 0.0501f);
            size = Camera.main.orthographicSize;
        }
        Assert.True(size > 6f);

        // A sizeStep of 100 lifts the per-frame limit, so the next two frames show the zoom with
        // time scale 1 and 0.5. The test expects the same size at 0.5 as at 1, to 4 decimals.
        car.GetComponent<CameraBehavior>().sizeStep = 100f;
        car.transform.position = new Vector3(140f, 4f, 1f);
        Engine.Frame();
        size = Camera.main.orthographicSize;
        Time.timeScale = 0.5f;
        car.transform.position = new Vector3(144.5f, 4f, 1f);
        Engine.Frame();
        Time.timeScale = 1f;
        Assert.Equal(size, Camera.main.orthographicSize, 4);

        // The first child is the rear wheel's disc: it follows the tyre's x and keeps its own z
        // across frames.
        Transform disc = car.transform.GetChild(0);
        Transform tyre = car.transform.FindChild("Tyre_rear");
        Assert.Equal(tyre.position.x, disc.position.x);
        float z = disc.position.z;
        // The follower's target and offset are set before the frame, because the stub's
        // AddComponent runs no Awake or OnEnable. After the frames, the follower sits at car x + 2
        // and keeps its z of -5.
        CameraFollow follow = new GameObject("Follower", typeof(CameraFollow)).GetComponent<CameraFollow>();
        follow.transform.position = new Vector3(0f, 0f, -5f);
        follow.follow = car.transform;
        follow.OffsetX = 2f;
        Engine.Frame();
        Assert.Equal(z, disc.position.z);
        Engine.Frame();
        Assert.Equal(z, disc.position.z);
        Assert.Equal(car.transform.position.x + 2f, follow.transform.position.x);
        Assert.Equal(-5f, follow.transform.position.z);
    }

    [Fact]
    public void WheelContactDecidesTheWheelSpeedOfAnAllWheelDriveCarWhenItCoasts()
    {
        CarBehavior car = Play.Level("cherokee.xml", 1);
        Transform rear = car.transform.FindChild("Tyre_rear");
        Transform front = car.transform.FindChild("Tyre_front");
        Engine.Frames(2);
        // With both wheels touching ground, the motor speed follows the rear wheel's 10.
        rear.GetComponent<Rigidbody2D>().angularVelocity = 10f;
        front.GetComponent<Rigidbody2D>().angularVelocity = 20f;
        Engine.Frame();
        Assert.Equal(10f, car.motorSpeed);

        // Once the rear wheel leaves the ground, the motor speed follows the front wheel's 20.
        rear.GetComponent<WhealBehavior>().SendMessage("OnCollisionExit2D", new Collision2D());
        Engine.Frame();
        Assert.Equal(20f, car.motorSpeed);

        // With neither wheel touching, the motor speed goes back to the rear wheel's 10.
        front.GetComponent<WhealBehavior>().SendMessage("OnCollisionExit2D", new Collision2D());
        Engine.Frame();
        Assert.Equal(10f, car.motorSpeed);
    }
}
