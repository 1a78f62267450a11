/*
 * Plays shot and death sounds from assigned audio sources, skipping a request while that source is
 * still playing.
 */
using UnityEngine;

public class SFXPlayer : MonoBehaviour {
	public AudioSource shot;
	public AudioSource deathCry;

    public void PlayShotSound()
    {
        if (shot.isPlaying)
            return;

        shot.Play();
    }

    public void PlayDeathCry()
    {
        if (deathCry.isPlaying)
            return;

        deathCry.Play();
    }
}
