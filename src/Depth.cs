/*
 * Holds one integer depth constant, LOG_LABEL, and nothing else.
 */
using UnityEngine;

public static class Depth
{
	public const int LOG_LABEL = 100000;
}
