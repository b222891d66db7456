// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): hold the color, alpha, text, sprite name and texture the scripts set.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// No art: there is no pixel size to fit.
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
