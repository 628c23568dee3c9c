using UnityEngine;


/// <summary>
/// A door placed in a room. It becomes passable only while its trigger overlaps a door of the same
/// colour, which is kept in otherDoor.
/// </summary>
public class DoorBehaviour : MonoBehaviour
{
    public Color color;
    public Vector2Int coordinates;
    public bool needsKey;
    /// <summary>
    /// The member order must match the ints in RoomConfiguration.DoorColors and the cases in
    /// GetMaterialFromNumber, because InstantiateObjects casts those ints straight to this enum.
    /// </summary>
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

    public bool isTraversable = false;
    public DoorBehaviour otherDoor = null;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    /// <summary>
    /// Takes tile coordinates that still include the wall border and stores them shifted down by
    /// one. For example, tile [3,2] is stored as (2,1) and drawn at x = 2*10/13 - 5 + 0.384, about
    /// -3.08.
    /// </summary>
    public void changePosition(Vector2Int newPos)
    {
        // Player starts in coordinate [1,1]. And the map is [15,12], not [13,10].
        // Yet we rely on our old coordinate system in order to be scalable.
        newPos.x = newPos.x - 1;
        newPos.y = newPos.y - 1;

        // TILEWIDTH = TILELENGTH = 10/13 . Players scales are different, because I said so.
        // Platform width - platform scale / 2 = -5
        // wallwidth = 1/8. -0.064. this is the origin correction
        transform.localPosition = new Vector3((newPos.x * (10 / 13f)) - 5f + 0.384f, 0.01f, newPos.y - 5f + 0.5f);
        // The stored value is the shifted one, so PlayerMovement.tryChangeRoom subtracts one from
        // the tile index before comparing against it.
        coordinates = newPos;
    }

    void Update()
    {

    }

    // Si dentro del area de colision entra una puerta
    // Comprobar que es del mismo color que esta, y que son tangentes. Guardar como la otra puerta este en una variable, cambiar el boleano isTraversable a true.
    public void OnTriggerEnter(Collider collision)
    {
       DoorBehaviour otherDoorBehaviour = collision.gameObject.GetComponent<DoorBehaviour>();

        if (otherDoorBehaviour != null)
        {
            // A door of another colour leaves any link made earlier as it is.
            if (color == otherDoorBehaviour.color)
            {
                // Passage permited
                Debug.Log("doors connected. passage permited.");
                isTraversable = true;
                otherDoor = otherDoorBehaviour;
            }
        }
    }

    // Si sale, bloquear movimiento a esta puerta.

    public void OnTriggerExit(Collider collision)
    {
        DoorBehaviour otherDoorBehaviour = collision.gameObject.GetComponent<DoorBehaviour>();

        if (otherDoorBehaviour != null && otherDoorBehaviour == otherDoor)
        {
            Debug.Log("door closed");
            // Only the linked door leaving the trigger clears the link.
            isTraversable = false;
            otherDoor = null;
        }
    }
}
