using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    public PlayTests() => Play(0);

    [Fact]
    public void HelicopterClimbsWithGasSinksWithBrakeAndSteers()
    {
        var hel = F("Hel").transform;
        Scenes.Down("Gas");
        Host.Run(2f);
        Scenes.Up("Gas");
        Assert.True(hel.position.y > 1f);
        Scenes.Down("Brake");
        Host.Run(6f);
        Scenes.Up("Brake");
        // Six seconds of brake brings the helicopter back down to the floor height, and the engine
        // force ends at zero.
        Assert.Equal(0f, hel.position.y, 3);
        Assert.Equal(0f, Of<HelicopterController>("Hel").EngineForce);
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.5f);
        Host.SetAxis("Horizontal", 0f);
        // Full Horizontal input for 0.5 s turns the heading by 30 degrees, so the helicopter yaws
        // at 60 degrees a second.
        Assert.Equal(30f, hel.eulerAngles.y, 0);
        FlyTo(hel.position.z + 1f);
        // With the heading now turned off the z axis, flying forward also carries the helicopter
        // along x.
        Assert.True(hel.position.x > 0.4f);
    }

    [Fact]
    public void FuelBurnsEmptiesBlocksAndRefills()
    {
        var bar = Of<GUIBarScript>("PetrolBar");
        Host.Run(1f);
        // With no gas held, a second of hovering burns no fuel.
        Assert.Equal(1f, bar.Value);
        Scenes.Down("Gas");
        Host.Run(1f);
        Assert.True(bar.Value < 1f);
        Assert.Equal(bar.Value, Of<Image>("PetrolBar").fillAmount);

        Host.Answers["getReward"] = false;
        Fuel(0f);
        Assert.True(F("AdPanel").activeSelf);
        // Running dry with getReward false opens the ad panel and sets both V values: -3 for the
        // helicopter and -1 for the walker.
        Assert.Equal((-3f, -1f), (Of<HelicopterController>("Hel").V, F("Transformer").GetComponent<Transformer>().V));
        Assert.Contains("changeState(3)", Host.Calls);
        Scenes.Click("Refill");
        Assert.Equal((1f, 0f), (bar.Value, Of<HelicopterController>("Hel").V));
        Assert.False(F("AdPanel").activeSelf);

        bar.Value = 0.5f;
        Host.Enter(F("Hel"), F("Station"));
        // Entering the Station refills the bar at once, without any frame being run.
        Assert.Equal(1f, bar.Value);
    }

    [Fact]
    public void RewardVideoOffersFuelAtAThird()
    {
        Fuel(0.34f);
        Host.Run(0.02f);
        Assert.False(F("FullHp").activeSelf);
        Host.Run(1f);
        // The panel is absent after 0.02 s but present after a further second, and while it shows
        // it stops time by setting timeScale to 0.
        Assert.True(F("FullHp").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Scenes.Click("Watch");
        Assert.Equal("openVideo(0)", Host.Calls.Last());
        Scenes.Click("Close");
        Assert.Equal((1f, false), (Time.timeScale, F("FullHp").activeSelf));
        F("PetrolBar").SendMessage("getFullHp");
        Assert.Equal(1f, Of<GUIBarScript>("PetrolBar").Value);

        Scenes.Click("FullHpBtn");
        Assert.Equal("openVideo(1)", Host.Calls.Last());
        Of<GUIBarScript>("PetrolBar").Value = 0.5f;
        F("PetrolBar").SendMessage("getFullHp2");
        Assert.Equal(1f, Of<GUIBarScript>("PetrolBar").Value, 2);
        Assert.False(F("FullHpBtn").activeSelf);
        Host.Run(20.1f);
        // After getFullHp2, FullHpBtn stays hidden for about 20 s and is back after 20.1 s.
        Assert.True(F("FullHpBtn").activeSelf);
    }

    [Fact]
    public void TransformSwapsBodiesButtonsAndCameraTarget()
    {
        FlyTo(20f);
        ToRobot();
        var walker = F("Transformer").transform;
        Assert.False(F("Hel").activeSelf);
        Assert.Equal(20f, walker.position.z, 0);
        Assert.True(F("Shoot").activeSelf);
        Assert.False(F("ShootRocket").activeSelf || F("Gas").activeSelf || F("Brake").activeSelf);
        Host.Run(0.5f);
        // Half a second after the change the enemy Robot has V 1, and clicking Transform again
        // below sets it back to 0.
        Assert.Equal(1f, Of<Robot>("Robot").V);

        var rig = F("CameraRig").transform;
        var z = rig.position.z;
        Host.SetAxis("Vertical", 1f);
        Host.Run(1f);
        Host.SetAxis("Vertical", 0f);
        Assert.True(rig.position.z > z + 1f);

        Scenes.Click("Transform");
        Assert.Equal(0f, Of<Robot>("Robot").V);
        Assert.True(walker.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("transform"));
        Host.Run(0.72f);
        Assert.True(F("Hel").activeSelf && F("ShootRocket").activeSelf);
        Assert.False(walker.gameObject.activeSelf || F("Shoot").activeSelf);
        // After 0.72 s of the transform animation the helicopter is back, 4 units above the walker
        // and with engine force 15.
        Assert.Equal(walker.position.y + 4f, F("Hel").transform.position.y, 1);
        Assert.Equal(15f, Of<HelicopterController>("Hel").EngineForce, 0);
    }

    [Fact]
    public void RobotFormWalksTurnsJumpsAndKicks()
    {
        ToRobot();
        var walker = F("Transformer").transform;
        var anim = walker.GetComponent<Animator>();
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.5f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("run"));
        Assert.True(walker.position.z > 5f);
        Host.SetAxis("Vertical", 0f);
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.2f);
        Host.SetAxis("Horizontal", 0f);
        // 0.2 s of full Horizontal input turns the walker 20 degrees, a rate of 100 degrees a
        // second.
        Assert.Equal(20f, walker.eulerAngles.y, 0);

        Scenes.Click("Jump");
        Host.Run(0.2f);
        Assert.True(walker.position.y > 0.5f);
        Host.Run(2f);
        Scenes.Click("Shoot");
        Assert.True(walker.GetComponent<Transformer>().leftFoot.enabled);
        Host.Run(2.1f);
        Assert.False(walker.GetComponent<Transformer>().leftFoot.enabled);

        Scenes.Click("Shoot");
        Scenes.Click("Transform");
        Host.Run(2.8f);
        ToRobot();
        // A kick started just before transforming back does not leave the foot's collider on when
        // robot form is used again.
        Assert.False(walker.GetComponent<Transformer>().leftFoot.enabled);
    }

    [Fact]
    public void EnemyChasesAttacksAndDiesAfterTwoHits()
    {
        FlyTo(20f);
        ToRobot();
        var robot = F("Robot");
        Host.Run(0.5f);
        Assert.True(robot.transform.position.z < 59f);
        Host.Enter(F("Transformer"), robot);
        Host.Run(0.02f);
        Assert.True(robot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("mile attack1"));
        Host.Enter(F("RightHand"), F("Transformer"));
        // One hit from the enemy's right hand leaves the DriveBar at about 0.67.
        Assert.Equal(0.67f, Of<GUIBarScript>("DriveBar").Value, 2);
        Host.Exit(F("Transformer"), robot);
        Host.Run(2f);

        Scenes.Click("Shoot");
        Host.Enter(F("LeftFoot"), robot);
        // The foot's collider switches off on contact, so one kick counts as one hit; the first
        // hit leaves the tag as Robot and the second clears it to Untagged.
        Assert.False(F("LeftFoot").GetComponent<BoxCollider>().enabled);
        Assert.Equal("Robot", robot.tag);
        Host.Exit(F("LeftFoot"), robot);
        Host.Run(2f);
        Scenes.Click("Shoot");
        Host.Enter(F("LeftFoot"), robot);
        Assert.Equal("Untagged", robot.tag);
        Host.Run(5.1f);
        // 5.1 s after the second hit the robot has been destroyed, so the GameObject converts to
        // false.
        Assert.False(robot);
        Assert.True(Object.FindObjectOfType<GameController>().IsRobotDead());
    }

    [Fact]
    public void RocketsAlternateSidesHonourReloadAndExplode()
    {
        Scenes.Click("ShootRocket");
        Scenes.Click("ShootRocket");
        var rockets = GameObject.FindGameObjectsWithTag("Rocket");
        Assert.Single(rockets);
        // The second click comes while reloading, so only one rocket exists; it starts 0.6 to the
        // right, and the next one, 2 s later, starts 0.6 to the left.
        Assert.Equal(0.6f, rockets[0].transform.position.x, 2);
        Host.Run(0.1f);
        Assert.True(rockets[0].transform.position.z > 5f);
        Host.Run(2f);
        Scenes.Click("ShootRocket");
        Assert.Equal(-0.6f, GameObject.FindGameObjectsWithTag("Rocket").Last().transform.position.x, 2);

        var robot = F("Robot");
        Host.Enter(rockets[0], robot);
        Host.Run(0.02f);
        Assert.True(robot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hit"));
        Assert.Equal("Robot", robot.tag);
        Assert.False(rockets[0]);
        // rockets[0] already converts to false after the hit, yet its AudioSource can still be
        // read and reports that it is playing.
        Assert.True(rockets[0].GetComponent<AudioSource>().isPlaying);
        Assert.True(F("Explosion(Clone)"));
        Host.Run(3.1f);
        Assert.False(GameObject.Find("Explosion(Clone)"));

        Scenes.Click("ShootRocket");
        ToRobot();
        Scenes.Click("Transform");
        Host.Run(2.8f);
        int count = GameObject.FindGameObjectsWithTag("Rocket").Length;
        Scenes.Click("ShootRocket");
        // After a trip to robot form and back, a single click still fires a new rocket, giving one
        // more than before.
        Assert.Equal(count + 1, GameObject.FindGameObjectsWithTag("Rocket").Length);
    }

    [Fact]
    public void ArrowTurnsTowardTheActiveSlot()
    {
        Host.Run(0.02f);
        Assert.Equal(346f, F("Arrow").transform.eulerAngles.y, 0);
        F("HumanPositions").transform.position = new Vector3(10f, 0f, 0f);
        Host.Frame();
        // After HumanPositions is moved, Host.Frame lets the arrow update before its angle is
        // read.
        Assert.Equal(0f, F("Arrow").transform.eulerAngles.y, 0);
    }

    [Fact]
    public void DropPointIconFacesTheCameraShowsDistanceAndFlashes()
    {
        Board("Slot0");
        var icon = F("Icon").transform;
        var d = Vector3.Distance(icon.position, Camera.main.transform.position);
        Assert.Equal(0.02f * d + 8f, icon.position.y, 0);
        Assert.Equal(0.007f * d + 0.1f, icon.localScale.x, 1);
        // For example, at a distance d of 120 the icon sits at y 10.4 with scale 0.94 and the text
        // reads 10, from (120 - 20) / 10.
        Assert.Equal(Mathf.Round((d - 20f) / 10f).ToString(), Of<TextMesh>("Distance").text);
        Assert.True(Of<TextMesh>("Distance").color.a < 1f);
        Assert.Equal(Of<TextMesh>("Distance").color.a, Of<MeshRenderer>("IconMesh").material.color.a);
    }

    [Fact]
    public void CameraButtonSwitchesToTheNextCameraAndWraps()
    {
        Scenes.Click("Camera");
        Assert.Same(F("Camera2"), Camera.main.gameObject);
        Scenes.Click("Camera");
        // A second click wraps from Camera2 back to MainCamera.
        Assert.Same(F("MainCamera"), Camera.main.gameObject);
    }

    [Fact]
    public void WaterSplashesWhileTheRobotWalksBelowTheWaterline()
    {
        // Lowering the floor to -10 lets the walker stand low enough to be below the waterline.
        Host.Floor = -10f;
        ToRobot();
        Host.Run(2f);
        var water = Of<ParticleSystem>("Water");
        Assert.False(water.isPlaying);
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.06f);
        Assert.True(water.isPlaying);
        Host.Frame();
        // The splash keeps playing on the next frame while the walker is still moving.
        Assert.True(water.isPlaying);
    }

    [Fact]
    public void PauseFreezesResumesAndReturnsToTheMenu()
    {
        Host.PressKey("Escape");
        Host.Run(0.02f);
        Assert.True(F("PausePanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Pausing also sends changeState(0) to the activity as its latest call.
        Assert.Equal("changeState(0)", Host.Calls.Last());
        Scenes.Click("Resume");
        Assert.False(F("PausePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ExplosionEffectsFollowTheirTimers()
    {
        Scenes.Click("ShootRocket");
        Host.Enter(F("Rocket(Clone)"), F("Robot"));
        Host.Run(0.04f);
        var explosion = F("Explosion(Clone)");
        var material = explosion.GetComponent<Renderer>().sharedMaterial;
        // While the explosion lives, its material has renderQueue 0. Once the explosion is
        // destroyed, the same material is back at -1 and the DemoExplosion renderer is on again.
        Assert.Equal(0, material.renderQueue);
        Assert.True(explosion.GetComponent<Renderer>().enabled);
        Host.Run(0.5f);
        Assert.Equal(0.5f, explosion.GetComponent<Light>().intensity, 1);
        var scaler = F("DemoExplosion").GetComponent<ExplosionsParticleSystemScaler>();
        // oldScale is private, so it is read by reflection; a value of 1 means the scaler still
        // records a scale of 1.
        Assert.Equal(1f, typeof(ExplosionsParticleSystemScaler).GetField("oldScale", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scaler));
        Host.Run(0.6f);
        Assert.Equal(1f, explosion.GetComponent<Light>().intensity);
        Assert.Matches("FPS: 5[01]", GUI.Labels.Single());
        Assert.False(explosion.GetComponent<Renderer>().enabled || F("DemoExplosion").GetComponent<Renderer>().enabled);
        Host.Run(2f);
        Assert.False(explosion);
        Assert.Equal(-1, material.renderQueue);
        Assert.True(F("DemoExplosion").GetComponent<Renderer>().enabled);
    }
}
