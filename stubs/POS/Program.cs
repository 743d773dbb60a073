// Stand-in for the POS that the setting POSPATH starts: it says that it ran, leaves POS.ran in its working folder
// and exits.
using System;
using System.IO;

namespace POS
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("POS stand-in ran");
            File.WriteAllText("POS.ran", DateTime.Now + Environment.NewLine);
        }
    }
}
