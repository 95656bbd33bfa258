/*
 * Holds string settings in a dictionary on one shared instance. The dictionary is filled from the
 * appSettings section of an XML file in the user's roaming application data folder when Instance
 * is first read. Reads and writes through the indexer change only memory until Save writes every
 * pair back. A missing file or an XmlException during loading leaves the dictionary empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace VelviNex.Core.Common.Configuration
{
    //Храним настройки в App\Data roaming\VelviNex.Client.exe.config
    public class Configurator
    {
        private readonly Dictionary<string, string> _settings;
        private const string ConfigFilename = "VelviNex.Client.exe.config";
        private static Configurator _instance;

        private Configurator()
        {
            if (_settings == null)
            {
                _settings = new Dictionary<string, string>();
                Read(UserConfigFile);
            }
        }

        private void Read(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            var doc = new XmlDocument();

            try
            {
                doc.Load(path);
                var root = doc.DocumentElement;
                if (root == null) return;
                // The XPath matches only an appSettings element that is a direct child of the root
                // element.
                var node = root.SelectSingleNode("appSettings");
                if (node == null) return;

                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Name != "add") continue;
                    if (child.Attributes == null) continue;

                    // A key is stored only if it is new or its current value is null or empty, so
                    // the first non-empty value wins among duplicates: value "" then "x" keeps
                    // "x", while "x" then "y" keeps "x".
                    if (!_settings.ContainsKey(child.Attributes["key"].Value) || string.IsNullOrEmpty(_settings[child.Attributes["key"].Value]))
                    {
                        // A missing value attribute stores null under the key.
                        _settings[child.Attributes["key"].Value] = child.Attributes["value"]?.Value;
                    }
                }
            }
            catch (XmlException)
            {
            }
        }

        public static Configurator Instance => _instance ?? (_instance = new Configurator());

        public string this[string configPath]
        {
            // An unknown key returns null instead of throwing.
            get => !_settings.ContainsKey(configPath) ? null : _settings[configPath];
            // Adds or replaces the value in memory; nothing reaches disk until Save.
            set
            {
                if (!_settings.ContainsKey(configPath))
                {
                    _settings.Add(configPath, value);
                }
                else
                {
                    _settings[configPath] = value;
                }
            }
        }
        public void Save()
        {
            var doc = new XDocument();
            var root = new XElement("configuration");
            var appSettings = new XElement("appSettings");
            foreach (var key in _settings.Keys)
            {
                var addSettingsNode = new XElement("add");
                addSettingsNode.SetAttributeValue("key", key);
                addSettingsNode.SetAttributeValue("value", _settings[key]);
                appSettings.Add(addSettingsNode);
            }

            root.Add(appSettings);
            doc.Add(root);
            // This rewrites the whole file with only the appSettings pairs. A null value is
            // written as an add element with no value attribute, which reads back as null.
            doc.Save(UserConfigFile);
        }
        /// <summary>
        /// The path is rebuilt on each access from the current user's ApplicationData folder.
        /// </summary>
        private static string UserConfigFile => Path.Combine(UserConfigFileLocation, ConfigFilename);
        private static string UserConfigFileLocation => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
    }
}
