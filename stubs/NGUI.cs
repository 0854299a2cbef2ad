// Stand-in for NGUI, the UI plug-in, which can't be had here: the widgets that the scripts use,
// holding what is set on them. Nothing is drawn.
using UnityEngine;

public class UILabel : Behaviour {
	public string text;
}

public class UITexture : Behaviour {
	public Texture mainTexture;
}

public class TweenRotation : Behaviour {
}
