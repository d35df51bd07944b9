using System;
using System.IO;
using System.Xml;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// Runs code under other settings than the test config's.
    /// </summary>
    public static class ConfiguredDomain
    {
        /// <summary>
        /// Runs call(arg) in a new AppDomain whose config file is this one's with changes: "key=value" sets
        /// an appSetting, "key" removes it, "endpoint:NAME=address" moves the client endpoint NAME,
        /// "connection:NAME=text" sets the connection string NAME. The file is a Web.config alone in its folder,
        /// so that the call can make the domain a web application's there. (Under Mono
        /// appSettings are read-only and built anew on each read, so they can't be changed in-process.)
        /// </summary>
        public static object Run(Func<string, object> call, string arg, params string[] changes)
        {
            XmlDocument config = new XmlDocument();
            config.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            foreach (string change in changes)
            {
                string[] pair = change.Split(new[] { '=' }, 2);
                if (pair[0].StartsWith("endpoint:"))
                {
                    ((XmlElement)config.SelectSingleNode("//client/endpoint[@name='" + pair[0].Substring(9) + "']")).SetAttribute("address", pair[1]);
                    continue;
                }
                if (pair[0].StartsWith("connection:"))
                {
                    ((XmlElement)config.SelectSingleNode("//connectionStrings/add[@name='" + pair[0].Substring(11) + "']")).SetAttribute("connectionString", pair[1]);
                    continue;
                }
                XmlNode settings = config.SelectSingleNode("//appSettings");
                foreach (XmlNode old in settings.SelectNodes("add[@key='" + pair[0] + "']"))
                {
                    settings.RemoveChild(old);
                }
                if (pair.Length > 1)
                {
                    XmlElement add = config.CreateElement("add");
                    add.SetAttribute("key", pair[0]);
                    add.SetAttribute("value", pair[1]);
                    settings.AppendChild(add);
                }
            }
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string file = Path.Combine(folder, "Web.config");
            Directory.CreateDirectory(folder);
            config.Save(file);
            AppDomain domain = AppDomain.CreateDomain("ConfiguredDomain", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file });
            try
            {
                domain.SetData("call", call);
                domain.SetData("arg", arg);
                domain.DoCallBack(Invoke);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        private static void Invoke()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData("result", ((Func<string, object>)domain.GetData("call"))((string)domain.GetData("arg")));
        }
    }
}
