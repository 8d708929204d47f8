/*
 * Shows elapsed level time as minutes and seconds, updating the shared static timer only while the
 * player is alive, so it freezes at death. Level1to2 and PlayerDeath read it for the end screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public static float timer;
    public Text clock;
    public static bool endLevel;

    GameObject thePlayer;
    PlayerDeath deathScript;

    private void Awake()
    { 
        // The object survives scene loads, so OnLevelWasLoaded runs on this same instance.
        DontDestroyOnLoad(transform.gameObject);

        thePlayer = GameObject.Find("ThePlayer");
        deathScript = thePlayer.GetComponent<PlayerDeath>();
    } 

    // Start is called before the first frame update
    void Start()
    {
        deathScript.alive = true;

    }

    // Update is called once per frame
    void Update()
    {
        if (deathScript.alive == true)
        {
            timer = Time.timeSinceLevelLoad;
        }
       

        int minutes = Mathf.FloorToInt(timer / 60f);
        // For 125.7 seconds, minutes is 2 and seconds is 5, shown as 2:05.
        int seconds = Mathf.FloorToInt(timer - minutes*60);

        clock.text = string.Format("{0:0}:{1:00}", minutes, seconds);
        
        
    }

    /// <summary>
    /// Scenes 0 and 2 stop the clock; scene 1 restarts it, and timeSinceLevelLoad counts from zero
    /// there.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
            deathScript.alive = false;
        }

        if (level == 1)
        {
            deathScript.alive = true;
        }

        if (level == 2)
        {
            deathScript.alive = false;
        }
            
    }

}
