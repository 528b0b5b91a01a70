// The start: does Unity's part and no more. It loads the level "Load", then reads commands from
// standard input, one a line, until the end of input or "quit". Game time advances only with wait.
using System;
using System.Globalization;

public static class Program
{
	private const string HELP = "commands: wait S | tap X Y | click NAME | type TEXT | show | quit";

	public static void Main()
	{
		Driver.Boot();
		Console.WriteLine(HELP);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (command == "quit") break;
			if (!Run(command, argument)) Console.WriteLine(HELP);
		}
	}

	private static bool Run(string command, string argument)
	{
		var numbers = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "wait" when numbers.Length == 1 && float.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
				Driver.Wait(seconds);
				return true;
			case "tap" when numbers.Length == 2 && float.TryParse(numbers[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(numbers[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
				Driver.Tap(x, y);
				return true;
			case "click":
				if (!Driver.Click(argument)) Console.WriteLine("no active button named " + argument);
				return true;
			case "type":
				if (!Driver.Type(argument)) Console.WriteLine("no active text input");
				return true;
			case "show":
				Console.Write(Driver.Show());
				return true;
		}
		return false;
	}
}
