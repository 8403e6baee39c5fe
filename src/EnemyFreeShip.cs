using UnityEngine;

// A ship outside the waves: crosses the screen from right to left.
public class EnemyFreeShip : EnemyShip {

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = Vector3.left * speed;
	}

	protected override void Update () {
		if (transform.position.x < Config.vBottomLeft.x) {
			Destroy (gameObject);
		}
	}

	protected override void leaveWave () {
	}
}
