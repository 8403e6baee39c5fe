/*
 * A pickup that drifts left at speed. When it touches a collider tagged Player, it plays a sound
 * and effect, then refills power, refills life or upgrades the weapon according to its type, and
 * destroys itself.
 */
using UnityEngine;

public class BoxGift : MonoBehaviour
{
	public float speed;
	private int boxType;
	
	void Start ()
	{
		GetComponent<Rigidbody2D>().velocity = Vector3.left * speed;
	}

	//type 0: Power, 1: Life, 2: Weapon
	public void setType(int boxGiftType = 0)
	{
		boxType = boxGiftType;

		// Type 0 keeps the animator's default state; only types 1 and 2 fire a trigger.
		if (boxType == 1)
		{
			GetComponent<Animator>().SetTrigger("life");
		}
		else if (boxType == 2)
		{
			GetComponent<Animator>().SetTrigger("weapon");
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		string oTag = other.gameObject.tag;
		if (oTag == "Player") 
		{
			SoundManager.getInstance().playGotGift();
			Player.getInstance().showPowerUpEffect();

			if (boxType == 0)
			{
				//refill 100 power
				PowerManager.getInstance().refillPower(100);
			}
			else if (boxType == 1)
			{
				//refill 100 lif
				PowerManager.getInstance().refillLife(100);
			}
			else if (boxType == 2)
			{
				//upgrade weapon level
				Player.getInstance().upgradeWeapon();
			}

			destroyMe();
		}
	}

	//Method to over-write
	public virtual void destroyMe()
	{
		//distroy current object
		Destroy(gameObject);
		
	}
}
