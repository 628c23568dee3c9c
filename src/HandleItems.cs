/*
 * Tracks whether this object is touching a key: entering a collision with an object that has a
 * KeyBehaviour sets isKey, and leaving one clears it.
 */
using UnityEngine;

public class HandleItems : MonoBehaviour
{
    /// <summary>
    /// A single flag, not a count, so the first key to leave clears it.
    /// </summary>
    private bool isKey = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void pickUpItem()
    {
        if (isKey)
        {
           
        }

    }

    public void OnCollisionEnter(Collision collision)
    {
        KeyBehaviour keyBehaviour = collision.gameObject.GetComponent<KeyBehaviour>();

        if (keyBehaviour != null)
        {
            isKey = true;
        }
    }


    public void OnCollisionExit(Collision collision)
    {

        KeyBehaviour keyBehaviour = collision.gameObject.GetComponent<KeyBehaviour>();
        if (keyBehaviour != null)
        {
            isKey = false;

        }
    }
}
