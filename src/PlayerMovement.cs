using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The Player Gameobject
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Current room / Map the player is in
    /// </summary>
    public RoomConfiguration room;
    /// <summary>
    /// Held in border-less coordinates: tile [x+1, y+1] in room.tiles is the player's cell.
    /// </summary>
    public Vector2Int playerPosition;
    private int currentRoom;
    public List<Item> inventory;
    private List<DoorBehaviour> doorsAround;
    public Inventory inventarioLayout;

    /// <summary>
    /// Is called one time on program initializacion.
    /// Sets player's room, position and inventory.
    /// </summary>
    void Start()
    {
        // Player starts in coordinate [1,1]. And the map is [15,12], not [13,10].
        // Yet we rely on our old coordinate system in order to be scalable.
        currentRoom = room.roomNumber;
        // The position is redrawn on every Update as well, so it always comes from playerPosition.
        changePosition(playerPosition);
        inventory = new List<Item> { };
        doorsAround = new List<DoorBehaviour> { };


    }

    // Update is called once per frame
    void Update()
    {
        // Desktop version
        if (Input.GetKeyDown(KeyCode.UpArrow)) { move("up"); }
        if (Input.GetKeyDown(KeyCode.DownArrow)) { move("down"); }
        if (Input.GetKeyDown(KeyCode.RightArrow)) { move("right"); }
        if (Input.GetKeyDown(KeyCode.LeftArrow)) { move("left"); }

        // Mobile Version, triangle movement
        if (Input.touchCount > 0)
        {
            // Do something with the touches
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                // Touch screen split by its two diagonals. Above the rising diagonal means up or
                // left, and below the falling diagonal picks left or down.
                if (Screen.height * touch.position.x / Screen.width < touch.position.y)
                {// up/left
                    if (touch.position.y < (-touch.position.x) * Screen.height / Screen.width + Screen.height)
                    {
                        move("left");
                    }
                    else
                    {
                        move("up");
                    }
                }
                else
                {// right/down
                    if (touch.position.y < (-touch.position.x) * Screen.height / Screen.width + Screen.height)
                    {
                        move("down");
                    }
                    else
                    {
                        move("right");
                    }

                }

            }

        }
        // Redrawn every frame to undo any drift from physics, together with the rotation reset in
        // changePosition.
        changePosition(playerPosition);
    }

    /// <summary>
    /// Transform the game object with respect ot the position in the map.
    /// </summary>
    /// <param name="newPos"> New position of the object</param>
    private void changePosition(Vector2Int newPos)
    {
        transform.localPosition = new Vector3((newPos.x * (10 / 13f)) - 5f + 0.384f, 0.01f, newPos.y - 5f + 0.5f);
        playerPosition = newPos;
        transform.localRotation = Quaternion.identity; // No rotating on collisions
        // Drawing scale of 1/13 by 0.1, which fits one tile of width 10/13 on a 10-unit platform.
        transform.localScale = new Vector3(1 / 13f, 1, 0.1f);
    }

    /// <summary>
    /// Move the player in the map if possible 
    /// </summary>
    /// <param name="direction"> up/down/right/left</param>
    public void move(string direction)
    {
        switch (direction)
        {
            case "up":
                // Every target is offset by +1 for the border. The bound limits y to 0..9 and x to
                // 0..12, which are the inner cells of the 15x12 grid.
                if (playerPosition.y + 1 < 10 && room.tiles[playerPosition.x + 1, playerPosition.y + 2] != 1)
                    playerPosition.y++;
                // Looks at the tile beyond the new cell. Moving next to a door in that direction
                // tries to pass through it, even when the step itself was blocked.
                if (room.tiles[playerPosition.x + 1, playerPosition.y + 2] == 3)
                {
                    tryChangeRoom(playerPosition.x + 1, playerPosition.y + 2);
                    Debug.Log("puerta arriba");
                }
                break;
            case "down":
                if (playerPosition.y - 1 > -1 && room.tiles[playerPosition.x + 1, playerPosition.y] != 1)
                    playerPosition.y--;
                if (room.tiles[playerPosition.x + 1, playerPosition.y] == 3)
                {
                    tryChangeRoom(playerPosition.x + 1, playerPosition.y);
                    Debug.Log("puerta abajo");
                }
                break;
            case "right":
                if (playerPosition.x + 1 < 13 && room.tiles[playerPosition.x + 2, playerPosition.y + 1] != 1)
                    playerPosition.x++;
                if (room.tiles[playerPosition.x + 2, playerPosition.y + 1] == 3)
                {
                    tryChangeRoom(playerPosition.x + 2, playerPosition.y + 1);
                    Debug.Log("puerta derecha");
                }

                break;
            case "left":
                if (playerPosition.x - 1 > -1 && room.tiles[playerPosition.x, playerPosition.y + 1] != 1)
                    playerPosition.x--;
                if (room.tiles[playerPosition.x, playerPosition.y + 1] == 3)
                {
                    tryChangeRoom(playerPosition.x, playerPosition.y + 1);
                    Debug.Log("puerta izquierda");
                }
                break;

        }
        // Applied after any room change, so it draws the position that tryChangeRoom set.
        changePosition(playerPosition);

        if (room.tiles[playerPosition.x + 1, playerPosition.y + 1] == 4) // is a key
        {
        }
    }

    /// <summary>
    /// Changes to new room is position doorX and doorY correspond to door and player has corresponding
    /// Key within its inventory.
    /// </summary>
    /// <param name="doorX"></param>
    /// <param name="doorY"></param>
    private void tryChangeRoom(int doorX, int doorY)
    {
        // Only doors currently touching the player's trigger are candidates. The door's tile index
        // minus one gives its stored coordinates.
        for (int i = 0; i < doorsAround.Count; i++)
        {
            DoorBehaviour door = doorsAround[i];
            if (door.coordinates.Equals(new Vector2Int(doorX - 1, doorY - 1)))
            {
                Debug.Log("Correct door");
                if (door.isTraversable)
                {
                    Debug.Log("player trying to go through open door.");
                    for (int j = 0; j < inventory.Count; j++)
                    {
                        // Spends the first item of the door's colour that has at least one key
                        // left. The key is spent only if the linked door lies in another room.
                        if (inventory[j].color == (int)door.color && inventory[j].amount >= 1)
                        {
                            Debug.Log("changing room");
                            RoomConfiguration otherRoom = door.otherDoor.GetComponentInParent<RoomConfiguration>();
                            if (otherRoom.roomNumber != GetComponentInParent<RoomConfiguration>().roomNumber)
                            {
                                // Changing Rooms
                                GetComponent<Transform>().SetParent(otherRoom.GetComponent<Transform>());
                                // otherDoor.coordinates are already without the border, which is
                                // the same system playerPosition uses, but the door lies on the
                                // border: the player goes to the inner cell beside it.
                                changePosition(new Vector2Int(Mathf.Clamp(door.otherDoor.coordinates.x, 0, 12), Mathf.Clamp(door.otherDoor.coordinates.y, 0, 9)));
                                currentRoom = otherRoom.roomNumber;
                                // Back-end
                                room = otherRoom;
                                inventory[j].amount--;
                                inventarioLayout.UpdatedItems();
                                // Check if player has keys to move around
                                List<int> keys = new List<int>();

                                // Get the keys in its inventory
                                foreach (Item item in inventory)
                                {
                                    if (item.amount > 0)
                                        keys.Add(item.color);
                                }
                                // Get the keys in this room
                                foreach (KeyBehaviour keyInRoom in gameObject.transform.parent.GetComponentsInChildren<KeyBehaviour>())
                                {
                                    keys.Add((int)keyInRoom.color);
                                }
                                // Search doors that wont open
                                bool stuck = false;
                                foreach (DoorBehaviour doorInRoom in gameObject.transform.parent.GetComponentsInChildren<DoorBehaviour>())
                                {
                                    foreach (int key in keys) {
                                        if((int) doorInRoom.color == key)
                                        {
                                            stuck = true;
                                        }
                                    }
                                }
                                if (!stuck)
                                {
                                    // Waits five seconds and then reloads "testScene".
                                    StartCoroutine(SlowGameOver());
                                }
                            }
                            return;
                        }
                    }
                    // Denied entry
                    Debug.Log("Entry denied!");
                }
            }
        }
    }

    private IEnumerator SlowGameOver()
    {
        yield return new WaitForSeconds(5.0f);
        SceneManager.LoadScene("testScene");
    }

    /// <summary>
    /// Search if player is close to a door or a key
    /// </summary>
    /// <param name="collision"> Object the player is close enough to for collisions withing its radius</param>
    public void OnTriggerEnter(Collider collision)
    {
       KeyBehaviour otherBehaviour = collision.gameObject.GetComponent<KeyBehaviour>();

        if (otherBehaviour != null)
        {
            RoomConfiguration keyRoom = otherBehaviour.GetComponentInParent<RoomConfiguration>();
            // Only keys in the player's current room are picked up, because other rooms' keys can
            // still overlap in world space.
            if (keyRoom.roomNumber == GetComponentInParent<RoomConfiguration>().roomNumber)
            {
                int color = (int) collision.gameObject.GetComponent<KeyBehaviour>().color;
                bool inInventory = false;

                // One Item per colour. Picking up a colour already held raises its amount instead
                // of adding a new Item.
                foreach(Item item in inventory)
                {
                    if(item.color == color)
                    {
                        item.amount++;
                        inInventory = true;
                        break;
                    }

                }
                if (!inInventory)
                {
                    Sprite sprite = otherBehaviour.retrieveSpriteByColorKey(color);
                    Debug.Log(sprite);
                    Item itemToAdd = new Item(color, sprite);
                    inventory.Add(itemToAdd);
                    
                }
                inventarioLayout.UpdatedItems();
                
                // Destroy the key
                Destroy(collision.gameObject);
            }
        }       
        DoorBehaviour doorBehaviour = collision.GetComponent<DoorBehaviour>();
        if (doorBehaviour != null)
        {
            // Push door into array of doors around th player.
            if (!doorsAround.Contains(doorBehaviour))
            {
                doorsAround.Add(doorBehaviour);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        DoorBehaviour doorBehaviour = other.gameObject.GetComponent<DoorBehaviour>();
        // Non-door colliders pass null here, which Remove simply does not find.
        doorsAround.Remove(doorBehaviour);
    }
}
