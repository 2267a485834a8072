/*
 * Plays one shared destroy particle at a bullet's position and calls the queued callbacks once the
 * particle stops playing.
 */
using System;
using UnityEngine;

public class SimpleBulletAnimationManager : Singleton<SimpleBulletAnimationManager>
{
    [SerializeField]
    private ParticleSystem destroyParticle;

    private bool isDestroyPlaying;
    private Action onDestroyed;

    public void PlayDestroy(Bullet bullet, Action onDestroyed)
    {
        this.isDestroyPlaying = true;
        // Callbacks accumulate, so a replay before the particle stops moves it to the newer
        // bullet, and every callback fires together.
        this.onDestroyed += onDestroyed;
        destroyParticle.transform.position = bullet.transform.position;
        destroyParticle.transform.rotation = bullet.transform.rotation;
        destroyParticle.Play();
    }

    private void Update()
    {
        // Checked each frame; the callbacks are cleared after invoking, so each one runs once.
        if(isDestroyPlaying && !destroyParticle.isPlaying)
        {
            onDestroyed?.Invoke();
            onDestroyed = null;
            isDestroyPlaying = false;
        }
    }
}
