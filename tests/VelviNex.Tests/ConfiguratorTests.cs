/*
 * Tests how Configurator reads appSettings from VelviNex.Client.exe.config in the application data
 * folder. On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so UseNewSettingsFolder
 * points that variable at a fresh temp folder for each test. NewConfigurator calls the non-public
 * constructor through reflection, so each read starts from the file instead of from
 * Configurator.Instance.
 */
using System;
using System.IO;
using VelviNex.Core.Common.Configuration;
using Xunit;

namespace VelviNex.Tests
{
    /// <summary>
    /// Each test reads through a new Configurator from a settings folder of its own.
    /// </summary>
    public class ConfiguratorTests
    {
        private static string UseNewSettingsFolder(string fileText)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // Environment variables are process-wide, so this also changes the settings folder for
            // anything else running in the process.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VelviNex.Client.exe.config");
            if (fileText != null)
                File.WriteAllText(file, fileText);
            return file;
        }

        private static Configurator NewConfigurator()
        {
            // Passing true lets Activator use the non-public parameterless constructor.
            return (Configurator)Activator.CreateInstance(typeof(Configurator), true);
        }

        [Fact]
        public void FirstNonEmptyValueOfAKeyWinsAndMissingKeysAreNull()
        {
            // The empty first "a" is skipped and "1" wins over the later "2"; "b" only appears in
            // a remove and reads as null.
            UseNewSettingsFolder("<configuration><appSettings><add key=\"a\" value=\"\"/><add key=\"a\" value=\"1\"/><add key=\"a\" value=\"2\"/><remove key=\"b\"/></appSettings></configuration>");

            var configurator = NewConfigurator();

            Assert.Equal("1", configurator["a"]);
            Assert.Null(configurator["b"]);
        }

        [Fact]
        public void MalformedFileGivesNoSettingsAndSaveWritesThemBack()
        {
            // The XML is never closed; reading it must give no settings instead of throwing.
            var file = UseNewSettingsFolder("<configuration><appSettings><add key=\"a\" value=\"1\"/>");
            var configurator = NewConfigurator();
            Assert.Null(configurator["a"]);

            configurator["apiBaseUrl"] = "http://127.0.0.1:5080/";
            configurator["accessToken"] = null;
            configurator.Save();

            // A new Configurator reads the saved value back, so Save replaced the malformed file.
            Assert.Equal("http://127.0.0.1:5080/", NewConfigurator()["apiBaseUrl"]);
            Assert.Contains("appSettings", File.ReadAllText(file));
        }
    }
}
