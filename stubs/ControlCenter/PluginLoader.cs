// Stand-in for the control center's plugin loading: finds the IPlugin, ITabs and ITabs2
// classes of an assembly and registers the plugin as the control center does.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using LabTech.Interfaces;

namespace ControlCenter
{
    public class PluginLoader
    {
        public IPlugin Plugin;
        public ITabs Tabs;
        public ITabs2 Tabs2;

        /// <summary>
        /// Loads the plugin at path; throws when it is not compatible, not licensed or fails to
        /// install.
        /// </summary>
        public static PluginLoader Load(string path, IControlCenter host)
        {
            PluginLoader loaded = new PluginLoader();
            foreach (Type type in Assembly.LoadFrom(path).GetTypes())
            {
                if (!type.IsClass || type.IsAbstract)
                    continue;
                if (typeof(IPlugin).IsAssignableFrom(type))
                    loaded.Plugin = (IPlugin)Activator.CreateInstance(type, true);
                if (typeof(ITabs).IsAssignableFrom(type))
                    loaded.Tabs = (ITabs)Activator.CreateInstance(type, true);
                if (typeof(ITabs2).IsAssignableFrom(type))
                    loaded.Tabs2 = (ITabs2)Activator.CreateInstance(type, true);
            }
            if (loaded.Plugin == null)
                throw new InvalidOperationException(path + " holds no plugin.");
            if (!loaded.Plugin.IsCompatible(host))
                throw new InvalidOperationException(loaded.Plugin.Name + " is not compatible with this control center.");
            if (!loaded.Plugin.IsLicensed() || !loaded.Plugin.IsLicensed(host))
                throw new InvalidOperationException(loaded.Plugin.Name + " is not licensed.");
            loaded.Plugin.Filename = path;
            using (MD5 md5 = MD5.Create())
            {
                loaded.Plugin.hMD5 = BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
            }
            if (!loaded.Plugin.Install(host))
                throw new InvalidOperationException(loaded.Plugin.Name + " failed to install.");
            if (loaded.Tabs != null)
                loaded.Tabs.Initialize(host);
            if (loaded.Tabs2 != null)
                loaded.Tabs2.Initialize(host);
            return loaded;
        }

        public void Decommision()
        {
            if (Tabs != null)
                Tabs.Decommision();
            if (Tabs2 != null)
                Tabs2.Decommision();
        }
    }
}
