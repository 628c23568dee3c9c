/*
 * Shows and hides a message panel, filling its text from theMessage at index messageToShow when
 * the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Information : MonoBehaviour
{
    public Transform Panel;
    public int messageToShow = 0;
    public string[] theMessage = new string[] { };
    public Text messageText = null;

    public void SetText()
    {
        if (!Panel.gameObject.activeInHierarchy)
        {
            Panel.gameObject.SetActive(true);
            // Runs only on opening; messageToShow must index into theMessage.
            messageText.text = theMessage[ messageToShow ];
        }
    }
    public void Close()
    {
        if (Panel.gameObject.activeInHierarchy)
        {
            Panel.gameObject.SetActive(false);
        }
    }
}
