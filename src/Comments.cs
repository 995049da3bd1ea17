/*
 * Shows a list of dialogue lines one at a time on a canvas and freezes game time while it is
 * visible. MenuInteract calls next on each key press and reads GetDisp to know whether a dialogue
 * is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Comments : MonoBehaviour
{
    [SerializeField] Text commentText;
    [SerializeField] GameObject displayCanvas;

    List<string> dialogue;
    int curr;
    bool disp;

    private void Start()
    {
        curr = 0;
        dialogue = new List<string>();
        disp = false;
        displayCanvas.gameObject.SetActive(false);
    }

    public void displayComment(List<string> comm)
    {
        dialogue = comm;
        curr = 0;
        disp = true;
        commentText.text = dialogue[curr];
        displayCanvas.gameObject.SetActive(true);
        Time.timeScale = 0f;
    }
    
    public void next()
    {
        curr++;
        // Reaching Count means the last line was already shown, so the panel closes and time runs
        // at normal speed again.
        if(curr == dialogue.Count)
        {
            hideDisp();
            return;
        }
        commentText.text = dialogue[curr];
    }

    private void hideDisp()
    {
        disp = false;
        displayCanvas.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }

    public bool GetDisp()
    {
        return disp;
    }
}
