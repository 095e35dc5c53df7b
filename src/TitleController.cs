/*
 * Sets the title sprite to "Title_" followed by TitleNumber, which always returns 1, and offers a
 * quit action; Contact does nothing.
 */
using UnityEngine;

public class TitleController : MonoBehaviour {
    public UISprite titleSprite;

	void Start () 
    {
        titleSprite.spriteName = "Title_" + TitleNumber();
	}

    public int TitleNumber()
    {
        return 1;
    }

    public void Contact()
    {
    }

    public void Quit()
    {
        Application.Quit();
    }
}
