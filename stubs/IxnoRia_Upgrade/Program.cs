// Stand-in for IxnoRia_Upgrade.exe (the vendor's updater, started by IxnoRia.Update.VersionUpgrade with the
// download URL): it fetches nothing, it appends the time and its arguments to IxnoRia_Upgrade.log beside it and exits.
using System;
using System.IO;

namespace IxnoRia_Upgrade
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxnoRia_Upgrade.log");
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}", DateTime.Now, string.Join("\t", args));
            File.AppendAllText(logFile, line + Environment.NewLine);
            Console.WriteLine(line);
            return 0;
        }
    }
}
