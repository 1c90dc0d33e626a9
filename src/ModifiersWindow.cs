/*
 * A singleton window holding two modifier objects; its toggle handler does nothing with the id it
 * receives.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModifiersWindow : Singleton<ModifiersWindow>
{
	public GameObject orbSpeedUp;
	public GameObject extraOrb;

	protected ModifiersWindow(){}

	public void ModifierToggled(int id)
	{
	}
}
