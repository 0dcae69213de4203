using System.Linq;

namespace IxnoRia.Tests
{
    /// <summary>
    /// "IxnoRia.Tests.exe RUN ARGS": the test runs that need a process of their own, beside the program's files
    /// (TestEnv.RunChild starts them): the upgrade button ends its process, and the screens load the WMS plugin
    /// from Application.StartupPath, which under the test host is the host's folder.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args[0])
            {
                case "upgrade": return LoginTests.UpgradeRun();
                case "packing-wms": return PackingTests.WmsRun(args.Skip(1).ToArray());
                default: return MiniPackingTests.WmsRun(args[1]);
            }
        }
    }
}
