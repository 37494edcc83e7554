/*
 * Loads scenes, quits the application and shows or hides an exit canvas, with each scene name set
 * in the inspector. In Update, holding Escape loads the Menu scene when escToExitMenu is set, and
 * shows canvasExit when escToExitGame is set. The player-count methods load a scene and write the
 * PlayerPrefs keys play1 to play4, where 0 keeps a player slot and 1 drops it. JoshScript reads
 * its own key at Start and destroys itself on 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EsceneManagemento : MonoBehaviour
{
    public string Play;
    public string Options;
    public string Menu;
    public string Store;
    public bool escToExitMenu;
    public bool escToExitGame;
    public GameObject canvasExit;
    public string players1;
    public string players2;
    public string players3;
    public string players4;
    public string game;

    public int number;

    #region SceneMagemet
    // Update is called once per frame
    void Update()
    {
        // Both flags can be set at once, and then Escape requests the menu scene and also shows
        // the canvas. GetKey is true on every frame the key is held, so the load is requested
        // again each frame until the scene changes.
        if(escToExitMenu == true)
        {
            if(Input.GetKey("escape"))
            {
                esceneMenu();
            } 
        }
        if(escToExitGame == true)
        {
            if(Input.GetKey("escape"))
            {
                ExitCanvas();
            }
        }
        
    }

    public void escenePlay()
    {
        SceneManager.LoadScene(Play);
    }
    public void esceneOptions()
    {
        SceneManager.LoadScene(Options);
    }
    public void esceneMenu()
    {
        SceneManager.LoadScene(Menu);
    }

    public void ExitGame()
    {
        Application.Quit();
    } 
    public void StoreGame()
    {
        SceneManager.LoadScene(Store);
    }
    public void CloseExitCanvas()
    {
        canvasExit.SetActive(false);
    }

    public void ExitCanvas()
    {
        canvasExit.SetActive(true);
    }
    #endregion

    #region playersSelect  

    /// <summary>
    /// LoadScene finishes on a later frame, so the keys written after it are already set when the
    /// new scene's players run Start.
    /// </summary>
    public void Plays1()
    {
        SceneManager.LoadScene(players1);
        // Here only play1 is 0, so only a player whose PlayName is "play1" survives.
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 1);
        PlayerPrefs.SetInt("play3", 1);
        PlayerPrefs.SetInt("play4", 1);
    }
    public void Plays2()
    {
        SceneManager.LoadScene(players2);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 1);
        PlayerPrefs.SetInt("play4", 1);
    }
    public void Plays3()
    {
        SceneManager.LoadScene(players3);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 0);
        PlayerPrefs.SetInt("play4", 1);
    }
    public void Plays4()
    {
        SceneManager.LoadScene(players4);
        PlayerPrefs.SetInt("play1", 0);
        PlayerPrefs.SetInt("play2", 0);
        PlayerPrefs.SetInt("play3", 0);
        PlayerPrefs.SetInt("play4", 0);
    }
    #endregion

    public void EnterGame()
    {
        SceneManager.LoadScene(game);
    }
}
