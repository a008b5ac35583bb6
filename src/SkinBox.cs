/*
 * Holds references to one rocket skin's height tracker, 2D rigidbody, flame, parachute and
 * explosion particles.
 */
using UnityEngine;

public class SkinBox : MonoBehaviour
{
	[SerializeField]
	public Transform HeightTracker;

	[SerializeField]
	public Rigidbody2D RigidbodyRocket;

	[SerializeField]
	public GameObject FireRocket;

	[SerializeField]
	public GameObject Parachute;

	[SerializeField]
	public ParticleSystem BoomFireParticle;
}
