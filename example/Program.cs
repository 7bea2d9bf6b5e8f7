using System;

/// <summary>
/// The start: the main menu first, then one command a line from standard input (see README), each
/// followed by one frame and what it shows. Ends on "quit", at the end of the input, or when the app
/// quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine("scene: " + Scenes.MainMenu);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output;
            try
            {
                output = host.Execute(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                output = "cannot read the command: " + line;
            }
            if (output.Length > 0)
                Console.WriteLine(output);
            if (host.Quit)
                break;
        }
    }
}
