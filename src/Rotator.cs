using UnityEngine;

public class Rotator : MonoBehaviour
{
	public float rotateSpeed = 1.0f;
	public bool rotating = true;
	
	// Update is called once per frame
	void Update ()
	{
        if (rotating)
        {
            // Get eulur angles and add the rotation
            Vector3 rotation = transform.localRotation.eulerAngles;
            // Adds rotateSpeed degrees per second around z; smoothDeltaTime damps frame-time
            // spikes.
            rotation.z += rotateSpeed * Time.smoothDeltaTime;

            // Perform the actual rotation
            transform.localRotation = Quaternion.Euler(rotation);
        }
	}
}
