using System;
using MobileAccessConfiguration;

namespace Example
{
    /// <summary>
    /// Loads FILE (a new configuration when it is missing), adds AREA under the root, saves, and
    /// prints the area tree and the version.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FILE AREA");
                return 2;
            }
            Configuration config = Configuration.Load(args[0]);
            config.RootArea.InsertGroup(args[1]);
            Configuration.Save(args[0], config);
            Print(config.RootArea, 0);
            Console.WriteLine("Version: " + config.GlobalSettings.Version);
            return 0;
        }

        static void Print(AreaNode node, int depth)
        {
            Console.WriteLine(new string(' ', depth * 2) + node.RuntimeLabel);
            foreach (AreaNode child in node.Children)
                Print(child, depth + 1);
        }
    }
}
