/*
 * Measures SpawnMachine timing by stepping the host in frames of 1/16 s and recording the time at
 * which each new clone of the prefab appears. The tests compare those times, or the gaps between
 * them, against fixed, limited, random and shrinking spawn settings.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpawnTests : Scene
{
    // The times at which copies of the prefab appear over the given seconds.
    static List<float> SpawnTimes(System.Action<SpawnMachine> set, float seconds)
    {
        GameObject prefab = Host.Prefab("Spawned");
        Add<SpawnMachine>(s => { s.prefabToSpawn = prefab; set(s); });
        var times = new List<float>();
        // A 1/16 s frame is exactly representable as a float, so spawn times such as 0.5 compare
        // exactly; each clone adds one entry, so two spawns in one frame record the same time
        // twice.
        for (int count = 0; Time.time < seconds; )
        {
            Host.Frame(1f / 16);
            for (; count < Count("Spawned(Clone)"); count++)
                times.Add(Time.time);
        }
        return times;
    }

    [Fact]
    public void FixedIntervalsStopAtTheQuantityLimit()
    {
        Assert.Equal(new[] { 0.5f, 1.5f, 2.5f, 3.5f }, SpawnTimes(s => { s.Frequency = 1; s.InitialDelay = 0.5f; }, 4));
        // Gives the second machine a fresh scene, as the constructor did for the first.
        Host.Reset();
        // With a limit of 3, six seconds at one spawn per second still yield only 3 clones.
        Assert.Equal(3, SpawnTimes(s => { s.Frequency = 1; s.LimitedByQuantity = true; s.quantityLimit = 3; }, 6).Count);
    }

    [Fact]
    public void RandomIntervalsStayInBoundsAndShrinkWhenIncremental()
    {
        List<float> times = SpawnTimes(s => { s.randomize = true; s.minimumFrequency = 1; s.maximumFrequency = 2; }, 20);
        var intervals = new HashSet<float>();
        for (int i = 1; i < times.Count; i++)
        {
            // The upper bound is 2 s plus one 1/16 s frame, because a spawn is only seen at a
            // frame boundary.
            Assert.InRange(times[i] - times[i - 1], 1, 2.0625f);
            intervals.Add(times[i] - times[i - 1]);
        }
        Assert.True(intervals.Count > 2);

        Host.Reset();
        times = SpawnTimes(s => { s.randomize = true; s.minimumFrequency = s.maximumFrequency = 2; s.incrementalSpawn = true; s.incrementFactor = 0.25f; }, 5.5f);
        // With both bounds at 2 and an increment of 0.25, the gaps shrink by 0.5 per spawn from 2
        // down to 0.5, then settle at 0.125 s, which is two frames.
        float[] shrinking = { 2, 1.5f, 1, 0.5f, 0.125f, 0.125f };
        for (int i = 0; i < shrinking.Length; i++)
            Assert.Equal(shrinking[i], times[i + 1] - times[i], 2);
    }
}
