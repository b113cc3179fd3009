/*
 * Stand-in for the outside AMS.Profile library (not served by any package registry): only the
 * members this project calls. Xml keeps settings in an XML file of sections and entries:
 *   <profile><section name="S"><entry name="E">value</entry></section></profile>
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace AMS.Profile
{
    /// <summary>
    /// Settings stored by section and entry.
    /// </summary>
    public abstract class Profile
    {
        /// <summary>The stored text of the entry, or null when the file, section or entry is missing.</summary>
        public abstract object GetValue(string section, string entry);

        /// <summary>Stores the value's text, numbers with a dot.</summary>
        public abstract void SetValue(string section, string entry, object value);
    }

    /// <summary>
    /// Settings in an XML file, created on the first write.
    /// </summary>
    public class Xml : Profile
    {
        private readonly string _fileName;

        public Xml(string fileName)
        {
            _fileName = fileName;
        }

        public override object GetValue(string section, string entry)
        {
            if (!File.Exists(_fileName))
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(_fileName);
            XmlNode node = FindEntry(doc, section, entry);
            return node == null ? null : node.InnerText;
        }

        public override void SetValue(string section, string entry, object value)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(_fileName))
            {
                doc.Load(_fileName);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("profile"));
            }

            XmlNode node = FindEntry(doc, section, entry);
            if (node == null)
            {
                XmlElement sectionNode = (XmlElement)FindSection(doc, section);
                if (sectionNode == null)
                {
                    sectionNode = doc.CreateElement("section");
                    sectionNode.SetAttribute("name", section);
                    doc.DocumentElement.AppendChild(sectionNode);
                }
                XmlElement entryNode = doc.CreateElement("entry");
                entryNode.SetAttribute("name", entry);
                node = sectionNode.AppendChild(entryNode);
            }
            node.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
            doc.Save(_fileName);
        }

        private static XmlNode FindSection(XmlDocument doc, string section)
        {
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("section"))
            {
                if (node.GetAttribute("name") == section)
                {
                    return node;
                }
            }
            return null;
        }

        private static XmlNode FindEntry(XmlDocument doc, string section, string entry)
        {
            XmlNode sectionNode = FindSection(doc, section);
            if (sectionNode == null)
            {
                return null;
            }
            foreach (XmlElement node in sectionNode.SelectNodes("entry"))
            {
                if (node.GetAttribute("name") == entry)
                {
                    return node;
                }
            }
            return null;
        }
    }
}
