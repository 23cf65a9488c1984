/*
 * A console cleanup tool that warns, waits for a key and then deletes a fixed set of GameMaker
 * folders and current-user registry keys. The paths are first gathered into two lists, and each
 * list is then walked in order. Items that exist are announced and deleted, and any failure is
 * printed in red without stopping the run. Every attempt is followed by a one-second pause.
 */
namespace GMStudio_Cleanup
{
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    [StandardModule()]
    internal sealed class Root
    {
        [STAThread()]
        public static void Main()
        {
            // The folder list mixes fixed drive paths with paths built on the current user's
            // special folders.
            var dirs = new List<string>();
            var reg = new List<string>();
            dirs.Add("C:\\GameMaker-Studio");
            dirs.Add("C:\\ProgramData\\gamemaker_studio");
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GameMaker-Studio");
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\gamemaker_studio");
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\GameMaker");
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\YoYo_Games_Ltd");
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\GameMaker-Studio");
            // Nested keys come before their parents because DeleteSubKey throws when a key still
            // has subkeys; for example, deleting Software\GMStudio before Version 1.0 would fail
            // while that child exists.
            reg.Add("Software\\Game Maker");
            reg.Add("Software\\GMStudio_Steam\\Version 1.0\\Preferences");
            reg.Add("Software\\GMStudio_Steam\\Version 1.0");
            reg.Add("Software\\GMStudio_Steam");
            reg.Add("Software\\GMStudio\\Version 1.0\\Preferences");
            reg.Add("Software\\GMStudio\\Version 1.0");
            reg.Add("Software\\GMStudio");
            Console.Title = "GameMaker-Cleanup";
            Console.BackgroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGreen;
            Console.Clear();
            Console.WriteLine("==========GameMaker-Cleanup==========");
            Console.WriteLine("");
            Console.ForegroundColor = ConsoleColor.DarkRed;
            Console.WriteLine("THIS TOOL MAY DELETE ANY KEYSTORE AND PROJECT FILES THAT YOU MAY HAVE STORED\r\nIN GAMEMAKER FOLDERS!!!");
            Console.WriteLine("PLEASE BACKUP ANY KEYSTORES AND PROJECTS THAT YOU MAY HAVE BEFORE STARTING!!!");
            Console.WriteLine("");
            Console.WriteLine("Press Any Key To Continue...");
            Console.WriteLine("");
            // Nothing is deleted until a key is pressed, and any key continues.
            Console.ReadKey();
            Console.ForegroundColor = ConsoleColor.DarkGreen;
            foreach (string dir in dirs)
            {
                // A missing folder is skipped without any message or pause.
                if (Directory.Exists(dir))
                {
                    Console.WriteLine("Del " + dir);
                    try
                    {
                        // With recursive set, the contents go too, and an exception part way
                        // through can leave the folder partly emptied.
                        Directory.Delete(dir, true);
                    }
                    catch (Exception ex)
                    {
                        // SetProjectError records the exception in the Visual Basic Err state, and
                        // ClearProjectError resets it once the message is shown.
                        ProjectData.SetProjectError(ex);
                        Console.ForegroundColor = ConsoleColor.DarkRed;
                        Console.WriteLine(ex.Message);
                        Console.ForegroundColor = ConsoleColor.DarkGreen;
                        Console.WriteLine("");
                        ProjectData.ClearProjectError();
                    }
                    // The pause runs only for items that existed, so the run lasts about one extra
                    // second per item found.
                    Thread.Sleep(1000);
                }
            }
            foreach (string r in reg)
            {
                // A key that cannot be opened is treated as absent and skipped. The key handle
                // returned here is closed before the delete.
                var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(r);
                if (!(key is null))
                {
                    key.Close();
                    Console.WriteLine("Del HKEY_CURRENT_USER\\" + r);
                    try
                    {
                        // This is the same HKEY_CURRENT_USER root. A key that gained subkeys, such
                        // as Software\Game Maker with children, fails here and its message is
                        // printed.
                        My.MyProject.Computer.Registry.CurrentUser.DeleteSubKey(r);
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        Console.ForegroundColor = ConsoleColor.DarkRed;
                        Console.WriteLine(ex.Message);
                        Console.ForegroundColor = ConsoleColor.DarkGreen;
                        Console.WriteLine("");
                        ProjectData.ClearProjectError();
                    }
                    Thread.Sleep(1000);
                }
            }
            // The final ReadKey keeps the console window open until the user has read the results.
            Console.WriteLine("");
            Console.WriteLine("Cleanup Done! Press Any Key To Exit...");
            Console.ReadKey();
        }
    }
}
