/*
 * Speed rises by half per level (10 at level 2 becomes 20); level 1 scales to 0.9, and level 2 or
 * above to 1.
 */
using UnityEngine;

public class BulletController5 : BulletController {
	public override void setLevel(int newLevel = 0)
	{
		level = newLevel;
		//strong
		speed +=  level * speed/2;

		switch(newLevel)
		{
		case 0:
			break;
		case 1:
			transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			break;
		case 2:
		default:
			transform.localScale = new Vector3(1f, 1f, 1f);
			break;
		}
	}
}
