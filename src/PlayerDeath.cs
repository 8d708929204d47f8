/*
 * Tracks the player's life and collectible count. Each collision with a hazard tag subtracts a
 * fixed amount, plays a hurt sound and flashes a red overlay. When life reaches zero or below,
 * Update copies the time and count into EndGame's static fields and loads scene 2. A "pickup"
 * raises the count, destroys it and clears isSpawned so SpawnItems places a new one. It also sets
 * isGot for five seconds, during which CameraShake resets its shake and pauses its sound every
 * frame. Timer sets alive, which gates the clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerDeath : MonoBehaviour
{
    public bool alive;
    public int life = 100;
    public bool isSpawned;
    public bool isGot;

    public CanvasGroup hurt;
    public Image red;

    public AudioClip ouch;
    public AudioClip car;
    public AudioClip celebrate;

    public Text lifeLeft;
    public Text collected;
    public float collects;

    public ParticleSystem fireworks;

    private AudioSource audio;
    private GameObject tempPickup;
    
    // Start is called before the first frame update
    void Start()
    {
        alive = true;
        // The overlay starts invisible; only ShowThenGo raises it.
        red.GetComponent<CanvasRenderer>().SetAlpha(0.0f);

        audio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so two hotel hits (100 - 50 - 50 = 0) are enough to end the game.
        if (life <= 0)
        {
            alive = false;
            EndGame.finalTime1 = Timer.timer.ToString();
            EndGame.finalAmount = collects.ToString();
            SceneManager.LoadScene(2);
            
        }

        // Labels are rewritten every frame from life and collects.
        lifeLeft.text = life.ToString();
        collected.text = collects.ToString();
    }

    //collision tags from unity wiki https://docs.unity3d.com/Manual/class-TagManager.html

    public void OnCollisionEnter(Collision collision) 
    {
        // Tags are tested one after another, and each hazard subtracts its own amount: car 20, pig
        // 5, house 50, tree 10, coil 10, lamp 15, box 5, hotel 50.
        if (collision.gameObject.tag == "car") //car object actual
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 20;
        }
        if (collision.gameObject.tag == "pig") //pig object
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 5;
        }
        if (collision.gameObject.tag == "house") //house object
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 50;
        }
        if (collision.gameObject.tag == "tree") //tree
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 10;
        }
        if (collision.gameObject.tag == "coil") //coil 
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 10;
        }
        if (collision.gameObject.tag == "lamp") //lamp post
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 15;
        }
        if (collision.gameObject.tag == "box") //box attacks
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 5;
        }
        if (collision.gameObject.tag == "hotel")//hotel attack
        {
            audio.PlayOneShot(ouch, 1f);
            StartCoroutine(ShowThenGo(.1f));
            life -= 50;
        }
        if (collision.gameObject.tag == "pickup") //if collosion with the tag
        {
            
            audio.PlayOneShot(celebrate, 1f);
            collects++; //adds on to the counter
            Destroy(collision.gameObject);
            // Clearing this makes SpawnItems.Update spawn the next collectible on its next frame.
            isSpawned = false;
            StartCoroutine(GetIt(5));
        }

    }

    /// <summary>
    /// Shows the overlay at full alpha, waits the given seconds, then fades it to 0 over one
    /// second, with the fade following Time.timeScale.
    /// </summary>
    IEnumerator ShowThenGo(float time)
    {
        red.GetComponent<CanvasRenderer>().SetAlpha(1.0f);
        
        yield return new WaitForSeconds(time);

        red.CrossFadeAlpha(0, 1f, false);
        

    }

    /// <summary>
    /// Holds isGot true for the given seconds; with overlapping pickups, the first wait to finish
    /// sets it false.
    /// </summary>
    IEnumerator GetIt(float time)
    {
        isGot = true;
        
        yield return new WaitForSeconds(time);
        isGot = false;    
    }
}
