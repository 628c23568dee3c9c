using UnityEngine;


// Tiles: 0 = nothing, 1 = wall, 2 = floor, 3 = Door, 4 = Key.
// I just preferred to use numbers over an enum for this, because clarity for my eyes.
/// <summary>
/// The Room Gameobject
/// </summary>
/// <remarks>
/// Contains the config and state of the Start
/// </remarks>
public class RoomConfiguration : MonoBehaviour
{
    public int [,] tiles = new int [15, 12];
    public int roomNumber; // To check which room is the right one in PlayerMovement

    public Vector2Int [] obstacles;
    public Vector2Int[] KeyPositions;
    public int [] KeyColors;
    public Vector2Int[] DoorPositions;
    public int[] DoorColors;

    // Start is called before the first frame update
    void Start()
    {
        // Fill tiles with obstacles
        foreach (Vector2Int obstacle in obstacles)
        {
            // Positions must lie within 0..14 by 0..11. Doors are written last, so they win over
            // an obstacle or key on the same cell.
            tiles[obstacle.x, obstacle.y] = 1;
        }

        // Fill tiles with keys
        foreach (Vector2Int key in KeyPositions)
        {
            tiles[key.x, key.y] = 4;
        }

        // Fill Doors
        foreach (Vector2Int door in DoorPositions)
        {
            tiles[door.x, door.y] = 3;
        }

        // Fill the rest with floor 
        for (int i = 0; i < 15; i++)
        {
            for (int j = 0; j < 12; j++)
            {
                if (tiles[i, j] != 1 && tiles[i, j] != 3 && tiles[i, j] != 4)
                {
                    tiles[i, j] = 2;
                }
                // Fill block edges. Poorly mastered, but the idea :I
                // Scalability issue: Maybe the wall edge should be composed by n tiles. 
                if ((i == 0 || i == 14) && tiles[i, j] != 3)
                {
                    tiles[i, j] = 1;
                }
                else if ((j == 0 || j == 11) && tiles[i, j] != 3)
                {
                    tiles[i, j] = 1;
                }
            }

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
