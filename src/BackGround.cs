/*
 * Keeps one background per scene, since a later copy destroys its object. A missing
 * "backgrounds/bg" index resource leaves a null sprite.
 */
using UnityEngine;

// Shows the stage background from Resources ("backgrounds/bgN").
public class BackGround : MonoBehaviour {
	public static BackGround instance = null;
	public SpriteRenderer spriteRenderer;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public void setBackground (int index) {
		spriteRenderer.sprite = Resources.Load ("backgrounds/bg" + index, typeof (Sprite)) as Sprite;
	}
}
