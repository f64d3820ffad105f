// The start: plays Unity's part for the headless game. Builds the first scene, runs frames and
// reads one command a line from standard input (see README).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main()
        {
            Host.Boot();
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null)
            {
                var output = Host.Command(line);
                if (output.Length > 0) Console.Write(output);
            }
            return 0;
        }
    }
}
