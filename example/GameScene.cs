// What Unity's scene "testScene" would hold, built in code on the stand-in engine: three rooms, the
// door and key prefabs, the player, the inventory display and the information panel, with their
// inspector fields set. All game logic stays in src/.
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    public static RoomConfiguration[] rooms;
    public static PlayerMovement player;
    public static Inventory inventory;
    public static Information information;

    // A tile is 10/13 wide and 1 deep, so a room's doors lie 14 tiles across or 11 deep apart.
    const float ROOMWIDTH = 14 * 10 / 13f, ROOMDEPTH = 11;
    const int PURPLE = 0, YELLOW = 2, GREEN = 3;
    static GameObject doorPrefab, keyPrefab;

    public static void Build()
    {
        // The player meets a door from the tile beside it, and a key only on the key's tile.
        doorPrefab = Prefab("Door", 0.75f);
        doorPrefab.AddComponent<DoorBehaviour>();
        doorPrefab.AddComponent<Renderer>();
        keyPrefab = Prefab("Key", 0.3f);
        keyPrefab.AddComponent<KeyBehaviour>();
        Child("Model", keyPrefab.transform).AddComponent<Renderer>();

        // Room 1 joins room 2 below it by a purple door, and room 3 on its left by a yellow one.
        rooms = new[]
        {
            Room(1, 0, 0, Tiles(5, 1, 5, 2, 9, 6, 10, 6), Tiles(3, 1, 4, 1, 4, 3), new[] { PURPLE, PURPLE, YELLOW }, Tiles(2, 0, 0, 3), new[] { PURPLE, YELLOW }),
            Room(2, 0, -ROOMDEPTH, Tiles(6, 6), Tiles(8, 4), new[] { GREEN }, Tiles(2, 11), new[] { PURPLE }),
            Room(3, -ROOMWIDTH, 0, Tiles(), Tiles(), new int[0], Tiles(14, 3), new[] { YELLOW })
        };

        GameObject playerObject = Child("Player", rooms[0].transform);
        Trigger(playerObject, 0.3f);
        player = playerObject.AddComponent<PlayerMovement>();
        player.room = rooms[0];
        player.playerPosition = new Vector2Int(0, 0);

        GameObject canvas = new GameObject("Canvas");
        inventory = canvas.AddComponent<Inventory>();
        inventory.playerMovement = player;
        inventory.itemSlots = new GameObject[Inventory.NUMITEMSLOTS];
        for (int i = 0; i < Inventory.NUMITEMSLOTS; i++)
        {
            inventory.itemSlots[i] = Child("Slot" + i, canvas.transform);
            inventory.itemSlots[i].AddComponent<Image>();
            Child("Icon", inventory.itemSlots[i].transform).AddComponent<Image>().enabled = false;
            Child("Amount", inventory.itemSlots[i].transform).AddComponent<Text>().text = "0";
        }
        player.inventarioLayout = inventory;

        information = canvas.AddComponent<Information>();
        GameObject panel = Child("Panel", canvas.transform);
        panel.SetActive(false);
        information.Panel = panel.transform;
        information.messageText = Child("Message", panel.transform).AddComponent<Text>();
        information.theMessage = new[]
        {
            "Arrow keys or a touch move you one tile. Walk onto a key to pick it up. Walk against a door to go through it: it takes a key of its colour.",
            "When no door of the room you enter matches a key you hold or a key in that room, the game is over and starts again."
        };
    }

    static RoomConfiguration Room(int number, float x, float z, Vector2Int[] obstacles, Vector2Int[] keys, int[] keyColors, Vector2Int[] doors, int[] doorColors)
    {
        GameObject roomObject = new GameObject("Room" + number);
        roomObject.transform.localPosition = new Vector3(x, 0, z);
        RoomConfiguration room = roomObject.AddComponent<RoomConfiguration>();
        room.roomNumber = number;
        room.obstacles = obstacles;
        room.KeyPositions = keys;
        room.KeyColors = keyColors;
        room.DoorPositions = doors;
        room.DoorColors = doorColors;
        InstantiateObjects spawner = roomObject.AddComponent<InstantiateObjects>();
        spawner.doorPrefab = doorPrefab;
        spawner.keyPrefab = keyPrefab;
        return room;
    }

    static Vector2Int[] Tiles(params int[] xy)
    {
        Vector2Int[] tiles = new Vector2Int[xy.Length / 2];
        for (int i = 0; i < tiles.Length; i++)
            tiles[i] = new Vector2Int(xy[2 * i], xy[2 * i + 1]);
        return tiles;
    }

    static GameObject Prefab(string name, float radius)
    {
        GameObject prefab = new GameObject(name);
        Engine.MakePrefab(prefab);
        Trigger(prefab, radius);
        return prefab;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    static void Trigger(GameObject owner, float radius)
    {
        Collider trigger = owner.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }
}
