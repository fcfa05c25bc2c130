using UnityEngine;

/// <summary>
/// Spins the object around z at speed degrees per second, starting from its z rotation in the
/// editor.
/// </summary>
public class Blade3Script : MonoBehaviour
{
    public float speed;
    private float angle;

    // Start is called before the first frame update
    void Start()
    {
        angle = transform.localEulerAngles.z;
    }
    // Update is called once per frame
    void Update()
    {
        // The angle keeps growing without wrapping. Euler accepts any value.
        angle += speed * Time.deltaTime;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
}
