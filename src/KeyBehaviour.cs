using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The Key Gameobject
/// </summary>
public class KeyBehaviour : MonoBehaviour
{
    // minute problem: Purple [0], Navy blue[1], yellow[2], green[3], orange[4], pink[5], cyan[6]
    public Color color;
    public Vector2Int coordinates;
    public Sprite sprite;

    public enum Color
    {
        PURPLE,
        NAVY_BLUE,
        YELLOW,
        GREEN,
        ORANGE,
        PINK,
        CYAN
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Transform the game object with respect ot the position in the map.
    /// Does not scale coordinates.
    /// </summary>
    /// <param name="newPos"> New position of the object</param>
    public void changePosition(Vector2Int newPos)
    {
        // Player starts in coordinate [1,1]. And the map is [15,12], not [13,10].
        // Yet we rely on our old coordinate system in order to be scalable.
        newPos.x = newPos.x - 1;
        // Stored coordinates exclude the wall border, the same as in DoorBehaviour.changePosition.
        newPos.y = newPos.y - 1;

        // TILEWIDTH = TILELENGTH = 10/13 . Players scales are different, because I said so.
        // Platform width - platform scale / 2 = -5
        // wallwidth = 1/8. -0.064. this is the origin correction
        transform.localPosition = new Vector3((newPos.x * (10 / 13f)) - 5f + 0.384f, 0.01f, newPos.y - 5f + 0.5f);
        coordinates = newPos;
    }

    /// <summary>
    /// Colour n loads the sprite "key(n+1)". Values outside 0 to 6 load the sprite for colour 0.
    /// </summary>
    public Sprite retrieveSpriteByColorKey(int color)
    {
        switch (color)
        {
            case 0:
                return Resources.Load("Images/key1", typeof(Sprite)) as Sprite;
            case 1:
                return Resources.Load("Images/key2", typeof(Sprite)) as Sprite;
            case 2:
                return Resources.Load("Images/key3", typeof(Sprite)) as Sprite;
            case 3:
                return Resources.Load("Images/key4", typeof(Sprite)) as Sprite;
            case 4:
                return Resources.Load("Images/key5", typeof(Sprite)) as Sprite;
            case 5:
                return Resources.Load("Images/key6", typeof(Sprite)) as Sprite;
            case 6:
                return Resources.Load("Images/key7", typeof(Sprite)) as Sprite;
            default:
                // If error default to purple
                return Resources.Load("Images/key1", typeof(Sprite)) as Sprite;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
