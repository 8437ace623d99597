/*
 * Tests the dice board: a die prefab with six face children named 1 to 6, each with a collider and
 * DetectDiceFace, a DicePlane collider, a total Text, and an inactive launcher and destroyer.
 * Activating the launcher rolls numberOfDice dice, and a landing is faked by sending
 * OnTriggerEnter with the plane to one face.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : Scene
{
    Collider dicePlane;
    BoardManager board;
    GameObject launcher, destroyer;

    void BuildBoard(int numberOfDice)
    {
        GameObject die = Host.Prefab("Die");
        die.AddComponent<Rigidbody>();
        // A face's child index is its number minus 1, which Rest and the GetChild calls below rely
        // on.
        for (int number = 1; number <= 6; number++)
        {
            var face = new GameObject(number.ToString());
            face.transform.parent = die.transform;
            face.AddComponent<Collider>();
            face.AddComponent<DetectDiceFace>();
        }
        dicePlane = Add<Collider>(name: "DicePlane");
        Text total = NewText();
        board = Add<BoardManager>(b => { b.dicePrefab = die; b.numberOfDice = numberOfDice; b.totalText = total; });
        launcher = Inactive();
        launcher.AddComponent<DiceLauncher>().rolldice = board;
        destroyer = Inactive();
        destroyer.AddComponent<DiceDestroyer>().board = board;
    }

    static Rigidbody[] Dice() { return Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToArray(); }

    /// <summary>
    /// Stops the die, then lets the face with the given number touch the plane; the board takes
    /// that number as the die's value.
    /// </summary>
    static void Rest(Rigidbody die, int face, Collider plane)
    {
        die.velocity = Vector3.zero;
        die.transform.GetChild(face - 1).gameObject.SendMessage("OnTriggerEnter", plane);
    }

    [Fact]
    public void RolledDiceReportTheirFacesAndTheBoardShowsTheTotal()
    {
        BuildBoard(2);
        launcher.SetActive(true);
        Host.Frame();
        Rigidbody[] dice = Dice();
        Assert.Equal(2, dice.Length);
        Assert.All(dice, d => Assert.NotEqual(0, d.velocity.y));

        Rest(dice[0], 3, dicePlane);
        Host.Frame();
        // There is no total until every die has reported; after faces 3 and 5 it shows 8.
        Assert.Equal("", board.totalText.text);
        Rest(dice[1], 5, dicePlane);
        Host.Frame();
        Assert.Equal("8", board.totalText.text);
        Assert.Equal(2, board.diceCounter);

        // The destroyer removes the dice, clears the total and switches itself off.
        destroyer.SetActive(true);
        Host.Frame();
        Assert.Empty(Dice());
        Assert.Equal("", board.totalText.text);
        Assert.False(destroyer.activeSelf);
    }

    [Fact]
    public void ADieReportsOnlyAtRestOnEveryAxisAndKeepsItsFaceWhenBrushingAnotherDie()
    {
        BuildBoard(1);
        launcher.SetActive(true);
        Host.Frame();
        Rigidbody die = Dice()[0];
        GameObject face = die.transform.GetChild(3).gameObject;
        face.SendMessage("OnTriggerEnter", dicePlane);
        // Child 3 is face 4; motion on z alone is enough to hold back the report.
        die.velocity = new Vector3(0, 0, 1);
        Host.Frame();
        Assert.Equal("", board.totalText.text);

        // Leaving a collider other than the plane keeps face 4 set, so stopping the die then
        // reports it.
        face.SendMessage("OnTriggerExit", die.transform.GetChild(0).GetComponent<Collider>());
        die.velocity = Vector3.zero;
        Host.Frame();
        Assert.Equal("4", board.totalText.text);
    }
}
