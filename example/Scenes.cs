// The game's scenes as the host builds them, in build order: the objects that the scripts look
// up or are given, wired as each scene wires them. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins.Demo;

public static class Scenes
{
    public static readonly (string name, Action build)[] BuildOrder =
    {
        ("Splash", () => { }),
        ("MainMenu", MainMenu),
        ("BikeSelection", BikeSelection),
        ("PlayerSelection", () => { }),
        ("LevelSelection", LevelSelection),
        ("Loading", () => Add<LoadingManager>("LoadingManager")),
        ("The Game", TheGame),
        ("LevelComplete", LevelComplete),
        ("LevelFailed", () => Add<LevelFailManager>("LevelFailManager")),
    };

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    static void MainMenu()
    {
        var global = Make("GlobalGameObject");
        global.AddComponent<GlobalGameObject>();
        global.AddComponent<AudioSource>();
        global.AddComponent<MusicManager>();
        var sound = global.AddComponent<SoundManager>();
        sound.primaryClip = new AudioClip();
        sound.secondaryClip = new AudioClip();
        global.AddComponent<AdsInappManager>();

        var popup = Add<PopUpManager>("PopupCanvas");
        var panel = popup.popUpCanvas = Make("PopUpPanel", popup.gameObject, false);
        popup.popUpHeadingText = Add<Text>("Heading", panel);
        popup.popUpMessageText = Add<Text>("Message", panel);
        popup.okButton = Add<Image>("OK", panel);
        popup.appQuitYesButton = Add<Image>("QuitYes", panel);
        popup.appQuitNoButton = Add<Image>("QuitNo", panel);
        popup.rateYesButton = Add<Image>("RateYes", panel);
        popup.rateLaterButton = Add<Image>("RateLater", panel);
        popup.rateNeverButton = Add<Image>("RateNever", panel);

        Add<RatingManager>("RatingManager");
    }

    static void BikeSelection()
    {
        var select = Add<BikeSelectManager>("BikeSelectManager");
        select.bikes = Enumerable.Range(1, 3).Select(n => Make("Bike" + n, null, n == 1)).ToArray();
        select.Next = Add<Button>("Next");
        select.Previous = Add<Button>("Previous");
        select.selectBike = Add<Button>("Select");
        select.bikeLock = Add<Image>("BikeLock");
    }

    /// <summary>Three panels of five levels; each level's lock icon sits on its panel.</summary>
    static void LevelSelection()
    {
        var select = Add<LevelSelectManager>("LevelSelectManager");
        select.levelPanel = Enumerable.Range(1, 3).Select(n => Make("Panel" + n, null, n == 1)).ToArray();
        select.locks = Enumerable.Range(0, 15).Select(i => Add<Image>("Lock" + (i + 1), select.levelPanel[i / 5])).ToArray();
        select.Next = Add<Button>("Next");
        select.Previous = Add<Button>("Previous");
    }

    /// <summary>
    /// Fifteen inactive levels, each with a spawn point, three checkpoints and a boundary, and four
    /// inactive riders; TheGameManager turns on the selected ones.
    /// </summary>
    static void TheGame()
    {
        var game = Add<TheGameManager>("TheGameManager");
        game.scoreText = Add<Text>("Score");
        game.scoreText.text = "Score: 0";
        game.TimeText = Add<Text>("Time");
        game.checkPointArrow = Add<LookAtTargetController>("Arrow").gameObject;
        game.pausePanel = Make("PausePanel", null, false);
        Add<Button>("Resume", game.pausePanel);
        game.bikeColor = new Material();
        game.stuntButton = Enumerable.Range(1, 4).Select(n => Add<Button>("Stunt" + n, null, false).gameObject).ToArray();
        game.levelComplete_PS = new[] { Make("Fireworks", null, false), Make("Confetti", null, false) };
        game.yAngle = Enumerable.Range(0, 15).Select(i => i * 20f).ToArray();

        var levels = Make("LEVELS");
        game.levelContainer = new GameObject[15];
        game.checkPointContainer = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            var level = game.levelContainer[i] = Make("Level" + (i + 1), levels, false);
            Make("SpawnPoint", level).transform.position = new Vector3(100 * i, 1, 0);
            var points = game.checkPointContainer[i] = Make("CheckPoints", level);
            var names = new[] { "CheckPoint1", "CheckPoint2", "FinalCheckPoint" };
            for (int k = 0; k < names.Length; k++)
            {
                var point = Add<CheckPointsScript>(names[k], points);
                point.gameObject.AddComponent<Collider>();
                point.transform.position = new Vector3(100 * i + 10 * k, 1, 30 * (k + 1));
            }
            Add<TrunCollision>("Boundary", level).gameObject.AddComponent<Collider>();
        }

        game.cyclist = Enumerable.Range(1, 4).Select(n =>
        {
            var rider = Make("Rider" + n, null, false);
            rider.AddComponent<Rigidbody>();
            var bike = Make("rigid_bike_fullSusp", rider);
            bike.tag = "Player";
            bike.AddComponent<Collider>();
            return rider;
        }).ToArray();

        Add<PlayerFollow>("Main Camera");
    }

    static void LevelComplete()
    {
        var complete = Add<LevelCompleteManager>("LevelCompleteManager");
        complete.yourScore = Add<Text>("YourScore");
        var bikeMessage = "Congratulations you have unlocked new bike";
        complete.congratulations = new[] { bikeMessage, bikeMessage, "Congratulations you have completed the game" }.Select((text, i) =>
        {
            var message = Add<Text>("Congratulations" + (i + 1), null, false);
            message.text = text;
            return message.gameObject;
        }).ToArray();
        complete.NextButton = Add<Button>("Next");

        var bike = Make("BikeModel");
        var camera = Add<WinCamera>("WinCamera");
        camera.target = bike;
        camera.transform.position = new Vector3(0, 2, -6);
        Add<Utility>("Utility");
    }
}
