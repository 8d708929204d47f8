using UnityEngine;

/// <summary>
/// Shakes this object's rotation by an amount that grows every 15 seconds, and stops the shake
/// while the player has just taken a pickup.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public bool Shaking;
    private float ShakeDecay;
    private float ShakeIntensity;

    GameObject thePlayer;
    PlayerDeath deathScript;

    public AudioSource earth;

    // Start is called before the first frame update
    void Start()
    {
        Shaking = true;
        DoShake();

        // Used to call function repeatedly
        InvokeRepeating("ShakeIntensify", 0, 15);

        //used for death action
        thePlayer = GameObject.Find("ThePlayer");
        deathScript = thePlayer.GetComponent<PlayerDeath>();
    }

    // Update is called once per frame
    void Update()
    {
        if (ShakeIntensity > 0)
        {
            // Each quaternion component is nudged by up to ±0.2 times the intensity without
            // normalising, so larger intensities skew the rotation as well as jitter it.
            transform.rotation = new Quaternion(transform.rotation.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                transform.rotation.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                transform.rotation.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                transform.rotation.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);
        }

        // isGot stays true for 5 seconds after a pickup, so the shake is reset every frame during
        // that window.
        if (deathScript.isGot)
        {
            DoShake();
        }
    }

    public void DoShake()
    {
        // Resets shake intensity to none
        ShakeIntensity = 0f;
        earth.Pause();
        
    }

    /// <summary>
    /// Called by InvokeRepeating from time 0, so intensity is 0.01 at start and 0.05 after 60
    /// seconds unless a pickup resets it.
    /// </summary>
    private void ShakeIntensify()
    {
        // Increases value every 15 seconds
        ShakeIntensity += .01f;
        earth.Play();
    }
}
