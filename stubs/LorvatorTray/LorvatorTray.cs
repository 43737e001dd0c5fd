// Stand-in for LorvatorTray, the ActionPoint tray program: it waits for the command file that
// WizTeach drops, prints the commands it holds, removes it and ends.
using System;
using System.IO;
using System.Threading;

namespace LorvatorTray
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string commandFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvator", "LorvatorCommand.tray");
            for (int i = 0; i < 600; i++)
            {
                if (File.Exists(commandFile))
                {
                    try
                    {
                        Thread.Sleep(200);
                        Console.WriteLine("LorvatorTray: " + File.ReadAllText(commandFile).Trim());
                        File.Delete(commandFile);
                        return 0;
                    }
                    catch (IOException)
                    {
                    }
                }
                Thread.Sleep(100);
            }
            Console.WriteLine("LorvatorTray: no command");
            return 1;
        }
    }
}
