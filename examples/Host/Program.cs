using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// dotnet run --project examples/Host [-- [mini] [WIDTHxHEIGHT]]: boots the game, then reads one
/// command a line (see README.md). End of input saves PlayerPrefs.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string size = args.FirstOrDefault(a => a.Contains('x')) ?? "1125x2436";
        string[] sides = size.Split('x');
        GameHost.Boot(args.Contains("mini"), int.Parse(sides[0]), int.Parse(sides[1]));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                GameHost.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }
}
