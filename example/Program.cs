/*
 * Runs the scene named by the first argument, or level when none is given. It returns 0 after a
 * run, or prints the known names and returns 1 for any other name.
 */
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "level";
		switch (scene)
		{
			case "level": LevelScene.Run(); break;
			case "circuit": CircuitScene.Run(); break;
			case "electricity": ElectricityScene.Run(); break;
			case "garage": GarageScene.Run(); break;
			case "snake": SnakeScene.Run(); break;
			case "components": ComponentsScene.Run(); break;
			default:
				Console.WriteLine("scenes: level, circuit, electricity, garage, snake, components");
				return 1;
		}
		return 0;
	}
}
