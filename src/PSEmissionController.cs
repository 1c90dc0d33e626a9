/*
 * Turns emission on or off for every particle system on this object and its children at once.
 * Awake caches each system's EmissionModule. Setting enabled on a cached module changes its
 * particle system.
 */
using UnityEngine;

public class PSEmissionController : MonoBehaviour
{
    private ParticleSystem.EmissionModule[] emissionModules;

    void Awake ()
    {
        ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
        
        emissionModules = new ParticleSystem.EmissionModule[particleSystems.Length];

        for (int i = 0; i < particleSystems.Length; i++)
        {
            emissionModules[i] = particleSystems[i].emission;
        }
    }

    public void EnableEmission()
    {
        for (int i = 0; i < emissionModules.Length; i++)
        {
            emissionModules[i].enabled = true;
        }
    }

    public void DisableEmission()
    {
        for (int i = 0; i < emissionModules.Length; i++)
        {
            emissionModules[i].enabled = false;
        }
    }
}
