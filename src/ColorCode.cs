/*
 * Holds shared colour constants: hex strings for text markup, plain label and state colours, and
 * two-colour gradients paired as top and bottom values.
 */
using UnityEngine;

public static class ColorCode
{
	/// <summary>
	/// Pairs two colours for a vertical gradient; in every preset below, Top is the lighter shade
	/// and Bottom the more saturated one.
	/// </summary>
	public struct GradientColor
	{
		public Color Top;
		public Color Bottom;

		public GradientColor (Color top, Color bottom)
		{
			Top = top;
			Bottom = bottom;	
		}
	}

	/// <summary>
	/// Six hex digits of red, green and blue with no leading hash or alpha; the red and blue
	/// strings equal RED_LABEL and BLUE_LABEL scaled to 0–255.
	/// </summary>
	public const string GREEN_LABEL_HEXADECIMAL = "7bd69b";
	public const string RED_LABEL_HEXADECIMAL = "ff4d4d";
	public const string BLUE_LABEL_HEXADECIMAL = "58cfff";
	/// <summary>
	/// Unity's three-argument Color leaves alpha at 1, so every preset here is fully opaque.
	/// </summary>
	public static readonly GradientColor YELLOW_GRADIENT = new GradientColor (new Color (1f, 1f, 0.7647f), new Color (1f, 1f, 0f));
	public static readonly GradientColor ORENGE_GRADIENT = new GradientColor (new Color (0.9764f, 0.6705f, 0.3725f), new Color (1f, 0.4901f, 0f));
	public static readonly GradientColor RED_GRADIENT = new GradientColor (new Color (0.9764f, 0.5961f, 0.4588f), new Color (1f, 0.2588f, 0.1098f));
	public static readonly GradientColor PURPLE_GRADIENT = new GradientColor (new Color (0.9765f, 0.7215f, 1f), new Color (0.8471f, 0.4667f, 0.9765f));
	public static readonly GradientColor BLUE_PURPLE_GRADIENT = new GradientColor (new Color (0.7647f, 0.6274f, 0.9725f), new Color (0.6431f, 0.4352f, 1f));
	public static readonly GradientColor BLUE_GRADIENT = new GradientColor (new Color (0.6705f, 0.8431f, 1f), new Color (0.4509f, 0.7451f, 1f));
	public static readonly GradientColor GREEN_GRADIENT = new GradientColor (new Color (0.8235f, 1f, 0.8667f), new Color (0.5176f, 0.8431f, 0.6f));
	public static readonly Color GOLD_LABEL = new Color (0.95f, 0.83f, 0.35f);
	public static readonly Color GREEN_LABEL = new Color (0.5098f, 0.8392f, 0.6078f);
	public static readonly Color RED_LABEL = new Color (1f, 0.3019f, 0.3019f);
	public static readonly Color BLUE_LABEL = new Color (0.345f, 0.8118f, 1f);
	public static readonly Color INVALID = new Color (0.2f, 0.2f, 0.2f);
	public static readonly Color SELECTED_BUTTON = new Color (0.6f, 0.6f, 0.6f);
}
