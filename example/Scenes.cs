/*
 * Builds the game and game-over scenes in code. Each builder first resets the PlayerLoop, then
 * creates objects that join the scene as they are made, tagged so that game code and tests find
 * them with FindGameObjectWithTag. Play also fills a WaveManager with prefab templates, two preset
 * waves and timing values, and sets the CustomEvent listener that keeps a meteor's health. Scores
 * sets the scoreboard's four stored scores and their labels. Neither runs a frame; that waits for
 * Host.Frame.
 */
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// The two scenes, built in code in place of Unity's scene files, with their inspector values.
/// </summary>
public static class Scenes
{
    /// <summary>The game: prompts, turret and waves. Returns the scene's WaveManager.</summary>
    public static WaveManager Play()
    {
        // Reset must come first: it clears the scene and sets CustomEvent.listener to null, so
        // objects or a listener made before it would be lost.
        PlayerLoop.Reset();
        GameObject player = Tagged("Player");
        player.transform.position = new Vector3(0, -4, 0);
        player.AddComponent<Rotating>().speed = 5;
        GameObject mainCamera = Tagged("MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        // The camera is 1080 pixels high, so size 10 gives 20/1080 world units a pixel: the turret
        // test's mouse at y 324 lands at (324 - 540) × 20/1080 = -4, level with the turret.
        mainCamera.AddComponent<Camera>().orthographicSize = 10;

        GameObject typing = Tagged("TypingManager");
        TypingManager typingManager = typing.AddComponent<TypingManager>();
        typing.AddComponent<AudioSource>();
        typingManager.typingSound = Clip("typingSound");
        typingManager.failureSound = Clip("failureSound");
        typingManager.correctSound = Clip("correctSound");
        typingManager.addbombSound = Clip("addbombSound");
        Tagged("LetterPrompt").AddComponent<TextMeshProUGUI>();
        Tagged("PowerUpPrompt").AddComponent<TextMeshProUGUI>();
        GameObject textEntry = Tagged("TextEntry");
        textEntry.AddComponent<TextMeshProUGUI>();
        textEntry.AddComponent<Animator>();
        Tagged("MeteorPanel").AddComponent<Animator>();
        Tagged("BarUI");
        Tagged("Score");
        Tagged("WaveUI");
        Tagged("BGM");

        WaveManager waves = new GameObject("WaveManager").AddComponent<WaveManager>();
        // Prefab takes each template out of the scene, so only clones are found; a clone is named
        // with "(Clone)" and copies the template's tag, and only the boss carries Meteor.
        waves.basicEnemy = PlayerLoop.Prefab("basicEnemy");
        waves.fastEnemy = PlayerLoop.Prefab("fastEnemy");
        waves.bigEnemy = PlayerLoop.Prefab("bigEnemy");
        waves.sappingEnemy = PlayerLoop.Prefab("sappingEnemy");
        waves.bossEnemy = PlayerLoop.Prefab("bossEnemy", "Meteor");
        waves.bossEnemy.transform.position = new Vector3(0, 12, 1);
        waves.freezePowerUp = PlayerLoop.Prefab("freezePowerUp");
        waves.ammoPowerUp = PlayerLoop.Prefab("ammoPowerUp");
        waves.cowBellPowerUp = PlayerLoop.Prefab("cowBellPowerUp");
        waves.spawnZoneWeight = 4;
        waves.enemyTypeWeight = 5;
        waves.powerUpWeight = 8;
        waves.bossHealth = 3;
        waves.timeBetweenBatches = 3;
        waves.timeBetweenWaves = 4;
        waves.timeAfterUIFlash = 2;
        // Wave 1 spawns basic, basic, fast, then basic and big with a freeze power-up; its text is
        // empty, and the wave test expects just one ConditionalWaveUpdate, carrying wave 2's text.
        waves.waveData.Add(Wave("", Batch(powerUp.none, waves.basicEnemy, waves.basicEnemy, waves.fastEnemy), Batch(powerUp.freeze, waves.basicEnemy, waves.bigEnemy)));
        waves.bossWave = Wave("The meteor is coming!", Batch(powerUp.none, waves.bossEnemy));
        waves.waveData.Add(waves.bossWave);

        // The meteor's graph: SetHealth starts the meteor event, TakeDamage takes one off and at
        // none destroys the meteor. Every other event is only printed.
        Dictionary<GameObject, int> health = new Dictionary<GameObject, int>();
        CustomEvent.listener = (target, name, args) =>
        {
            // The null check follows the rule that a destroyed object equals null, so a destroyed
            // meteor's events are dropped, and it runs before target.tag is read.
            if (target == null || target.tag != "Meteor") return;
            if (name == "SetHealth")
            {
                health[target] = (int)args[0];
                typingManager.StartMeteorEvent();
            }
            else if (name == "TakeDamage" && --health[target] <= 0)
            {
                // Destroy only queues the meteor, so FindGameObjectWithTag still finds it until
                // that frame's destroy pass.
                Object.Destroy(target);
            }
        };
        return waves;
    }

    /// <summary>The game-over screen: the name entry and the scoreboard with four stored scores.</summary>
    public static void Scores()
    {
        PlayerLoop.Reset();
        Tagged("GameOver");
        GameObject nameEntry = new GameObject("NameEntry");
        nameEntry.AddComponent<ScoreTypingManager>().typingSound = Clip("typingSound");
        nameEntry.AddComponent<TextMeshProUGUI>();
        nameEntry.AddComponent<AudioSource>();

        ScoreboardManager board = new GameObject("Scoreboard").AddComponent<ScoreboardManager>();
        // The scores are stored out of order; the scoreboard test expects Space to place the
        // labels by score.
        board.score1 = 250000;
        board.score2 = 900000;
        board.score3 = 500000;
        board.score4 = 650000;
        // Label gives each one a RectTransform, whose localPosition setter prints the "moved to"
        // lines that the test reads.
        board.scoreText1 = Label("Score 250000");
        board.scoreText2 = Label("Score 900000");
        board.scoreText3 = Label("Score 500000");
        board.scoreText4 = Label("Score 650000");
        board.playerScoreText = Label("Player");
    }

    static GameObject Tagged(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }

    static GameObject Label(string name)
    {
        GameObject label = new GameObject(name);
        label.AddComponent<RectTransform>();
        return label;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static WaveData Wave(string text, params EnemyBatchData[] batches)
    {
        WaveData wave = ScriptableObject.CreateInstance<WaveData>();
        wave.waveUIText = text;
        wave.enemyBatches.AddRange(batches);
        return wave;
    }

    static EnemyBatchData Batch(powerUp pickUp, params GameObject[] enemies)
    {
        EnemyBatchData batch = ScriptableObject.CreateInstance<EnemyBatchData>();
        batch.powerUp = pickUp;
        batch.enemies.AddRange(enemies);
        return batch;
    }
}
