using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    public static string finalTime1;
    public static string finalAmount;
    
    public Text finalOne;
    public Text finalThing;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so the cursor stays free on the end screen.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// Scene 2 is the end screen; the statics are set by PlayerDeath or Level1to2 just before that
    /// scene loads.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (level == 2)
        {
            finalOne.text = finalTime1;
            finalThing.text = finalAmount;
        }
    }
    
}
