/*
 * Singleton that plays a wave-end camera pulse. The vignette effect stays disabled until
 * StartWaveEndEffect runs a tween sequence, and it switches off again when that sequence finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

public class GameCameraEffectsController : Singleton<GameCameraEffectsController> {

    VignetteAndChromaticAberration vignette;
    protected GameCameraEffectsController() { } // guarantee this will be always a singleton only - can't use the constructor!

	// Use this for initialization
	void Start () 
    {
        vignette = GetComponent<VignetteAndChromaticAberration>();
        vignette.enabled = false;
	}

    public void StartWaveEndEffect()
    {
        vignette.enabled = true;

        Sequence seq = DOTween.Sequence();
        // The first step ramps aberration over 2 s while the joined intensity ramp takes 1.5 s.
        // The second step starts only after both finish, so the pulse lasts about 2.5 s.
        seq.Append(DOTween.To(x => vignette.chromaticAberration = x, 0.0f, 1000.0f, 2.0f));
        seq.Join(DOTween.To(x => vignette.intensity = x, 0.0f, 0.25f, 1.5f));

        seq.Append(DOTween.To(x => vignette.chromaticAberration = x, 1000.0f, 0.0f, 0.5f));
        seq.Join(DOTween.To(x => vignette.intensity = x, 0.25f, 0.0f, 0.5f).OnComplete(WaveEndCompleted));
    }


    private void WaveEndCompleted()
    {
        vignette.enabled = false;
    }
}
