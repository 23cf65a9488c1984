/*
 * Runs the cleanup program end to end as a child Mono process against a throwaway home folder,
 * then checks both its printed "Del " lines and what is left on disk. Each test first builds
 * folders or Mono registry key directories under that home, then calls Run and compares output
 * order with what still exists. Run also asserts exit code zero and that the last non-empty line
 * is the completion message, so a test fails whenever the program stops early.
 */
namespace GMStudio_Cleanup.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Xunit;

    public class CleanupTests : IDisposable
    {
        private const string DoneLine = "Cleanup Done! Press Any Key To Exit...";

        /// <summary>
        /// Each test gets a fresh random folder under the temp path, because xUnit creates a new
        /// instance for every test.
        /// </summary>
        private readonly string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        /// <summary>
        /// Removes the whole tree recursively, including anything the program left behind.
        /// </summary>
        public void Dispose() => Directory.Delete(home, true);

        /// <summary>
        /// Mono keeps current-user registry keys as directories here; tests create lowercase names,
        /// while the output shows the program's own spelling.
        /// </summary>
        private string RegistryKey(string path) => Path.Combine(home, ".mono/registry/CurrentUser/software", path);

        /// <summary>
        /// Starts Program.exe under Mono as a user would, with HOME at the test's own folder and
        /// standard input redirected so that each ReadKey returns at once; returns its output lines.
        /// </summary>
        private string[] Run()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["HOME"] = home;
            // Lets Mono accept backslash paths and match names regardless of case, as in the
            // mixed-separator "Del" lines expected below.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Without these, Mono could resolve config and data folders outside HOME, so the
            // program would miss the test's folders.
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            start.EnvironmentVariables.Remove("XDG_DATA_HOME");
            using (var process = Process.Start(start))
            {
                // Closing input first makes ReadKey hit end of stream instead of waiting.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full pipe from blocking the child.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                // Example: "Del a\r\n\r\nDone\r\n" yields ["Del a", "Done"].
                var lines = output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l != "").ToArray();
                Assert.Equal(DoneLine, lines.Last());
                return lines;
            }
        }

        [Fact]
        public void DeletesListedFoldersThatExist()
        {
            Directory.CreateDirectory(Path.Combine(home, ".config/GameMaker-Studio/sub"));
            File.WriteAllText(Path.Combine(home, ".config/GameMaker-Studio/sub/file.txt"), "x");
            File.WriteAllText(Directory.CreateDirectory(Path.Combine(home, "GameMaker")).FullName + "/file.txt", "x");
            Directory.CreateDirectory(Path.Combine(home, ".config/Unlisted"));

            var lines = Run();

            // Only listed folders that exist print Del; the nested file shows deletion is
            // recursive, and .config/Unlisted stays.
            Assert.Equal(new[] { "Del " + home + "/.config\\GameMaker-Studio", "Del " + home + "\\GameMaker" }, lines.Where(l => l.StartsWith("Del ")));
            Assert.False(Directory.Exists(Path.Combine(home, ".config/GameMaker-Studio")));
            Assert.False(Directory.Exists(Path.Combine(home, "GameMaker")));
            Assert.True(Directory.Exists(Path.Combine(home, ".config/Unlisted")));
        }

        [Fact]
        public void DeletesListedRegistryKeysChildrenFirst()
        {
            Directory.CreateDirectory(RegistryKey("gmstudio_steam/version 1.0/preferences"));

            var lines = Run();

            // The deepest key comes first, so each parent is deleted only after its children.
            Assert.Equal(new[]
            {
                "Del HKEY_CURRENT_USER\\Software\\GMStudio_Steam\\Version 1.0\\Preferences",
                "Del HKEY_CURRENT_USER\\Software\\GMStudio_Steam\\Version 1.0",
                "Del HKEY_CURRENT_USER\\Software\\GMStudio_Steam",
            }, lines.Where(l => l.StartsWith("Del ")));
            Assert.False(Directory.Exists(RegistryKey("gmstudio_steam")));
        }

        [Fact]
        public void KeyWithUnlistedSubkeyPrintsErrorAndLoopGoesOn()
        {
            Directory.CreateDirectory(RegistryKey("game maker/unlisted"));
            Directory.CreateDirectory(RegistryKey("gmstudio"));

            var lines = Run();

            var at = Array.IndexOf(lines, "Del HKEY_CURRENT_USER\\Software\\Game Maker");
            // The error follows Game Maker's Del line directly, and the next key still comes after
            // it, so one failure does not stop the loop.
            Assert.Contains("subkeys", lines[at + 1]);
            Assert.Equal("Del HKEY_CURRENT_USER\\Software\\GMStudio", lines[at + 2]);
            Assert.True(Directory.Exists(RegistryKey("game maker/unlisted")));
            Assert.False(Directory.Exists(RegistryKey("gmstudio")));
        }
    }
}
