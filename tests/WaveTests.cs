/*
 * Checks the WaveManager that Scenes.Play builds: the older spawn methods called directly, the
 * preset waves' announcements and spawn places, the meteor fight on wave 2 and the waves generated
 * after it. Each test runs frames until a state is reached, then matches the printed spawn and
 * event lines.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WaveTests : SceneTest
{
    [Fact]
    public void OldSpawnWavesSpawnTheirCountsAndOneBoss()
    {
        WaveManager waves = Scenes.Play();
        Frames(1);

        int mark = Mark;
        // Three enemies with the boss flag set are expected to give four clones, one of them the
        // boss.
        waves.OldSpawnRandomWave(3, true, 0);
        string[] spawned = Lines[mark..].Where(line => line.Contains("spawned at")).ToArray();
        Assert.Equal(4, spawned.Length);
        Assert.Single(spawned, line => line.StartsWith("[bossEnemy(Clone)]"));

        mark = Mark;
        // The expected clones fit the arguments as counts: two basic, one fast, one big, the boss
        // and two power-ups.
        waves.OldSpawnSetWave(2, 1, 1, true, 2);
        spawned = Lines[mark..].Where(line => line.Contains("spawned at")).ToArray();
        Assert.Equal(2, spawned.Count(line => line.StartsWith("[basicEnemy(Clone)]")));
        Assert.Single(spawned, line => line.StartsWith("[fastEnemy(Clone)]"));
        Assert.Single(spawned, line => line.StartsWith("[bigEnemy(Clone)]"));
        Assert.Single(spawned, line => line.StartsWith("[bossEnemy(Clone)]"));
        Assert.Equal(2, spawned.Count(line => line.Contains("PowerUp(Clone)]")));
    }

    [Fact]
    public void PresetWavesAnnounceThemselvesAndSpawnTheirBatchesInTheSpawnZones()
    {
        WaveManager waves = Scenes.Play();
        // Only a boss clone carries the Meteor tag, so this runs until wave 2 has spawned it.
        RunUntil(() => GameObject.FindGameObjectWithTag("Meteor") != null);
        List<string> lines = Lines.ToList();

        // The second WaveUpdate argument is True only for wave 2, the boss wave, and only that
        // wave announces text; wave 1 leaves its text empty.
        Assert.Contains("[WaveUI] event WaveUpdate(1, False)", lines);
        Assert.Contains("[BGM] event WaveUpdate(1)", lines);
        Assert.Contains("[WaveUI] event WaveUpdate(2, True)", lines);
        Assert.Contains("[BGM] event WaveUpdate(2)", lines);
        Assert.Single(lines, line => line.Contains("ConditionalWaveUpdate"));
        Assert.Contains("[WaveUI] event ConditionalWaveUpdate(\"The meteor is coming!\")", lines);

        // More spawns of the same rule, so that every zone is reached.
        for (int i = 0; i < 40; i++)
        {
            waves.SpawnEnemy(waves.basicEnemy);
        }
        lines = Lines.ToList();
        List<string> enemies = lines.Where(line => Regex.IsMatch(line, @"^\[(basic|fast|big)Enemy")).ToList();
        // The first five enemies match wave 1's two batches, in the order Scenes.Play lists them.
        Assert.Equal(new[] { "basic", "basic", "fast", "basic", "big" }, enemies.Take(5).Select(line => line[1..line.IndexOf("Enemy")]));
        foreach (string enemy in enemies)
        {
            float[] at = Regex.Match(enemy, @"at \((.*)\)").Groups[1].Value.Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            // Each enemy is expected in a side zone at x = ±11 with y 4.5 to 7, or in the top zone
            // at y 9.5 with x -8.5 to 8.5, read back from the printed position.
            bool side = (at[0] == -11 || at[0] == 11) && at[1] >= 4.5f && at[1] <= 7;
            bool top = at[1] == 9.5f && at[0] >= -8.5f && at[0] <= 8.5f;
            Assert.True(side || top, enemy);
        }
        int description = lines.IndexOf("[TypingManager] event PowerupDescription(freeze)");
        // The freeze description must come after wave 1's fifth enemy, and the power-up prompt
        // text only after the description.
        Assert.True(description > lines.IndexOf(enemies[4]));
        Assert.True(lines.FindIndex(line => line.StartsWith("[PowerUpPrompt] text")) > description);
    }

    [Fact]
    public void TheMeteorTakesMeteorWordsUntilDestroyedThenTheNextWaveStarts()
    {
        WaveManager waves = Scenes.Play();
        Frames(1);
        string regularWord = Text("LetterPrompt");
        TypingManager typingManager = GameObject.FindGameObjectWithTag("TypingManager").GetComponent<TypingManager>();
        RunUntil(() => typingManager.isMeteorWave);
        Assert.Contains("[bossEnemy(Clone)] event SetHealth(3)", Lines);

        // During the meteor wave, a regular word, then cleared with Delete, is expected to score
        // nothing.
        Type(regularWord + "\x7f");
        Assert.DoesNotContain(Lines, line => line.Contains("UpdateScore"));

        string[] meteorWords = File.ReadAllLines("MeteorWords.txt");
        // Each meteor word sends one TakeDamage; with bossHealth 3, the third destroys the meteor.
        for (int hit = 0; hit < waves.bossHealth; hit++)
        {
            string word = Text("LetterPrompt");
            Assert.Contains(word, meteorWords);
            int mark = Mark;
            Type(word);
            Assert.Contains("[bossEnemy(Clone)] event TakeDamage()", Lines[mark..]);
        }

        // The last Type ran the frame's destroy pass, so the meteor is no longer found.
        Assert.Null(GameObject.FindGameObjectWithTag("Meteor"));
        Assert.False(typingManager.isMeteorWave);
        Assert.Contains(Text("LetterPrompt"), File.ReadAllLines("Words.txt"));
        // Four lower, as a generated boss wave leaves them: 2..4 becomes -2..0, so wave 3's batches
        // get no enemies.
        waves.minRandEnemyPerBatch -= 4;
        waves.maxRandEnemyPerBatch -= 4;
        RunUntil(() => Lines.Contains("[WaveUI] event WaveUpdate(4, False)"));
    }

    [Fact]
    public void GeneratedWavesGrowAndEveryTenthIsTheBossWave()
    {
        WaveManager waves = Scenes.Play();
        TypingManager typingManager = GameObject.FindGameObjectWithTag("TypingManager").GetComponent<TypingManager>();
        RunUntil(() => typingManager.isMeteorWave);
        for (int hit = 0; hit < 3; hit++)
        {
            Type(Text("LetterPrompt"));
        }

        RunUntil(() => waves.waveData.Count == 3);
        // After the first boss, the per-batch range is expected to be 3 to 5.
        Assert.Equal(3, waves.minRandEnemyPerBatch);
        Assert.Equal(5, waves.maxRandEnemyPerBatch);

        RunUntil(() => waves.waveData.Count == 10);
        // The tenth wave is the same object as the preset boss wave, the boss gets one more
        // health, and the range ends four lower, as after the first boss.
        Assert.Same(waves.bossWave, waves.waveData[9]);
        Assert.Equal(4, waves.bossHealth);
        Assert.Equal(9 - 4, waves.minRandEnemyPerBatch);
        Assert.Equal(11 - 4, waves.maxRandEnemyPerBatch);
        // Waves 3 to 9: one batch more after the first boss, and the range one higher each wave.
        for (int wave = 2; wave < 9; wave++)
        {
            List<EnemyBatchData> batches = waves.waveData[wave].enemyBatches;
            Assert.Equal(5, batches.Count);
            // The wave at index i has between i and i + 2 enemies in each batch.
            Assert.All(batches, batch => Assert.InRange(batch.enemies.Count, wave, wave + 2));
            Assert.All(batches, batch => Assert.True(batch.enemies.Count(enemy => enemy == waves.sappingEnemy) <= 1));
            // At most one sapping enemy in a batch, and at most one batch with a power-up in a
            // wave.
            Assert.True(batches.Count(batch => batch.powerUp != powerUp.none) <= 1);
        }
    }
}
