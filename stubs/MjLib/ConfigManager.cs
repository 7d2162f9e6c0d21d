// Stand-in for the maker's MjLib library (not available): an IConfigManager kept in one XML file per id.
using System.IO;
using System.Xml.Linq;

namespace MjLib
{
    /// <summary>
    /// 설정값을 XML 파일(&lt;config&gt;&lt;item key="" value=""/&gt;...)에 저장
    /// </summary>
    public class ConfigManager : IConfigManager
    {
        private readonly string m_sID;
        private readonly string m_sPath;

        public ConfigManager(string _sID, string _sPath)
        {
            m_sID = _sID;
            m_sPath = _sPath;
        }

        public string GetID()
        {
            return m_sID;
        }

        public string GetValue(string _sKey, string _sDefault)
        {
            XElement item = FindItem(Load(), _sKey);
            return item == null ? _sDefault : (string)item.Attribute("value");
        }

        public void SetValue(string _sKey, string _sValue)
        {
            XElement root = Load();
            XElement item = FindItem(root, _sKey);
            if (item == null)
            {
                item = new XElement("item", new XAttribute("key", _sKey));
                root.Add(item);
            }
            item.SetAttributeValue("value", _sValue ?? string.Empty);

            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_sPath)));
            root.Save(m_sPath);
        }

        private XElement Load()
        {
            return File.Exists(m_sPath) ? XElement.Load(m_sPath) : new XElement("config");
        }

        private static XElement FindItem(XElement _root, string _sKey)
        {
            foreach (XElement item in _root.Elements("item"))
            {
                if ((string)item.Attribute("key") == _sKey)
                    return item;
            }
            return null;
        }
    }
}
