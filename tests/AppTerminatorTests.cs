/*
 * Runs AppTerminator's non-public static Main by reflection on a folder holding copies of
 * /bin/sleep named PairingWizard.exe and Manager.exe. The test checks that Main returns 0, that
 * both programs in that folder exit, and that a same-named Manager.exe in another folder keeps
 * running. It does this once for a path ending in "/" and once for a path ending in a backslash
 * and a space.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace DRAVONOR.Tests
{
    public class AppTerminatorTests
    {
        static int RunTerminator(string arg)
        {
            // Main is not public, so it is found with NonPublic and Static binding flags and
            // invoked with a one-element argument array.
            MethodInfo main = Assembly.Load("AppTerminator").GetType("AppTerminator.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)main.Invoke(null, new object[] { new string[] { arg } });
        }

        static Process StartCopy(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            // The copy is made only once, so the second loop iteration reuses the executables from
            // the first.
            if (!File.Exists(path))
            {
                File.Copy("/bin/sleep", path);
                // The copied file needs the execute bit before it can be started as a process.
                Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            }
            // A 60-second sleep keeps each copy running well past the 5-second waits, so exiting
            // in time can only be caused by the terminator.
            return Process.Start(path, "60");
        }

        [Fact]
        public void EndsBothProgramsOfTheFolderWithEitherArgumentEnding()
        {
            string folder = TestData.NewFolder();
            string other = TestData.NewFolder();
            foreach (string arg in new string[] { folder + "/", folder + "\\ " })
            {
                Process wizard = StartCopy(folder, "PairingWizard.exe");
                Process manager = StartCopy(folder, "Manager.exe");
                Process elsewhere = StartCopy(other, "Manager.exe");

                Assert.Equal(0, RunTerminator(arg));

                Assert.True(wizard.WaitForExit(5000));
                Assert.True(manager.WaitForExit(5000));
                Assert.False(elsewhere.HasExited);
                // The survivor is killed so the next iteration and other tests do not find a
                // leftover Manager.exe.
                elsewhere.Kill();
            }
        }
    }
}
