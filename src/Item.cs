/*
 * An inventory entry for one key colour, holding its sprite and a count that starts at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item 
{
    public int color;
    public Sprite sprite;
    public int amount;

    public Item(int _color, Sprite _sprite)
    {
        color = _color;
        sprite = _sprite;
        amount = 1;
    }


}
