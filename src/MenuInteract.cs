/*
 * Draws the paused action menu from a list of texts, moves a cursor with keys and passes the
 * picked index back to FlagManager.Choose. Outside the menu, Space or E first advances an open
 * dialogue; otherwise it asks FlagManager to build a new menu, unless the player is climbing. show
 * pauses time and creates one text and one cursor per option. close destroys them and resumes time
 * unless a dialogue still holds the pause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuInteract : MonoBehaviour
{
    [SerializeField] GameObject textPrefab;
    [SerializeField] GameObject imagePrefab;
    [SerializeField] GameObject choicePanel;
    [SerializeField] FlagManager flagManager;
    [SerializeField] Comments comments;
    [SerializeField] Mvt mvt;

    List<GameObject> cursors;
    List<GameObject> texts;
    [SerializeField] List<string> options;
    float choiceNum;
    int currentChoice;

    private void Awake()
    {
        choiceNum = 0;
        options = new List<string>();
        cursors = new List<GameObject>();
        texts = new List<GameObject>();
        choicePanel.SetActive(false);
    }

    private void Update()
    {
        // Whether the panel is active is the only record of whether the menu is open.
        if (choicePanel.active)
        {
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Space))
            {
                menuSelect();
            }
            else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                menuDown();
            }
            else if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                menuUp();
            }
            else if (Input.GetKeyDown(KeyCode.Escape))
            {
                close();
            }
        }
        else if (!mvt.climbing)
        {
            if (comments.GetDisp())
            {
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E))
                {
                    comments.next();
                    // Returning here keeps the same key press from also opening the action menu.
                    return;
                }
            }
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.E))
            {
                flagManager.menu();
            }
        }
    }

    private void menuDown()
    {
        // Higher indices sit higher on screen, so Down moves toward index 0 and stops there.
        if (currentChoice != 0)
        {
            cursors[currentChoice].SetActive(false);
            currentChoice--;
            cursors[currentChoice].SetActive(true);
        }
    }

    private void menuUp()
    {
        // Up stops at the last index, which is the top entry.
        if (currentChoice != (cursors.Count - 1))
        {
            cursors[currentChoice].SetActive(false);
            currentChoice++;
            cursors[currentChoice].SetActive(true);
        }
    }

    private void menuSelect()
    {
        flagManager.Choose(currentChoice);
        close();
    }

    private void close()
    {
        foreach (GameObject go in texts)
        {
            Destroy(go);
        }
        foreach (GameObject go in cursors)
        {
            Destroy(go);
        }
        cursors.Clear();
        texts.Clear();
        choicePanel.SetActive(false);
        // Comments also pauses time, so resuming here would unfreeze a dialogue still on screen.
        if (!comments.GetDisp())
        {
            Time.timeScale = 1f;
        }
        
    }

    public void show(List<string> choices)
    {
        if (choices.Count != 0)
        {

            Time.timeScale = 0f;

            float offset = 0;

            choiceNum = choices.Count;
            options = choices;

            // Even counts shift every row down 12.5 so the list stays centred. Example: 3 options
            // give Ceil(1.5)=2 and rows at -25, 0 and 25; 4 options give rows at -37.5, -12.5,
            // 12.5 and 37.5.
            if ((choiceNum % 2) == 0)
            {
                offset = 12.5f;
            }

            choicePanel.SetActive(true);

            // choiceNum is a float, so choiceNum / 2 keeps the half before Ceil rounds it up.
            for (int i = 1; i < choiceNum + 1; i++)
            {
                // Create the sections
                GameObject instance = Instantiate(textPrefab);
                instance.transform.SetParent(choicePanel.transform, false);
                Text choiceText = instance.GetComponent<Text>();
                choiceText.fontSize = 13;
                choiceText.text = options[i - 1];
                instance.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 25 * (i - Mathf.Ceil(choiceNum / 2)) - offset, 0);
                instance.SetActive(true);
                texts.Add(instance);

                GameObject cursor = Instantiate(imagePrefab);
                cursor.transform.SetParent(choicePanel.transform, false);
                cursor.GetComponent<RectTransform>().anchoredPosition = new Vector3(15, 25 * (i - Mathf.Ceil(choiceNum / 2)) - offset, 0);
                cursors.Add(cursor);
            }
            // Selection starts on the last option, which is drawn at the top.
            currentChoice = cursors.Count - 1;
            cursors[currentChoice].SetActive(true);
        }
    }
}
