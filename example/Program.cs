using System;

/// <summary>
/// Starts the game and reads one command a line until exit, the player's death or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        World.Start();
        string line;
        while (!Commands.Over && (line = Console.ReadLine()) != null)
        {
            Console.Write(Commands.Run(line));
        }
        if (!PlayerController.Instance)
        {
            Console.WriteLine("The player died.");
        }
    }
}
