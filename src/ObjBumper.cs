using System;
using UnityEngine;

[Serializable]
public class ObjBumper : MonoBehaviour
{
	public float	forceKick = 1f;
	public Material	matBlink;
	public Material	matDefault;
	public AudioClip	bumperSound;
	
	public GameObject	bumperCover;
	
	float	emissiveVal = 4f;

	double	lerp;
	/// <summary>
	/// One full blink lasts 0.2 s; lerp goes from 1 to 0 in steps of 0.05 / 0.2, one per UpdateLerp call.
	/// </summary>
	double	lerpSecs = 0.2f;

	public virtual void Start()
	{
	}

	public virtual void UpdateLerp()
	{
		// Continue blinking (reverse)
		if (lerp >= 0)
		{
			// Blink it...
			lerp -= 0.05f/lerpSecs;
			if (lerp >= 0)
				bumperCover.renderer.material.Lerp(matDefault, matBlink, (float)lerp);
			else
				bumperCover.renderer.material.Lerp(matDefault, matBlink, 0f);
		}
		// Blink finished; end of process
		else
		{
			CancelInvoke("UpdateLerp");
		}
	}
	
	/// <summary>
	/// Called by ObjBumperCollider on child colliders. Preview balls get the push but no flash or
	/// sound.
	/// </summary>
	public virtual void OnBallCollisionEnter(Collision collision)
	{
		// React to any valid ball
		if (collision.transform.CompareTag("Ball") ||
			collision.transform.CompareTag("BallPreview"))
		{
			// Push force is positive?
			if (forceKick > 0)
			{
				// Apply a push force to the ball
				Rigidbody ball = (Rigidbody)collision.transform.GetComponent(typeof(Rigidbody));
				// Contact normals point toward this bumper, so negating pushes the ball away.
				Vector3 velocity = collision.contacts[0].normal.normalized * -forceKick;
				ball.AddForce(velocity, ForceMode.Impulse);
				
				// Sound and visual effect if a true playing ball
				if (collision.transform.CompareTag("Ball"))
				{
					// Visual feedback
					lerp = 1f;
					// Cancelling first restarts the blink instead of stacking repeats.
					CancelInvoke("UpdateLerp");
					InvokeRepeating("UpdateLerp", 0, 0.05f);
					
					// Sound part
					if (Globals.IsSoundEnabled() && AudioListener.volume > 0)
					{
						AudioSource	source = (AudioSource)GetComponent(typeof(AudioSource));
						source.clip = bumperSound;
						// Starts 2000 samples into the clip; the clip must be longer than that.
						source.timeSamples = 2000;
						source.Play();
					}
				}
			}
		}
	}
}
