// Stand-in for the NGUI UI library: the widget side (UIWidget, UILabel, UISprite, UIPanel, UIAtlas,
// UISpriteData). Written from how this project calls it; nothing is drawn, the parts only hold the
// values the game's scripts read and write.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A UI element with a colour; alpha is the colour's a.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>
	/// Not part of NGUI: the widget's alpha times the alpha of every UIPanel on its own object and
	/// its parents, i.e. how much of it shows.
	/// </summary>
	public float finalAlpha
	{
		get
		{
			float result = alpha;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (UIPanel panel in t.gameObject.GetComponents<UIPanel>())
				{
					result *= panel.alpha;
				}
			}
			return result;
		}
	}
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor = new Color(0f, 0f, 0f, 1f);
}

/// <summary>A picture widget: a sprite by name out of an atlas.</summary>
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}

/// <summary>A group of widgets that fades as one.</summary>
public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>One entry of an atlas.</summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "";
}

/// <summary>A set of sprites, looked up by name.</summary>
public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	/// <summary>The sprite with the name, or null when the atlas has none.</summary>
	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData sprite in spriteList)
		{
			if (sprite != null && sprite.name == name)
			{
				return sprite;
			}
		}
		return null;
	}
}
