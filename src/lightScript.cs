using UnityEngine;
 
public class lightScript: MonoBehaviour{
 
    bool Impact;
    public float Sqr;
 
    // Use this for initialization
    void Start () {
        Impact = true;
        GetComponent<Light>().intensity = 7;
        // Square of intensity with its sign kept. Starting from 7 this gives 49.
        Sqr = GetComponent<Light>().intensity * GetComponent<Light>().intensity * (GetComponent<Light>().intensity < 0f ? -1 : 1f);
    }
	
    // Update is called once per frame
    void Update () {
        if (Impact)
        {
            // With Sqr 49 at 60 fps this takes about 0.29 per frame, reaching zero in about 24
            // frames.
            GetComponent<Light>().intensity -= (1/Time.deltaTime)*Sqr*0.0001f;
            if(GetComponent<Light>().intensity<=0){
                Destroy(gameObject);
            }
 
        }
    }
}
