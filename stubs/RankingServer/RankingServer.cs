// Stands in for the online ranking server the game sends its scores to.
// A plain stand-in: no network; each board's best score per user name is kept in
// RankingServer.json (board -> user name -> best score) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class RankingServer
{
	public const string FILE_NAME = "RankingServer.json";

	/// <summary>
	/// Records the user's best score on the board and returns the user's rank: 1 + the number of
	/// users on that board with a better best score.
	/// </summary>
	public static int SendScore(string board, string userName, int score)
	{
		Dictionary<string, Dictionary<string, int>> boards = Load();
		Dictionary<string, int> bests;
		if (!boards.TryGetValue(board, out bests))
		{
			bests = new Dictionary<string, int>();
			boards[board] = bests;
		}
		int best;
		if (!bests.TryGetValue(userName, out best) || score > best)
		{
			best = score;
			bests[userName] = best;
		}
		Save(boards);
		return RankOf(bests, best);
	}

	/// <summary>
	/// Prints the board's entries in rank order ("1. name score"); tied scores share a rank and
	/// are listed by name.
	/// </summary>
	public static void ShowBoard(string board)
	{
		Dictionary<string, int> bests;
		if (!Load().TryGetValue(board, out bests))
		{
			bests = new Dictionary<string, int>();
		}
		var lines = new List<string> { "Ranking " + board + ":" };
		foreach (var entry in bests.OrderByDescending(e => e.Value).ThenBy(e => e.Key, System.StringComparer.Ordinal))
		{
			lines.Add(RankOf(bests, entry.Value) + ". " + entry.Key + " " + entry.Value);
		}
		Debug.Log(string.Join("\n", lines));
	}

	private static int RankOf(Dictionary<string, int> bests, int score)
	{
		return 1 + bests.Values.Count(v => v > score);
	}

	private static string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
	}

	private static Dictionary<string, Dictionary<string, int>> Load()
	{
		string path = FilePath;
		if (File.Exists(path))
		{
			try
			{
				var boards = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, int>>>(File.ReadAllText(path));
				if (boards != null) return boards;
			}
			catch (JsonException)
			{
			}
		}
		return new Dictionary<string, Dictionary<string, int>>();
	}

	private static void Save(Dictionary<string, Dictionary<string, int>> boards)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(boards));
	}
}
