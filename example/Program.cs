using System;

// The start: reads host commands from standard input, one a line (see Host).
public class Program {
	public static void Main(string[] args) {
		string line;
		while ((line = Console.ReadLine()) != null) {
			Host.Run(line);
		}
	}
}
