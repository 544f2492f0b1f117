using UnityEngine;

public class Circle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 30 degrees per second about the view axis, frame-rate independent.
        this.transform.Rotate(Vector3.forward *( 2 * 15 * Time.deltaTime));
    }
}
