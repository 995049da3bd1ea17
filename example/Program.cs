// The start: plays the game from commands typed on standard input, one a line (see Host.Run).
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Host.Run(line, Console.Out);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + line + ": use KEY[+KEY...] [N], mouse X Y, wait N or look");
            }
        }
    }
}
