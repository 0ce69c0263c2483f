// Stand-in for the Windows Script Host's COM library IWshRuntimeLibrary, which this machine does not have.
// Save writes the shortcut file at exactly the path given to CreateShortcut, overwriting one that is there,
// as plain Name=value lines: TargetPath, Arguments, WorkingDirectory, IconLocation (an unset one is empty).
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string IconLocation { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new Shortcut(PathLink);
        }

        class Shortcut : IWshShortcut
        {
            readonly string pathLink;

            public Shortcut(string pathLink)
            {
                this.pathLink = pathLink;
            }

            public string TargetPath { get; set; }
            public string IconLocation { get; set; }
            public string Arguments { get; set; }
            public string WorkingDirectory { get; set; }

            public void Save()
            {
                File.WriteAllLines(pathLink, new[]
                {
                    "TargetPath=" + TargetPath,
                    "Arguments=" + Arguments,
                    "WorkingDirectory=" + WorkingDirectory,
                    "IconLocation=" + IconLocation
                });
            }
        }
    }
}
