// The start: Build lays out and starts the scene as the editor would; Main runs it on commands.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Build();
        // Starts with command "0", which parses as zero frames, so the first pass only prints the
        // opening state; the loop ends on "quit" or when input runs out, since ReadLine then gives
        // null.
        for (string command = "0"; command != null && command != "quit"; command = Console.ReadLine()?.Trim())
        {
            Console.WriteLine(Do(command));
        }
    }

    /// <summary>
    /// Each Add puts one component on its own new GameObject at the origin; Build clears the engine
    /// first, so a second call, as the tests make, replaces the whole scene.
    /// </summary>
    public static Controller Build()
    {
        Engine.Clear();
        Add<Camera>();
        Controller controller = Add<Controller>();
        controller.playerRotator = Add<PlayerRotator>();
        controller.coinRotator = Add<CoinRotator>();
        controller.coinRotator.playerRotator = controller.playerRotator.transform;
        // Children sit 2 above their rotator, so turning the rotator swings them around a circle
        // of radius 2 in Transform.position.
        controller.player = Child(controller.playerRotator.transform, 2f);
        controller.coin = Child(controller.coinRotator.transform, 2f);
        controller.coin.AddComponent<CircleCollider2D>();
        controller.myLock = Add<Lock>();
        controller.myLock.shackle = Child(controller.myLock.transform, 0.5f).transform;
        controller.gameUI = Add<GameUI>();
        controller.gameUI.levelText = Add<Text>();
        controller.gameUI.pointsText = Add<Text>();
        controller.normalColor = new Color(0.2f, 0.6f, 1f);
        controller.wrongColor = new Color(1f, 0.2f, 0.2f);

        // The clips are blank placeholders.
        SoundManager soundManager = Add<SoundManager>();
        soundManager.audioSource = Add<AudioSource>();
        soundManager.clickSound = new AudioClip { name = "click" };
        soundManager.gameOverSound = new AudioClip { name = "game over" };
        soundManager.winSound = new AudioClip { name = "win" };
        Add<AdNetworks>();

        // One frame runs Start on every behaviour added above before any command is read.
        Engine.Frame();
        return controller;
    }

    private static T Add<T>() where T : Component, new()
    {
        return new GameObject().AddComponent<T>();
    }

    private static GameObject Child(Transform parent, float height)
    {
        GameObject child = new GameObject();
        child.transform.parent = parent;
        child.transform.localPosition = new Vector3(0, height, 0);
        return child;
    }

    // N runs N frames; the others tap the play field or that button.
    public static string Do(string command)
    {
        Controller controller = Controller.Instance;
        if (int.TryParse(command, out int frames))
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }
        else if (command is "tap" or "next" or "prev" or "sound")
        {
            // Button commands tap over a button, so EventSystem reports the pointer over one,
            // while "tap" hits the play field; the button's action runs, then one frame sees the
            // tap.
            Input.Tap(command != "tap");
            if (command == "next") controller.NextLevel();
            if (command == "prev") controller.PreviousLevel();
            if (command == "sound") controller.soundOn = !controller.soundOn;
            Engine.Frame();
        }
        // Angles are rounded to whole degrees; the tests match the start of this line.
        return $"{controller.gameUI.levelText.text} | {controller.gameUI.pointsText.text} | {controller.State} | marker "
            + $"{controller.playerRotator.transform.eulerAngles.z:0} | coin {controller.coinRotator.transform.eulerAngles.z:0} | {Camera.main.backgroundColor}";
    }
}
