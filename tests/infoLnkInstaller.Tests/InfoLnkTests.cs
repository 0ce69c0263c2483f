/*
 * Runs the built installer as a separate dotnet process against a throwaway folder, then checks
 * its console output and the shortcut files the stub writes to that folder's Desktop. Pokreni
 * builds the folder layout, feeds stdin and collects stdout. Precica reads a shortcut back as text
 * so a test can compare its Name=value lines. Each call to Pokreni makes a new temporary folder,
 * so the two runs in one test share no files.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace infoLnkInstaller.Tests
{
    public class InfoLnkTests
    {
        /// <summary>
        /// Last two digits of the current year: in 2025, Remove(0, 2) turns "2025" into "25", so
        /// the tests expect a VINFO25 folder and an "Info 2025" shortcut.
        /// </summary>
        static readonly string yy = DateTime.Now.Year.ToString().Remove(0, 2);

        // Starts the built program in a new folder laid out with the given Windows-named folders
        // and files, HOME pointing at that folder (with a Desktop), and the typed lines on stdin.
        static (string izlaz, string folder) Pokreni(string[] folderi, string[] fajlovi, string unos)
        {
            string folder = Directory.CreateTempSubdirectory("infoLnk").FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Desktop"));
            foreach (var f in folderi)
            {
                // Where a name like D:\VINFO08\MAIN is not rooted, Path.Combine keeps it as one
                // entry inside folder.
                Directory.CreateDirectory(Path.Combine(folder, f));
            }
            foreach (var f in fajlovi)
            {
                File.WriteAllText(Path.Combine(folder, f), "");
            }

            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "infoLnkInstaller.dll") + "\"")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            psi.Environment["HOME"] = folder;
            using var proces = Process.Start(psi);
            // Closing stdin after writing lets the program's further reads hit end of input
            // instead of waiting.
            proces.StandardInput.Write(unos);
            proces.StandardInput.Close();
            // Stdout is read to the end before WaitForExit, because waiting first could block if
            // the program fills the output pipe.
            string izlaz = proces.StandardOutput.ReadToEnd();
            proces.WaitForExit();
            return (izlaz, folder);
        }

        static string Precica(string folder, string naziv)
        {
            // Reads the whole file, so a missing shortcut makes the calling test fail with an
            // exception.
            return File.ReadAllText(Path.Combine(folder, @"Desktop\" + naziv + ".lnk"));
        }

        [Fact]
        public void TypedDriveMakesShortcutForEachYearFolder()
        {
            // Typed input is the drive letter D followed by empty answers; the 08 and current-year
            // folders exist but no 09 folder does.
            var (izlaz, folder) = Pokreni(
                new[] { @"D:\VINFO08\MAIN", @"D:\VINFO" + yy + @"\MAIN" },
                new[] { @"D:\\infosetup\VFPruntime\vfp9run.exe", @"C:\windows\syswow64\vinfo.ico" },
                "D\n\n\n");

            Assert.Contains("Nije pronadjen disk sa Info bazom!", izlaz);
            Assert.Contains(@"Info putanja: D:\VINFO" + yy + @"\MAIN", izlaz);
            Assert.Contains("Info 2008", izlaz);
            Assert.Contains("Info 20" + yy, izlaz);
            Assert.DoesNotContain("Info 2009", izlaz);
            // Exact comparison: the runtime path keeps the doubled backslash it was created with,
            // and each of the stub's four lines ends with a line break.
            Assert.Equal(
                "TargetPath=D:\\\\infosetup\\VFPruntime\\vfp9run.exe\nArguments=istart.fxp\n" +
                "WorkingDirectory=D:\\VINFO08\\MAIN\nIconLocation=C:\\windows\\syswow64\\vinfo.ico\n",
                Precica(folder, "Info 2008"));
            Assert.Contains(@"WorkingDirectory=D:\VINFO" + yy + @"\MAIN", Precica(folder, "Info 20" + yy));
            Assert.False(File.Exists(Path.Combine(folder, @"Desktop\Info 2009.lnk")));
        }

        [Fact]
        public void RuntimeAndIconFallBackToSystemFoldersElseNoShortcut()
        {
            string godina = @"D:\VINFO" + yy + @"\MAIN";

            // First run: the runtime and icon exist only under system32, and the shortcut must
            // point at both.
            var (izlaz, folder) = Pokreni(new[] { godina },
                new[] { @"C:\windows\system32\vfp9run.exe", @"C:\windows\system32\vinfo.ico" }, "D\n\n\n");
            Assert.Contains(@"Runtime putanja: C:\windows\system32\vfp9run.exe", izlaz);
            string precica = Precica(folder, "Info 20" + yy);
            Assert.Contains(@"TargetPath=C:\windows\system32\vfp9run.exe", precica);
            Assert.Contains(@"IconLocation=C:\windows\system32\vinfo.ico", precica);

            (izlaz, folder) = Pokreni(new[] { godina }, new string[0], "D\n\n\n");
            // Second run, in a fresh folder with no files: the test expects the message and no
            // shortcut for the year folder.
            Assert.Contains("Nije pronadjen vfp9run.exe", izlaz);
            Assert.False(File.Exists(Path.Combine(folder, @"Desktop\Info 20" + yy + ".lnk")));
        }
    }
}
