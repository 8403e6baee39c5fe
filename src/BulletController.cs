using UnityEngine;

public class BulletController : MonoBehaviour
{
	public float speed;
	protected int level;

	void Start ()
	{
		GetComponent<Rigidbody2D>().velocity = Vector3.right * speed;
	}
	
	// Update is called once per frame
	//move the bullet to the right of screen
	void Update ()
	{

		if (transform.position.x > Config.vBottomRight.x)
		{
			//destroy the bullet that move out of the screen
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Speed becomes speed*(1+level), so level 2 triples it. It only changes velocity if called
	/// before Start.
	/// </summary>
	public virtual void setLevel(int newLevel = 0)
	{
		level = newLevel;
		//strong
		speed +=  level * speed;
	}
}
