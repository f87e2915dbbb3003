using UnityEngine;

/// <summary>
/// This class is designed specifically for the Cloud Prefab
/// </summary>
public class Cloud : MonoBehaviour
{
    private const float cloud_z = 660f;

    //Upper bound of the waiting time range
    private const float maxTimeRange = 10f;
    private const float speed = 30;
    private float screenWidth;
    private float screenHeight;
    private float pixelScale;
    private UIButton btn;
    private float pressTime;
    private bool wait = true;
    private float timeWait = 1f;
		
    // Use this for initialization
    void Start ()
    {
        wait = true;
        // The first appearance waits 1 to 20 seconds from now, while later ones wait at most
        // maxTimeRange.
        timeWait = Random.Range(1f,20f); 	
        pressTime = Time.time;

        pixelScale = UIManager.instance.rayCamera.orthographicSize / Screen.height* 2;
        screenWidth = Screen.width * pixelScale;
        screenHeight = UIManager.instance.rayCamera.orthographicSize * 2;
        btn = gameObject.GetComponent<UIButton>();
        // Starts just past the left edge, fully out of view, at a random height.
        transform.position = new Vector3(-(screenWidth + btn.width) / 2, Random.Range(-(screenHeight / 2), screenHeight / 2), cloud_z);
    }

    // Use this for processs the left/right movement
    private void Move(float dt)
    {
        if (!wait) // If it is not waiting
        {
            
            // Once fully past the right edge the cloud parks and waits for a new random delay.
            if (transform.position.x >= (screenWidth + btn.width) / 2)
            {
                if (btn != null)
                {
                    timeWait = Random.Range(1f, maxTimeRange);
                    wait = true;
                    pressTime = Time.time;
  
                }
            }
            else
                transform.Translate(dt * speed, 0, 0);
        }
        else if (Time.time - pressTime >= timeWait) // While it is waiting:  the second is greater then the press time
        {
            // Re-enters from the left at a new random height.
            transform.position = new Vector3(-(screenWidth + btn.width) / 2, Random.Range(-(screenHeight / 2), screenHeight / 2), cloud_z);
            wait = false;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        Move(Time.deltaTime);
    }
}
