/*
 * Stretches this object's sprite to fill the camera view and destroys every object whose trigger
 * collider leaves it, so anything that exits the screen is removed.
 */
using UnityEngine;

public class BoundaryController : MonoBehaviour {
	
	
	public BoundaryController ()
	{
	}
	
	void OnTriggerExit2D (Collider2D other)
	{
		// Destroy everything that leave current view
		Destroy(other.gameObject);
	}	
	
	void Start ()
	{		
		ResizeSpriteToScreen();
	}
	
	void ResizeSpriteToScreen() {
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
	
		if (sr == null) return;
		
		transform.localScale = new Vector3(1, 1, 1);
	
		double width = sr.sprite.bounds.size.x;
		double height = sr.sprite.bounds.size.y;
	 
		double worldScreenHeight = Camera.main.orthographicSize*2.0;
		// The view's height is twice the orthographic size, and its width follows the screen
		// aspect; for example, size 5 on a 1920x1080 screen gives 10 by about 17.8 units.
		double worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
	 
		transform.localScale = new Vector3((float)(worldScreenWidth / width), (float)(worldScreenHeight / height), 1);
	}
	

}
