using UnityEngine;

public class GroundShake : MonoBehaviour
{
    public AudioSource sound;
    public AudioClip car;
    public AudioClip pig;
    public AudioClip bush;
    public AudioClip generic;
    public AudioClip lamp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Each tag picks a clip; several tags share a clip, and an untagged or unlisted object makes
    /// no sound.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "car") 
        {
             sound.PlayOneShot(car, 1f); //plays when the car hits ground
        }
        if (collision.gameObject.tag == "pig") 
        {
             sound.PlayOneShot(pig, 1f); //plays when the pig hits ground
        }
        if (collision.gameObject.tag == "bush") 
        {
             sound.PlayOneShot(bush, 1f); //plays when the bush hits ground
        }
        if (collision.gameObject.tag == "house") 
        {
             // House, hotel and couch all use the generic clip.
             sound.PlayOneShot(generic, 1f); //plays when the house hits ground
        }
        if (collision.gameObject.tag == "hotel") 
        {
             sound.PlayOneShot(generic, 1f); //plays when the hotel hits ground
        }
        if (collision.gameObject.tag == "couch")
        {
            sound.PlayOneShot(generic, 1f); //should play when the tag couch hits ground
        }
        if (collision.gameObject.tag == "tree")
        {
            // Trees reuse the bush clip, and coils below reuse the lamp clip.
            sound.PlayOneShot(bush, 1f); //tree hits ground
        }
        if (collision.gameObject.tag == "lamp")
        {
            sound.PlayOneShot(lamp, 1f); //lamp hits ground
        }
        if (collision.gameObject.tag == "coil")
        {
            sound.PlayOneShot(lamp, 1f); //coil hits the ground
        }
    }
}
