// Stand-in for the plugin loader's library: the interface it starts, and ModPrefs.
using System;
using System.IO;
using IniParser;
using IniParser.Model;

namespace IllusionPlugin
{
    public interface IPlugin
    {
        string Name { get; }
        string Version { get; }
        void OnApplicationStart();
        void OnApplicationQuit();
        void OnLevelWasLoaded(int level);
        void OnLevelWasInitialized(int level);
        void OnUpdate();
        void OnFixedUpdate();
    }

    // Settings in UserData/modprefs.ini under the current directory, a section a plugin.
    public static class ModPrefs
    {
        static string sPath { get { return Path.Combine(Environment.CurrentDirectory, "UserData", "modprefs.ini"); } }

        static IniData Read() { return File.Exists(sPath) ? new FileIniDataParser().ReadFile(sPath) : new IniData(); }

        public static string GetString(string section, string name, string defaultValue = "", bool autoSave = false)
        {
            string sValue = Read()[section][name];
            if (sValue == null && autoSave) SetString(section, name, defaultValue);
            return sValue ?? defaultValue;
        }

        public static void SetString(string section, string name, string value)
        {
            IniData oData = Read();
            oData[section][name] = value;
            new FileIniDataParser().WriteFile(sPath, oData);
        }
    }
}
