// Stand-in for the POS that the setting POSPATH starts: it says that it ran, leaves POS.ran in its own folder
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
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "POS.ran"), DateTime.Now + Environment.NewLine);
        }
    }
}
