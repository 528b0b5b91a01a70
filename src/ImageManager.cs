/*
 * Loads every atlas prefab under Resources/Images/Atlas at startup and swaps sprites on UISprite
 * objects by finding which atlas holds a given sprite name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageManager : SingletonMonoBehaviour<ImageManager>
{
	public Dictionary<string, UIAtlas> _atlasDic = new Dictionary<string, UIAtlas>();

	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		object[] atlasObjectList = Resources.LoadAll("Images/Atlas");
		foreach (var atlasObject in atlasObjectList)
		{
			// Only GameObject assets are kept, each under its asset name.
			if (atlasObject.GetType() == typeof(GameObject))
			{
				GameObject atlasObj = (GameObject)atlasObject;

				_atlasDic[atlasObj.name] = atlasObj.GetComponent<UIAtlas>();
			}
		}
	}

	/// <summary>
	/// ゲームオブジェクトのスプライトを変える
	/// </summary>
	/// <param name="spriteObject"></param>
	/// <param name="spriteName"></param>
	public void ChangeSprite(GameObject spriteObject,string spriteName)
	{
		spriteObject.GetComponent<UISprite>().atlas = GetAtlasFromImageName(spriteName);
		spriteObject.GetComponent<UISprite>().spriteName = spriteName;
	}

	private UIAtlas GetAtlasFromImageName(string imageName)
	{
		// Returns the first atlas in dictionary order that contains the name, or null when none
		// does.
		UIAtlas atlasResult = null;
		foreach (var atlasPair in _atlasDic)
		{
			if (atlasPair.Value.GetSprite(imageName) != null)
			{
				atlasResult = atlasPair.Value;
				break;
			}
		}
		return atlasResult;
	}
}
