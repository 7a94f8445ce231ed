// Starts the game as the host would: dotnet run --project example -- LEVEL [music], then one command a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.Open("PlayerPrefs.txt");
		Host.Begin(int.Parse(args[0]), args.Length > 1 && args[1] == "music");
		Console.WriteLine(Host.Shown());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Host.Command(line);
			Console.WriteLine(Host.Shown());
		}
		Console.WriteLine("totleCash " + PlayerPrefs.GetInt("totleCash") + ", car_1 " + PlayerPrefs.GetInt("car_1") + ", car_2 " + PlayerPrefs.GetInt("car_2") + ", car_3 " + PlayerPrefs.GetInt("car_3"));
		Console.WriteLine(Horse_Run.IsCongrulations ? "The run ended in congratulations." : Horse_Run.IsGameOver ? "The run ended in game over." : "The run did not end.");
	}
}
