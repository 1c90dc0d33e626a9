/*
 * Fades a window's CanvasGroup from 0 to 1 over 0.15 s each time it is enabled. After the close
 * button it fades back to 0 and then deactivates the object.
 */
using UnityEngine;

public class WindowFadeInOut : MonoBehaviour
{
	private bool fadingIn;
	private bool fadingOut;
	
	private float fadeTimer;
	
	private CanvasGroup canvasGroup;
	
	private float timeToFade = 0.15f;

	private void OnEnable () 
	{
		fadingOut = false;
		fadingIn = true;
		
		fadeTimer = 0.0f;
		
		canvasGroup.alpha = 0.0f;
	}

	/// <summary>
	/// Awake runs before OnEnable when the object activates, so canvasGroup is set before OnEnable
	/// writes its alpha.
	/// </summary>
	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
	}

	public void OnCloseButtonPressed()
	{
		fadingIn = false;
		fadingOut = true;
		
		fadeTimer = 0.0f;
		
		canvasGroup.alpha = 1.0f;
	}
    
    private void Update ()
	{
		if(fadingIn)
		{
			fadeTimer += Time.deltaTime;
			
			// Lerp clamps its fraction, so alpha stops at 1; at 0.075 s, halfway through, it is
			// 0.5.
			canvasGroup.alpha = Mathf.Lerp(0.0f, 1.0f, fadeTimer/timeToFade);

			if(fadeTimer >= timeToFade)
			{
				fadingIn = false;
				fadeTimer = 0.0f;
			}
		}
		else if(fadingOut)
		{
			fadeTimer += Time.deltaTime;

			canvasGroup.alpha = Mathf.Lerp(1.0f, 0.0f, fadeTimer/timeToFade);

			if(fadeTimer >= timeToFade)
			{
				fadingOut= false;
				fadeTimer = 0.0f;
				
				gameObject.SetActive(false);
			}
		}
	}
}
