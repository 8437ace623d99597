// The start: does the engine's part for one scene, the dice board, on the stand-in in stubs/.
// It builds the scene, sets the fields as the inspector would, runs the frames and plays the
// physics: each rolled die comes to rest with a random face on DicePlane.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Host.Reset();

        // The die prefab: six face triggers, each named after the number on top when it lies on DicePlane.
        GameObject die = Host.Prefab("Die");
        die.AddComponent<Rigidbody>();
        for (int number = 1; number <= 6; number++)
        {
            var face = new GameObject(number.ToString());
            face.transform.parent = die.transform;
            face.AddComponent<Collider>();
            face.AddComponent<DetectDiceFace>();
        }

        Collider dicePlane = new GameObject("DicePlane").AddComponent<Collider>();
        Text totalText = new GameObject("Total").AddComponent<Text>();
        BoardManager board = new GameObject("Board").AddComponent<BoardManager>();
        board.dicePrefab = die;
        board.numberOfDice = 2;
        board.totalText = totalText;

        var launcher = new GameObject("DiceLauncher");
        launcher.SetActive(false);
        launcher.AddComponent<DiceLauncher>().rolldice = board;
        var destroyer = new GameObject("DiceDestroyer");
        destroyer.SetActive(false);
        destroyer.AddComponent<DiceDestroyer>().board = board;

        launcher.SetActive(true);
        Host.Frame();

        var physics = new System.Random();
        foreach (Rigidbody rolled in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)))
        {
            Transform face = rolled.transform.GetChild(physics.Next(6));
            Console.WriteLine(rolled.name + " comes to rest on " + face.name);
            rolled.velocity = Vector3.zero;
            face.gameObject.SendMessage("OnTriggerEnter", dicePlane);
        }
        Host.Frame();
        Console.WriteLine("The board shows: " + totalText.text);

        destroyer.SetActive(true);
        Host.Frame();
        int left = UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Length;
        Console.WriteLine(left == 0 && totalText.text == "" ? "DiceDestroyer: the board is empty" : "DiceDestroyer: " + left + " dice left");
    }
}
