/*
 * Keeps the first instance and destroys later copies; showBomp0 spawns the explosion prefab at a
 * point and removes it one second later.
 */
using UnityEngine;

// Shows short-lived effects.
public class EffectManager : MonoBehaviour {
	public static EffectManager instance = null;
	public GameObject bomp0Prefab;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public void showBomp0 (Vector3 pos) {
		GameObject bomp = Instantiate (bomp0Prefab, pos, Quaternion.identity);
		Destroy (bomp, 1f);
	}
}
