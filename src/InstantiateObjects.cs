using UnityEngine;

/// <summary>
/// Creates the doors and keys of the sibling RoomConfiguration on Start. The position and colour
/// arrays are read index by index, so each colour array needs at least as many entries as its
/// position array.
/// </summary>
public class InstantiateObjects : MonoBehaviour
{
    public GameObject doorPrefab = null;
    public GameObject keyPrefab = null;
    private RoomConfiguration room;

    // Start is called before the first frame update
    void Start()
    {
        // Fetched here in Start, but RoomConfiguration fills its tiles in its own Start. The
        // spawning below reads only the configured arrays, so that order does not matter here.
        room = GetComponent<RoomConfiguration>();

        for (int i = 0; i < room.DoorPositions.Length; i++)
        {
            // Instantiate the prefab
            GameObject doorObject = Instantiate(doorPrefab, transform);

            // Set the door parameters
            doorObject.GetComponent<DoorBehaviour>().changePosition(room.DoorPositions[i]);
            // The colour int is cast without a range check. Values 0 to 6 map to the enum members,
            // and any other value gives an unnamed enum value.
            doorObject.GetComponent<DoorBehaviour>().color = (DoorBehaviour.Color)room.DoorColors[i];

            // Change the material based on the color
            Renderer rend = doorObject.GetComponent<Renderer>();
            // Each door gets its material from the same int, so its look and its colour stay in
            // step.
            rend.material = GetMaterialFromNumber(room.DoorColors[i]);
        }

        for(int i = 0; i < room.KeyPositions.Length; i++)
        {
            // Instantiate prefab
            GameObject key = Instantiate(keyPrefab, transform);

            key.GetComponent<KeyBehaviour>().changePosition(room.KeyPositions[i]);
            key.GetComponent<KeyBehaviour>().color = (KeyBehaviour.Color)room.KeyColors[i];

            // Change material based on color
            Renderer rend = key.GetComponentInChildren<Renderer>();
            rend.material = GetMaterialFromNumber(room.KeyColors[i]);
        }
    }
    /// <summary>
    /// Returns the material corresponding to the int passed
    /// </summary>
    /// <param name="color"> corresponds to the number</param>
    /// <returns> Material with the correct color</returns>
    Material GetMaterialFromNumber(int color)
    {

        // The case numbers follow the order of the Color enum members. Any other number falls back
        // to DoorMat.
        switch (color)
        {
            case 0:
                return Resources.Load("Materials/PurpleMaterial", typeof(Material)) as Material;
            case 1:
                return Resources.Load("Materials/BlueMaterial", typeof(Material)) as Material;
            case 2:
                return Resources.Load("Materials/YellowMaterial", typeof(Material)) as Material;
            case 3:
                return Resources.Load("Materials/GreenMaterial", typeof(Material)) as Material;
            case 4:
                return Resources.Load("Materials/OrangeMaterial", typeof(Material)) as Material;
            case 5:
                return Resources.Load("Materials/PinkMaterial", typeof(Material)) as Material;
            case 6:
                return Resources.Load("Materials/CyanMaterial", typeof(Material)) as Material;
            default:
                return Resources.Load("Materials/DoorMat", typeof(Material)) as Material;
        }
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
