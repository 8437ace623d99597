/*
 * Plays one full winning round of SimonGame with two buttons and a sequence of two, then a losing
 * round. The test learns which button each shown step was by reading the AudioSource pitch after
 * the step is shown. All presses go through play and are checked after Host.Run waits that let the
 * showing and checking finish.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SimonGameTests : Scene
{
    [Fact]
    public void PressingTheSequenceBackWinsAndWrongPressesLose()
    {
        GameObject win = new GameObject("Win"), lose = new GameObject("Lose"), fail = new GameObject("Fail");
        Text counter = NewText(), fails = NewText();
        // Each button gets an Animator and a Collider, and the test checks whether the collider is
        // enabled.
        var buttons = new GameObject[2];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = new GameObject("Button" + i);
            buttons[i].AddComponent<Animator>();
            buttons[i].AddComponent<Collider>();
        }
        GameObject go = Inactive();
        AudioSource audio = go.AddComponent<AudioSource>();
        SimonGame game = go.AddComponent<SimonGame>();
        game.objects = buttons;
        game.winObject = win;
        game.loseObject = lose;
        game.failObject = fail;
        game.sequenceCounter = counter;
        game.failsCounter = fails;
        // Sequences of two steps and two allowed fails; pitch variation must be on for Shown to
        // work.
        game.SequenceLenght = 2;
        game.NumberOfAllowedFails = 2;
        game.AutomaticPitchVariation = true;
        go.SetActive(true);
        Host.Frame();

        // The pitch of the last step shown tells which button it was.
        int Shown() { return (int)Math.Round((audio.pitch - 1) * 10); }

        // While the first step is shown the buttons cannot be pressed; after 1.5 s the counter
        // reads "0/2" and they can.
        game.startGame();
        Assert.False(win.activeSelf);
        Assert.False(buttons[0].GetComponent<Collider>().enabled);
        Host.Run(1.5f);
        Assert.Equal("0/2", counter.text);
        Assert.True(buttons[0].GetComponent<Collider>().enabled);
        int first = Shown();
        // A right press extends the sequence to two steps and replays it, so after 5 s the pitch
        // names the second step.
        game.play(first);
        Host.Run(5);
        Assert.Equal("1/2", counter.text);
        int second = Shown();
        game.play(first);
        Host.Run(1.5f);
        game.play(second);
        Host.Run(1.5f);
        Assert.True(win.activeSelf);
        Assert.Equal("2/2", counter.text);

        game.startGame();
        Host.Run(1.5f);
        // With the buttons numbered 1 and 2, three minus the shown one is the other button, so
        // this press is wrong.
        int wrong = 3 - Shown();
        game.play(wrong);
        Host.Run(2);
        Assert.True(fail.activeSelf);
        Assert.Equal("1", fails.text);
        // One fail out of two allowed does not lose; the second wrong press does, and a press
        // after losing leaves the fail count at 2.
        Host.Run(4);
        Assert.False(lose.activeSelf);
        game.play(3 - Shown());
        Host.Run(5);
        Assert.Equal("2", fails.text);
        Assert.True(lose.activeSelf);
        game.play(wrong);
        Host.Run(5);
        Assert.Equal("2", fails.text);
    }
}
