// Stand-in for the Windows API Code Pack shell (Microsoft.WindowsAPICodePack.Shell): only the members IxnoRia calls;
// written from its callers. They read ShellFile.FromFilePath(path).Properties.System.Media.Duration.Value, which Windows
// gives in 100-nanosecond units; here it is measured with ffprobe (Debian ffmpeg).
using System.IO;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject
    {
        internal ShellObject(string path)
        {
            Properties = new ShellProperties(path);
        }

        public ShellProperties Properties { get; }
    }

    public class ShellFile : ShellObject
    {
        private ShellFile(string path) : base(path)
        {
        }

        public static ShellFile FromFilePath(string path)
        {
            // The callers build paths with backslashes; on Linux the file is the one with slashes.
            if (Path.DirectorySeparatorChar == '/' && File.Exists(path.Replace('\\', '/')))
                path = path.Replace('\\', '/');
            if (!File.Exists(path))
                throw new FileNotFoundException("File not found.", path);
            return new ShellFile(Path.GetFullPath(path));
        }
    }
}
