using UnityEngine;

/// <summary>
/// Places a pooled obstacle ahead of the camera and returns it to the pool once it is far enough
/// behind.
/// </summary>
public class ObstacleHolder : MonoBehaviour
{
    public float posY;
    private Camera mainCamera;
    private float outX = 20;
    // Start is called before the first frame update
    void Start()
    {
        mainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        CheckOutOfCamera();
    }

    /// <summary>
    /// Set obstacle item position;
    /// </summary>
    public void SetPosition()
    {
        // Places the obstacle one full camera height to the right of the camera centre. With
        // orthographicSize 5 that is 10 units ahead, at the fixed height posY.
        transform.position = new Vector2(
                                        mainCamera.transform.position.x + mainCamera.orthographicSize*2,posY
                    );

    }
    /// <summary>
    /// Once the obstacle is more than outX (20) units to the left of the camera centre, it is
    /// switched off and handed back. The activeSelf check stops it from being added twice.
    /// </summary>
    private void CheckOutOfCamera()
    {
        if (mainCamera != null)
        {
            float right = transform.position.x + outX;
            if (right < mainCamera.transform.position.x && 
                gameObject.activeSelf)
            {
                //deactive obstacle item
                gameObject.SetActive(false);

                //add item to pool
                Spawner.instance.AddObstacleItemToPool(gameObject);
            }
        }
    }
}
