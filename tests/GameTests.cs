// The game's jobs, played on the scene that example/ builds, with input through the stand-in's
// Input and frames run by the stand-in; then the rules that those jobs rest on.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    const KeyCode UP = KeyCode.UpArrow, DOWN = KeyCode.DownArrow, LEFT = KeyCode.LeftArrow, RIGHT = KeyCode.RightArrow;
    // From the start: over both purple keys, then onto the yellow one.
    static readonly KeyCode[] TO_ALL_KEYS = { RIGHT, RIGHT, RIGHT, UP, UP };

    static PlayerMovement Player => GameScene.player;
    static RoomConfiguration[] Rooms => GameScene.rooms;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly built scene;
    /// the first frame runs its Awake and Start calls before any input.
    /// </summary>
    public GameTests()
    {
        Screen.width = 800;
        Screen.height = 600;
        SceneManager.Register("testScene", GameScene.Build);
        SceneManager.LoadScene("testScene");
        Engine.RunFrame();
    }

    /// <summary>
    /// One frame per key: the stub's Input holds a press for one frame only, so pressing all keys
    /// first would put them all in one frame.
    /// </summary>
    static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.Press(key);
            Engine.RunFrame();
        }
    }

    static void TouchAt(float x, float y)
    {
        Input.AddTouch(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
        Engine.RunFrame();
    }

    /// <summary>
    /// The stub's world position is the parent's world position plus localPosition, so subtracting
    /// the parent's world position gives the local one; the frame that follows lets trigger enter
    /// and exit fire.
    /// </summary>
    static void PlaceAt(Component thing, Vector3 world)
    {
        Vector3 parent = thing.transform.parent.position;
        thing.transform.localPosition = new Vector3(world.x - parent.x, world.y - parent.y, world.z - parent.z);
        Engine.RunFrame();
    }

    /// <summary>
    /// Index 1 is the Icon's Image, after the slot's own; a disabled Image is still listed.
    /// </summary>
    static (Image icon, Text amount) Slot(int i)
    {
        GameObject slot = GameScene.inventory.itemSlots[i];
        return (slot.GetComponentsInChildren<Image>()[1], slot.GetComponentInChildren<Text>());
    }

    static void AssertAt(int room, int x, int y)
    {
        Assert.Equal(room, Player.room.roomNumber);
        Assert.Equal(new Vector2Int(x, y), Player.playerPosition);
    }

    [Fact]
    public void RoomLayoutFillsTheGrid()
    {
        // Reads back tiles that GameScene gives room 1: obstacle (5, 1), key (3, 1) and doors (2,
        // 0) and (0, 3); (0, 5), (14, 11) and (7, 7) are in none of its lists.
        int[,] tiles = Rooms[0].tiles;
        Assert.Equal(1, tiles[5, 1]);
        Assert.Equal(4, tiles[3, 1]);
        Assert.Equal(3, tiles[2, 0]);
        Assert.Equal(3, tiles[0, 3]);
        Assert.Equal(1, tiles[0, 5]);
        Assert.Equal(1, tiles[14, 11]);
        Assert.Equal(2, tiles[7, 7]);
    }

    [Fact]
    public void DoorsAndKeysAreSpawnedIntoTheRoom()
    {
        DoorBehaviour[] doors = Rooms[0].GetComponentsInChildren<DoorBehaviour>();
        Assert.Equal(new[] { DoorBehaviour.Color.PURPLE, DoorBehaviour.Color.YELLOW }, Array.ConvertAll(doors, d => d.color));
        // In these tests' figures, coordinates are layout tiles minus (1, 1): the door at tile (2,
        // 0) is (1, -1), and the yellow key at tile (4, 3) is (3, 2).
        Assert.Equal(new Vector2Int(1, -1), doors[0].coordinates);
        Assert.Equal(new Vector3(10 / 13f - 5f + 0.384f, 0.01f, -5.5f), doors[0].transform.localPosition);
        Assert.Equal("YellowMaterial", doors[1].GetComponent<Renderer>().material.name);

        KeyBehaviour yellowKey = Rooms[0].GetComponentsInChildren<KeyBehaviour>()[2];
        Assert.Equal(KeyBehaviour.Color.YELLOW, yellowKey.color);
        Assert.Equal(new Vector2Int(3, 2), yellowKey.coordinates);
        Assert.Equal("YellowMaterial", yellowKey.GetComponentInChildren<Renderer>().material.name);
    }

    [Fact]
    public void ArrowKeysMoveOneTile()
    {
        // From (0, 0), RIGHT raises x and UP raises y.
        Press(RIGHT, UP);
        AssertAt(1, 1, 1);
    }

    [Fact]
    public void MovesStopAtWallEdgeAndObstacle()
    {
        Press(LEFT);
        AssertAt(1, 0, 0);
        // The door below is no wall: only the grid's edge stops this step.
        Press(RIGHT, DOWN);
        AssertAt(1, 1, 0);
        // The obstacle at tile (5, 1).
        Press(RIGHT, RIGHT, RIGHT);
        AssertAt(1, 3, 0);
    }

    [Fact]
    public void TouchesPickTheDirectionByTheDiagonals()
    {
        // Each touch lies near the middle of one edge of the 800 by 600 screen; y counts from the
        // bottom, so y 590 moves up.
        TouchAt(400, 590);
        AssertAt(1, 0, 1);
        TouchAt(790, 300);
        AssertAt(1, 1, 1);
        TouchAt(400, 10);
        AssertAt(1, 1, 0);
        TouchAt(10, 300);
        AssertAt(1, 0, 0);
    }

    [Fact]
    public void WalkingOntoAKeyPicksItUp()
    {
        Press(RIGHT, RIGHT);
        // RIGHT, RIGHT reaches (2, 0), which is tile (3, 1), the first purple key; the room is
        // left with two keys.
        Item purple = Assert.Single(Player.inventory);
        Assert.Equal((0, 1, "key1"), (purple.color, purple.amount, purple.sprite.name));
        Assert.Equal(2, Rooms[0].GetComponentsInChildren<KeyBehaviour>().Length);
        Assert.Equal("1", Slot(0).amount.text);

        Press(RIGHT);
        Assert.Equal(2, Assert.Single(Player.inventory).amount);
        Assert.Equal("2", Slot(0).amount.text);
    }

    [Fact]
    public void AKeyOfAnotherRoomIsNotPickedUp()
    {
        KeyBehaviour green = Rooms[1].GetComponentInChildren<KeyBehaviour>();
        // The two triggers overlap, since their distance of 0 is under 0.3 + 0.3, yet nothing is
        // picked up and the key stays in room 2.
        PlaceAt(green, Player.transform.position);
        Assert.Empty(Player.inventory);
        Assert.Same(green, Rooms[1].GetComponentInChildren<KeyBehaviour>());
    }

    [Fact]
    public void DoorsOfOneColourLink()
    {
        DoorBehaviour purple = Rooms[0].GetComponentInChildren<DoorBehaviour>();
        DoorBehaviour below = Rooms[1].GetComponentInChildren<DoorBehaviour>();
        // Room 1's first door and room 2's only door are both purple; each is expected to point at
        // the other.
        Assert.True(purple.isTraversable);
        Assert.Same(below, purple.otherDoor);
        Assert.Same(purple, below.otherDoor);
    }

    [Fact]
    public void ALinkEndsWhenTheDoorLeavesNotWhenAnotherColourComes()
    {
        DoorBehaviour purple = Rooms[0].GetComponentInChildren<DoorBehaviour>();
        DoorBehaviour below = Rooms[1].GetComponentInChildren<DoorBehaviour>();
        // Room 2's origin lies over 6 units from the purple door near (-3.85, 0.01, -5.5), well
        // past the 1.5 that two 0.75 radii reach, so the triggers part.
        PlaceAt(below, new Vector3(0, 0, -11));
        Assert.False(purple.isTraversable);
        Assert.Null(purple.otherDoor);

        PlaceAt(below, purple.transform.position);
        Assert.Same(below, purple.otherDoor);
        PlaceAt(Rooms[2].GetComponentInChildren<DoorBehaviour>(), purple.transform.position);
        Assert.True(purple.isTraversable);
        Assert.Same(below, purple.otherDoor);
    }

    [Fact]
    public void GoingThroughADoorSpendsAKey()
    {
        Press(TO_ALL_KEYS);
        // From (3, 2): down to (3, 0), left to (1, 0), then down into the purple door at (1, -1);
        // room 2's door at tile (2, 11) is (1, 10), so the player lands beside it at (1, 9).
        Press(DOWN, DOWN, LEFT, LEFT, DOWN);
        AssertAt(2, 1, 9);
        Assert.Same(Rooms[1].transform, Player.transform.parent);
        Assert.Equal(1, Player.inventory[0].amount);
        Assert.Equal("1", Slot(0).amount.text);

        // The player stands beside the door and goes straight back through it: the last purple key
        // is spent and its slot cleared.
        Press(UP);
        AssertAt(1, 1, 0);
        Assert.Equal("key3", Slot(0).icon.sprite.name);
        Assert.False(Slot(1).icon.enabled);
        Assert.Equal("", Slot(1).amount.text);
    }

    [Fact]
    public void EntryIsDeniedWithoutAKey()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // The step down from (1, 0) meets the purple door with no key; the stub's Debug.Log writes
        // to Console.Out, so swapping the writer catches the message.
        Press(RIGHT, DOWN);
        Console.SetOut(console);
        Assert.Contains("Entry denied!", log.ToString());
        AssertAt(1, 1, 0);
    }

    [Fact]
    public void GameOverStartsTheSceneAfreshAfterFiveSeconds()
    {
        // Room 2's door takes the purple key still held: the game goes on there.
        Press(TO_ALL_KEYS);
        Press(DOWN, DOWN, LEFT, LEFT, DOWN);
        // Expected to run out the full 5.5 seconds with no reload.
        FramesUntilReload(5.5f);
        AssertAt(2, 1, 9);

        // Back in room 1, the yellow key opens room 3, whose only door is yellow.
        Press(UP, UP, UP, LEFT, LEFT);
        // Up through the purple door, up to (1, 2), then left twice into the yellow door at (-1,
        // 2), which is tile (0, 3); room 3's door at tile (14, 3) is (13, 2), beside (12, 2).
        AssertAt(3, 12, 2);
        Assert.InRange(FramesUntilReload(10f), 5f, 6f);
        // One more frame runs the rebuilt scene's Awake and Start calls before its state is
        // checked.
        Engine.RunFrame();
        AssertAt(1, 0, 0);
        Assert.Empty(Player.inventory);
        Assert.Equal(3, Rooms[0].GetComponentsInChildren<KeyBehaviour>().Length);
    }

    static float FramesUntilReload(float limit)
    {
        // Build assigns a new player on each load, so a changed reference shows the reload.
        PlayerMovement before = Player;
        float since = Engine.time;
        while (Player == before && Engine.time - since < limit)
        {
            // The stub times coroutine waits in real seconds, so the loop sleeps between frames;
            // it returns the seconds waited.
            Thread.Sleep(100);
            Engine.RunFrame();
        }
        return Engine.time - since;
    }

    [Fact]
    public void TheInventoryShowsHeldKeysInOrder()
    {
        for (int i = 0; i < Inventory.NUMITEMSLOTS; i++)
        {
            Assert.False(Slot(i).icon.enabled);
            Assert.Equal("", Slot(i).amount.text);
        }
        Press(TO_ALL_KEYS);
        Assert.Equal(("key1", "2"), (Slot(0).icon.sprite.name, Slot(0).amount.text));
        Assert.Equal(("key3", "1"), (Slot(1).icon.sprite.name, Slot(1).amount.text));
        Assert.False(Slot(2).icon.enabled);

        // A fifth colour finds no slot: the first four are drawn.
        foreach (int color in new[] { 3, 4, 5 })
            Player.inventory.Add(new Item(color, Slot(0).icon.sprite));
        // Colours 3, 4 and 5 join the 0 and 2 already held to make five; the list was changed
        // directly, so the display is redrawn by hand.
        GameScene.inventory.UpdatedItems();
        Assert.Equal("1", Slot(3).amount.text);
    }

    [Fact]
    public void TheInformationPanelOpensKeepsItsMessageAndCloses()
    {
        Information information = GameScene.information;
        information.SetText();
        Assert.True(information.Panel.gameObject.activeSelf);
        Assert.Equal(information.theMessage[0], information.messageText.text);

        // Setting messageToShow is expected not to change what SetText shows.
        information.messageToShow = 1;
        information.SetText();
        Assert.Equal(information.theMessage[0], information.messageText.text);

        information.Close();
        Assert.False(information.Panel.gameObject.activeSelf);
    }
}
