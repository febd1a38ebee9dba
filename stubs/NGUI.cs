// Stand-in for NGUI, the UI kit, which no registry serves: the widgets that the game's menus use, with
// only the fields that they set. Clicks and presses reach the game as OnClick / OnPress messages.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIImageButton : MonoBehaviour {
}
