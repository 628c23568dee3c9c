using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows in the four UI slots those items of playerMovement.inventory whose amount is above zero,
/// in list order.
/// </summary>
public class Inventory : MonoBehaviour
{
    public PlayerMovement playerMovement;
    public GameObject[] itemSlots;
    public const int NUMITEMSLOTS = 4;

    private void Awake()
    {
        // Each slot needs two Images (the second is the icon) and a Text in its children, and
        // itemSlots must hold at least NUMITEMSLOTS entries.
        for (int i = 0; i < NUMITEMSLOTS; i++)
        {
            itemSlots[i].GetComponentsInChildren<Image>()[1].enabled = false;
            itemSlots[i].GetComponentInChildren<Text>().text = "";
        }
    }

    public void UpdatedItems()
    {
        List<Item> keyToDraw = new List<Item>();
        foreach (Item item in playerMovement.inventory)
        {
            if (item.amount > 0)
            {
                keyToDraw.Add(item);
            }
            Debug.Log("keys to draw: " + item);
        }
        // Items past the fourth have no slot and are not drawn.
        for (int i = 0; i < keyToDraw.Count && i < NUMITEMSLOTS; i++)
        {
            Item currentItem = keyToDraw[i];
            Debug.Log(currentItem.sprite);
            if (currentItem.sprite != null)
            {
                // Index 1 is taken as the icon image, since index 0 can be the slot's own
                // background Image.
                Image img = itemSlots[i].GetComponentsInChildren<Image>()[1];
                img.sprite = currentItem.sprite;
                img.enabled = true;
                itemSlots[i].GetComponentInChildren<Text>().text = currentItem.amount.ToString();
                Debug.Log("set sprite " + i);
            }
        }
        if(keyToDraw.Count < NUMITEMSLOTS)
        {
            // Clears the slots left over after an item's amount drops to zero and the list gets
            // shorter.
            for(int i = keyToDraw.Count; i < NUMITEMSLOTS; i++)
            {
                Image img = itemSlots[i].GetComponentsInChildren<Image>()[1];
                
                img.enabled = false;
                itemSlots[i].GetComponentInChildren<Text>().text = "";
                Debug.Log("reset sprite " + i); 
            }
        }
    }

    public void RemoveItem(Item itemToRemove)
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
