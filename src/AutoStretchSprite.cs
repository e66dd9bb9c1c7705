/*
 * Scales this object's sprite to span the main orthographic camera's view, once in Start and again
 * on every physics tick while ExecuteOnUpdate is set. Resize measures the sprite and the visible
 * world area and writes the resulting factors to localScale.
 */
using UnityEngine;

public class AutoStretchSprite : MonoBehaviour {

    public bool KeepAspectRatio = true;
    public bool ExecuteOnUpdate = true;

    // Use this for initialization
    void Start () {
        Resize(KeepAspectRatio);
	}

	void FixedUpdate ()
	{
		if (ExecuteOnUpdate) Resize(KeepAspectRatio);
	}

    // keepAspect: keeps your aspect ratio
    void Resize(bool keepAspect = false)
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        transform.localScale = new Vector3(1, 1, 1);

        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;
        // Visible world height is twice orthographicSize, and the width follows the screen's pixel
        // aspect, so size 5 on a 1920x1080 screen gives 10 by about 17.78 units.
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        Vector3 xWidth = new Vector3(1, 1, 1);

        if (keepAspect)
        {
            Vector2 ratio = new Vector2(width / height, height / width);
            // Takes the axis that needs the larger factor and derives the other axis from it
            // through the sprite's side ratio.
            if (worldScreenWidth / width > worldScreenHeight / height)
            {
                xWidth.x = worldScreenWidth / width;
                xWidth.y = xWidth.x * ratio.y;
            }
            else
            { 
                xWidth.y = worldScreenHeight / height;
                xWidth.x = xWidth.y * ratio.x;
            }
        }
        else
        {
            // Each axis fills the view on its own: a 2 by 1 sprite in that 10 by 17.78 view gets
            // scale about 8.89 by 10.
            xWidth.x = worldScreenWidth / width;
            xWidth.y = worldScreenHeight / height;
        }

        transform.localScale = xWidth;
    }
}
