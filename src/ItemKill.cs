using UnityEngine;

public class ItemKill : MonoBehaviour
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
    /// Removes this item's own GameObject when called.
    /// </summary>
    public void ILoveBalls()
    {
        Destroy(gameObject);
    }
}
