/*
 * Speed rises by half per level (6 at level 2 becomes 12); level 1 scales to 0.6, and level 2 or
 * above to 0.7.
 */
using UnityEngine;

public class BulletController6 : BulletController {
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
			transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			break;
		case 2:
		default:
			transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			break;
		}
	}
}
