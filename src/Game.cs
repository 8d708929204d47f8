using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scene index 1 is the game level; index 0 holds this menu.
    /// </summary>
    public void Play()
    {
       SceneManager.LoadScene(1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
