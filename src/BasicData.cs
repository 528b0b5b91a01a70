/*
 * A ScriptableObject asset holding a list of string lists, one per Detail.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicData : ScriptableObject 
{
	// キークラス
	[System.Serializable]
	public class Detail 
	{
		public List<string> List = new List<string>();
	}
	
	public List<Detail> List = new List<Detail>();
} 
