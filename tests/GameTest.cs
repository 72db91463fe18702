using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine stand-in with the example host's scenes, at the splash.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        Load("splash");
    }

    protected static GameObject F(string name) => Scenes.Find(name);
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static T Of<T>(string name) => F(name).GetComponent<T>();

    /// <summary>Loads a scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Run(0.04f);
    }

    /// <summary>Starts a session from the mode choice: level 0 is free mode.</summary>
    protected static void Play(int level)
    {
        Load("chooseMode");
        if (level == 0) Scenes.Click("Free");
        else { Scenes.Click("LevelMode"); Scenes.Click(level.ToString()); }
        Host.Run(0.04f);
    }

    protected static void ToRobot()
    {
        Scenes.Click("Transform");
        Host.Run(0.04f);
    }

    protected static void FlyTo(float z)
    {
        float distance = z - F("Hel").transform.position.z;
        Host.SetAxis("Vertical", System.Math.Sign(distance));
        Host.Run(System.Math.Abs(distance) / 10f);
        Host.SetAxis("Vertical", 0f);
    }

    /// <summary>Flies to the slot and waits there while its person walks over and boards.</summary>
    protected static void Board(string slot)
    {
        FlyTo(F(slot).transform.position.z);
        Host.Enter(F("Hel"), F(slot));
        Host.Run(1f);
        Host.Exit(F("Hel"), F(slot));
    }

    protected static void Drop()
    {
        FlyTo(100f);
        Host.Enter(F("Hel"), F("GreenPoint"));
        Host.Run(0.04f);
        Host.Exit(F("Hel"), F("GreenPoint"));
    }

    /// <summary>Sets the fuel bar, then burns a moment with the engine on so the game records it.</summary>
    protected static void Fuel(float value)
    {
        Of<GUIBarScript>("PetrolBar").Value = value;
        Scenes.Down("Gas");
        Host.Run(0.04f);
        Scenes.Up("Gas");
        Host.Run(0.02f);
    }
}
