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
            // With Sqr 49 this takes about 17.6 a second (0.29 per frame at 60 fps), reaching zero
            // in about 0.4 s at any frame rate.
            GetComponent<Light>().intensity -= Time.deltaTime*Sqr*0.36f;
            if(GetComponent<Light>().intensity<=0){
                Destroy(gameObject);
            }
 
        }
    }
}
