// The start: registers the scene with the stand-in's SceneManager, loads it, and turns typed
// commands into key presses, touches and button clicks, running one frame after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const string COMMANDS = "commands: up, down, left, right, touch X Y, info, close, an empty line (one frame), quit";
Screen.width = 800;
Screen.height = 600;
SceneManager.Register("testScene", GameScene.Build);
SceneManager.LoadScene("testScene");
Console.WriteLine(COMMANDS);
// Runs the scene's Awake and Start calls and prints the starting state before any command.
Frame();

// Ends at end of input, where ReadLine gives null, or at quit with any spaces around it.
for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        // A blank line has no words, so only a frame runs.
        case null: break;
        case "up": Input.Press(KeyCode.UpArrow); break;
        case "down": Input.Press(KeyCode.DownArrow); break;
        case "left": Input.Press(KeyCode.LeftArrow); break;
        case "right": Input.Press(KeyCode.RightArrow); break;
        case "touch" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
            Input.AddTouch(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
            break;
        case "info": GameScene.information.SetText(); break;
        case "close": GameScene.information.Close(); break;
        // continue skips Frame, so a bad command, such as touch without two numbers, prints the
        // help and leaves the game where it was.
        default: Console.WriteLine(COMMANDS); continue;
    }
    Frame();
}

static void Frame()
{
    Engine.RunFrame();
    Console.WriteLine("room " + GameScene.player.room.roomNumber + ", position " + GameScene.player.playerPosition
        + " | slots: " + string.Join(", ", GameScene.inventory.itemSlots.Select(Slot)));
    if (GameScene.information.Panel.gameObject.activeSelf)
        Console.WriteLine("panel: " + GameScene.information.messageText.text);
}

static string Slot(GameObject slot)
{
    // Index 1 is the Icon's Image, after the slot's own; a disabled Image is still listed, as only
    // inactive objects are skipped.
    Image icon = slot.GetComponentsInChildren<Image>()[1];
    return icon.enabled ? icon.sprite.name + " x" + slot.GetComponentInChildren<Text>().text : "empty";
}
