using UnityEngine;

/// <summary>
/// Enemy projectile that moves left, can be shot down and damages the player on contact.
/// </summary>
public class EnemyBulletController : MonoBehaviour
{
	public float speed;
	public int life;
	public int power;

	void Start ()
	{
		GetComponent<Rigidbody2D>().velocity = Vector3.left * speed;
	}


	void Update ()
	{
		if (transform.position.x < Config.vBottomLeft.x)
		{
			//distroy current object
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// Collisions are ignored once the game has ended.
		if (!Config.isEndGame())
		{
			string oTag = other.gameObject.tag;
			// Player bullets have tags longer than 7 characters starting with "weapon". Their
			// power is looked up by the full tag.
			if (oTag.Length > 7)
			{
				string oClassTag = oTag.Substring(0,6);
				//A bullet hit this enemy ship
				if (oClassTag == "weapon") 
				{
					//get weapon power
					int weaponPower = WeaponManager.instance.getPowerByTag(other.gameObject.tag);			
					life -= weaponPower;
					
					// When this projectile is destroyed the player's bullet keeps flying. The
					// bullet is only removed when this survives.
					if (life <= 0)
					{
						EffectManager.instance.showBomp0(transform.position);
						SoundManager.getInstance().playExploise();
						destroyMe();				
					}
					else
					{
						//destroy bullet
						Destroy (other.gameObject);
					}
				}
			}
			else if (oTag == "Player")
			{
				// Contact with the player costs power life and removes this projectile.
				PowerManager.getInstance().decreaseLife(power);
				EffectManager.instance.showBomp0(transform.position);
				destroyMe();
			}		
		}
	}
		

	//destroy enemy ship and add more score to Player
	void destroyMe()
	{
		//distroy current object
		Destroy(gameObject);
	}
	
}
