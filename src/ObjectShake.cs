using UnityEngine;

/// <summary>
/// Gives the object one random impulse, each axis an integer from -10 to 9, on the frame after it
/// lands on ground.
/// </summary>
public class ObjectShake : MonoBehaviour
{
    public bool Shaking;
    public float speed;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        Shaking = false;
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Shaking == true)
        {
            rb.AddForce(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10), ForceMode.Impulse);
            // Cleared at once so each ground contact yields a single impulse.
            Shaking = false;
        }

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            Shaking = true;
        }
    }
}
