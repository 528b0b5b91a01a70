/*
 * Small string helpers: a prefix test and a split into a list.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NameData
{
	public const string DEFULT_USER_NAME = "NoName";
	public static bool ContainsFormatInFront (string target, string format)
	{
		// The length guard keeps Substring from throwing when target is shorter; for "ab" against
		// "abc" it returns false.
		if (target.Length < format.Length) {
			return false;
		}

		if (target.Substring (0, format.Length) != format) {
			return false;
		}

		return true;
	}


	public static List<string> GetSeparatedList (string target, string delimiter)
	{
		List<string> result = new List<string> ();
		result.AddRange (target.Split (delimiter));

		return result;
	}
}
