/*
 * Drives a three-entry keyboard menu. The Up and Down arrows cycle the selection, which is
 * highlighted in yellow, and Return runs the selected entry: it loads the game scene, shows a
 * credits panel or quits. While credits are shown, the arrows are ignored and Return only hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject credits;
    
    public Button playButton;
    public Button creditsButton;
    public Button quitButton;
    
    private enum State
    {
        PLAY,
        CREDITS,
        QUIT
    }
    
    /// <summary>
    /// Holds the current selection; Awake sets it to PLAY and only ChangeState writes it.
    /// </summary>
    private State _state;
    
    /// <summary>
    /// Cycles with wrap-around: down goes PLAY, CREDITS, QUIT and back to PLAY, while up walks the
    /// same ring in reverse. So QUIT is reached from PLAY with one up press.
    /// </summary>
    private void Next(bool up = false)
    {
        switch (_state)
        {
            case State.PLAY:
                ChangeState(up ? State.QUIT : State.CREDITS);
                break;
            
            case State.CREDITS:
                ChangeState(up ? State.PLAY : State.QUIT);
                break;
            
            case State.QUIT:
                ChangeState(up ? State.CREDITS : State.PLAY);
                break;
        }
    }
    
    private void ChangeState(State newState)
    {
        // Repaints the labels before storing the state; Select uses only its argument, so this
        // order does not matter.
        Select(newState);
        _state = newState;
    }
    
    
    
    /// <summary>
    /// These public entry points move the highlight without running the entry.
    /// </summary>
    public void ChangeToPlay()
    {
        ChangeState(State.PLAY);
        
    }
    
    public void ChangeToCredits()
    {
        ChangeState(State.CREDITS);
        
    }
    
    public void ChangeToQuit()
    {
        ChangeState(State.QUIT);
        
    }

    private void Submit()
    {
        switch (_state)
        {
            case State.PLAY:
                PlayButtonEffect();
                break;
            
            case State.CREDITS:
                CreditsButtonEffect();
                break;
            
            case State.QUIT:
                QuitButtonEffect();
                break;
        }
    }
    
    private void Update()
    {
        // SELECTION
        if (!credits.activeSelf && Input.GetKeyDown(KeyCode.DownArrow)) Next();
        if (!credits.activeSelf && Input.GetKeyDown(KeyCode.UpArrow)) Next(true);

		// Credits are checked before Submit, so the Return press that closes credits does not also
		// run the selected entry.
		if (Input.GetKeyDown (KeyCode.Return)) {
			if (credits.activeSelf) {
				credits.SetActive (false);
			} else {
                Submit();
            }
        }
    }
    
    private void Awake()
    {
        credits.SetActive(false);
        
        // Goes through ChangeState so the PLAY label is yellow from the first frame.
        ChangeState(State.PLAY);
    }
    
    private void Select(State newState)
    {
        // Every label is reset to white first, which leaves only the new selection yellow.
        playButton.GetComponentInChildren<Text>().color = Color.white;
        creditsButton.GetComponentInChildren<Text>().color = Color.white;
        quitButton.GetComponentInChildren<Text>().color = Color.white;
        
        switch (newState)
        {
            case State.PLAY:
                playButton.GetComponentInChildren<Text>().color = Color.yellow;
                break;
            
            case State.CREDITS:
                creditsButton.GetComponentInChildren<Text>().color = Color.yellow;
                break;
            
            case State.QUIT:
                quitButton.GetComponentInChildren<Text>().color = Color.yellow;
                break;
        }
    }
    
    public void PlayButtonEffect()
    {
        SceneManager.LoadScene("main 1");
    }
    
    public void CreditsButtonEffect()
    {
        credits.SetActive(true);
    }
    
    public void QuitButtonEffect()
    {
        Application.Quit();
    }
}
