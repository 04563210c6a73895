/*
 * Keeps the program's user settings as typed properties over ApplicationSettingsBase and stores
 * them through a custom provider in the userSettings section of the program's .config file. A
 * property read goes through the base indexer, which asks the provider's GetPropertyValues for the
 * settings and converts each stored string to the property's type. Save on the shared instance
 * hands the values to SetPropertyValues, which rewrites the file. A setting missing from the file
 * keeps its DefaultSettingValue.
 */
using System;
using System.Configuration;
using System.IO;
using System.Xml;

namespace Mantra.Properties
{
    /// <summary>
    /// The user's settings: the gateway account, sender ID and signature, and how the gateway is
    /// reached (ConnectionType 0 direct, 1 the system's proxy, 2 the proxy named here). The main
    /// window saves them when it closes.
    /// </summary>
    [SettingsProvider(typeof(ConfigFileSettingsProvider))]
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access through Default is locked. Every caller
        /// shares this one instance, so a change made anywhere is the one that Save writes.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The DefaultSettingValue strings are converted to the property's type when used. Here "0"
        /// becomes the int 0, and "False" and "True" below become bools.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ConnectionType
        {
            get { return (int)this["ConnectionType"]; }
            set { this["ConnectionType"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyAddress
        {
            get { return (string)this["ProxyAddress"]; }
            set { this["ProxyAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ProxyPort
        {
            get { return (int)this["ProxyPort"]; }
            set { this["ProxyPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyUserName
        {
            get { return (string)this["ProxyUserName"]; }
            set { this["ProxyUserName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ProxyPassword
        {
            get { return (string)this["ProxyPassword"]; }
            set { this["ProxyPassword"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Signature
        {
            get { return (string)this["Signature"]; }
            set { this["Signature"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseSignature
        {
            get { return (bool)this["UseSignature"]; }
            set { this["UseSignature"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SenderID
        {
            get { return (string)this["SenderID"]; }
            set { this["SenderID"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SMSUserName
        {
            get { return (string)this["SMSUserName"]; }
            set { this["SMSUserName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SMSPassword
        {
            get { return (string)this["SMSPassword"]; }
            set { this["SMSPassword"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool RemoveDuplicate
        {
            get { return (bool)this["RemoveDuplicate"]; }
            set { this["RemoveDuplicate"] = value; }
        }
    }

    /// <summary>
    /// Reads and saves the user settings in the userSettings section of the program's own .config
    /// file (Mantra.exe.config). Mono's default provider reads none of the values there and its
    /// Save leaves an empty file.
    /// </summary>
    internal class ConfigFileSettingsProvider : SettingsProvider
    {
        /// <summary>
        /// XPath of the element that holds one setting child per property. Reading and saving both
        /// find a setting under it by its name attribute.
        /// </summary>
        private const string SectionPath = "/configuration/userSettings/Mantra.Properties.Settings";

        /// <summary>
        /// The setter is empty, so the name stays Mantra whatever the settings system assigns.
        /// </summary>
        public override string ApplicationName { get { return "Mantra"; } set { } }

        public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
        {
            // The name given by the caller is replaced with a fixed one before the base class
            // records it.
            base.Initialize("ConfigFileSettingsProvider", config);
        }

        private static string FileName
        {
            // The .config file of the running AppDomain. Reading and saving both use this one
            // path, so every user of this copy of the program shares the same values.
            get { return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection properties)
        {
            XmlDocument doc = new XmlDocument();
            // Without the file, the document stays empty, every lookup below finds nothing, and
            // all settings keep their defaults.
            if (File.Exists(FileName))
                doc.Load(FileName);
            SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in properties)
            {
                SettingsPropertyValue value = new SettingsPropertyValue(property);
                // For SenderID this selects setting[@name='SenderID']/value, and that element's
                // text becomes the serialized value the base class converts later.
                XmlNode node = doc.SelectSingleNode(SectionPath + "/setting[@name='" + property.Name + "']/value");
                if (node != null)
                    value.SerializedValue = node.InnerText;
                // Marks the freshly read value as unchanged, so loading alone does not count as an
                // edit.
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
        {
            XmlDocument doc = new XmlDocument();
            // Saving needs the file to exist and to contain the userSettings section for
            // Mantra.Properties.Settings; this method creates neither.
            doc.Load(FileName);
            XmlNode section = doc.SelectSingleNode(SectionPath);
            foreach (SettingsPropertyValue value in values)
            {
                // The search is relative to the section, so a setting with the same name elsewhere
                // in the file is not touched.
                XmlNode node = section.SelectSingleNode("setting[@name='" + value.Name + "']/value");
                // A setting not yet in the file gets a new setting element with an empty value
                // child, appended at the end of the section.
                if (node == null)
                {
                    XmlElement setting = doc.CreateElement("setting");
                    setting.SetAttribute("name", value.Name);
                    setting.SetAttribute("serializeAs", "String");
                    // AppendChild returns the value element, and that is the node whose text is
                    // set below.
                    node = setting.AppendChild(doc.CreateElement("value"));
                    section.AppendChild(setting);
                }
                // Each value in the collection is written, whether or not it changed; a null
                // serialized value becomes an empty string.
                node.InnerText = Convert.ToString(value.SerializedValue);
            }
            // The whole document is saved back, so the other sections of the .config file stay as
            // they were loaded.
            doc.Save(FileName);
        }
    }
}
