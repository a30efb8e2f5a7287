/*
 * The particle effect prefabs that a completed level shows at the finish.
 */
using UnityEngine;

public class GameEffectsControler : MonoBehaviour
{
	public static GameEffectsControler instance;
	public GameObject[] particleSystems;
	public GameObject[] EndParticleEffects;

	void Awake()
	{
		instance = this;
	}
}
