/*
 * Runs the ConfigChangeLibrary.exe tool as a child mono process on a throwaway config, then checks
 * the setting values it rewrote and the backup text file it keeps under the application-data
 * folder. The constructor gives each test a new GUID-named folder and seeds the config with four
 * settings, and Dispose deletes the whole tree. Run turns name=value arguments into a command line
 * and fails the test on a nonzero exit code. Value reads the config again from disk for each
 * assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Xunit;

namespace BeltaZa.Tests
{
    /// <summary>
    /// Runs ConfigChangeLibrary.exe under mono, as the installer runs it, on a config file in a
    /// folder of its own, with the application-data folder pointed at that folder too.
    /// </summary>
    public class ConfigChangeLibraryTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ccl-" + Guid.NewGuid().ToString("N"));
        private string ConfigPath { get { return Path.Combine(dir, "BeltaZa.Client.RichClient.exe.config"); } }
        private string BackupPath { get { return Path.Combine(dir, "appdata", "BeltaZa", "BeltaZa.Client.RichClient.exe.config.bak"); } }

        public ConfigChangeLibraryTests()
        {
            // Creating appdata/BeltaZa first gives the tool a folder ready for the backup file at
            // BackupPath.
            Directory.CreateDirectory(Path.Combine(dir, "appdata", "BeltaZa"));
            File.WriteAllText(ConfigPath,
                "<configuration><applicationSettings><BeltaZa.Client.RichClient.Properties.Settings>" +
                "<setting name=\"ServerPath\" serializeAs=\"String\"><value>http://old/</value></setting>" +
                "<setting name=\"VersionDescription\" serializeAs=\"String\"><value>v1</value></setting>" +
                "<setting name=\"ProxyUsername\" serializeAs=\"String\"><value>keep</value></setting>" +
                "<setting name=\"Program_RetailMode\" serializeAs=\"String\"><value>False</value></setting>" +
                "</BeltaZa.Client.RichClient.Properties.Settings></applicationSettings></configuration>");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private void Run(params string[] settings)
        {
            // Spaces in the folder path are written as &nbsp; so that programPath stays one
            // argument. Setting values use the same escape, as the VersionDescription case shows.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigChangeLibrary.exe") + "\" programPath=" + dir.Replace(" ", "&nbsp;") + " " + string.Join(" ", settings))
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // On Mono the application-data folder follows XDG_CONFIG_HOME, so the backup lands
            // under dir/appdata and not in the user's profile. MONO_IOMAP=all makes file lookups
            // ignore case and separator differences.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(dir, "appdata");
            using (Process p = Process.Start(info))
            {
                // Standard error is read to the end before WaitForExit, so a full pipe cannot
                // stall the child. Its text becomes the assertion message.
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, error);
            }
        }

        private string Value(string name)
        {
            var doc = new XmlDocument();
            doc.Load(ConfigPath);
            // Throws NullReferenceException if no setting has that name, because SelectSingleNode
            // then returns null.
            return doc.SelectSingleNode("//setting[@name='" + name + "']/value").InnerText;
        }

        [Fact]
        public void WritesSettingsAndBacksThemUp()
        {
            Run("ServerPath=http:/intranet/beltaza/?id=7", "VersionDescription=Site&nbsp;edition", "ProxyUsername=dummyProxy");

            Assert.Equal("http://intranet/beltaza/?id=7", Value("ServerPath"));
            Assert.Equal("Site edition", Value("VersionDescription"));
            Assert.Equal("keep", Value("ProxyUsername"));
            // The backup holds the accepted arguments after the slash repair, each followed by one
            // space, with &nbsp; still escaped and ProxyUsername left out.
            Assert.Equal("ServerPath=http://intranet/beltaza/?id=7 VersionDescription=Site&nbsp;edition ", File.ReadAllText(BackupPath));
        }

        [Fact]
        public void BackupKeepsTheFirstValueUntilRetailModeChanges()
        {
            File.WriteAllText(BackupPath, "ServerPath=http://first/ ");

            Run("ServerPath=http://second/");
            Assert.Equal("http://second/", Value("ServerPath"));
            // The config took the second value, but the existing backup still holds the first.
            Assert.Equal("ServerPath=http://first/ ", File.ReadAllText(BackupPath));

            // Once Program_RetailMode is among the arguments, the backup is rewritten with this
            // run's arguments.
            Run("Program_RetailMode=true", "ServerPath=http://third/");
            // The comparison ignores case because the argument is "true" and the seed was "False".
            Assert.Equal("True", Value("Program_RetailMode"), StringComparer.OrdinalIgnoreCase);
            Assert.Equal("Program_RetailMode=true ServerPath=http://third/ ", File.ReadAllText(BackupPath));
        }
    }
}
