// The start: loads the game's first level, then plays the player's commands from standard input,
// one a line, to its end.
using System;

class Program {
	static void Main () {
		Console.WriteLine ("Commands: load N, tap NAME, drag NAME X Y [FRAMES], key KEYCODE [FRAMES], wait SECONDS, print [NAME]");
		var player = new Player (Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			player.Run (line);
		}
	}
}
