using System;
using System.IO;
using System.Xml;
using OBMEVAN.Model;

namespace OBMEVAN.ConfigManager
{
    /// <summary>
    /// The program's settings: one XML file beside the program, one child node of the root per
    /// setting. Every read loads the file, so a value written by another window is seen at once.
    /// </summary>
    public class AppSite
    {
        private static readonly AppSite instance = new AppSite();
        private readonly object fileLock = new object();

        public static AppSite Instance
        {
            get { return instance; }
        }

        private string FileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppSite.xml"); }
        }

        public DataType DataType
        {
            get
            {
                DataType type;
                Enum.TryParse(GetNodeValueByName("DataType"), true, out type);
                return type;
            }
        }

        /// <summary>
        /// The node's text, or empty when the node or the file is missing.
        /// </summary>
        public string GetNodeValueByName(string name)
        {
            lock (fileLock)
            {
                if (!File.Exists(FileName))
                {
                    return "";
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(FileName);
                XmlNode node = doc.DocumentElement.SelectSingleNode(name);
                return node == null ? "" : node.InnerText;
            }
        }

        /// <summary>
        /// Sets the node's text, adding the node when it is missing, and writes the file.
        /// </summary>
        public void SetNodeValue(string name, string value)
        {
            lock (fileLock)
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(FileName))
                {
                    doc.Load(FileName);
                }
                else
                {
                    doc.AppendChild(doc.CreateElement("AppSite"));
                }
                XmlNode node = doc.DocumentElement.SelectSingleNode(name);
                if (node == null)
                {
                    node = doc.DocumentElement.AppendChild(doc.CreateElement(name));
                }
                node.InnerText = value;
                doc.Save(FileName);
            }
        }
    }
}
