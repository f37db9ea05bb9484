// The game's start: the scenes, the frame loop and the player's input, one command a line.
Scenes.Start();
Scenes.Show();
for (string line; (line = System.Console.ReadLine()) != null;)
	Scenes.Command(line);
