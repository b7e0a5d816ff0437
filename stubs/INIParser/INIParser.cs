// Stand-in for the INI Parser asset (INIParser): a plain INI file reader and writer.
// Open reads the file ("[section]" headers, "key=value" lines, ';' or '#' comments),
// ReadValue/WriteValue/IsKeyExists work on the copy in memory, Close writes it back when changed.
using System.Collections.Generic;
using System.IO;
using System.Text;

public class INIParser
{
    private string m_sPath;
    private bool m_bChanged;
    private readonly Dictionary<string, Dictionary<string, string>> m_dtySections = new Dictionary<string, Dictionary<string, string>>();

    public void Open(string path)
    {
        m_sPath = path;
        m_bChanged = false;
        m_dtySections.Clear();
        if (!File.Exists(path))
            return;
        Dictionary<string, string> section = null;
        foreach (string sRaw in File.ReadAllLines(path, Encoding.UTF8))
        {
            string sLine = sRaw.Trim();
            if (sLine.Length == 0 || sLine[0] == ';' || sLine[0] == '#')
                continue;
            if (sLine[0] == '[' && sLine[sLine.Length - 1] == ']')
            {
                section = GetSection(sLine.Substring(1, sLine.Length - 2).Trim(), true);
                continue;
            }
            int nEq = sLine.IndexOf('=');
            if (nEq > 0 && section != null)
                section[sLine.Substring(0, nEq).Trim()] = sLine.Substring(nEq + 1).Trim();
        }
    }

    public void Close()
    {
        if (m_bChanged && m_sPath != null)
        {
            string sDir = Path.GetDirectoryName(Path.GetFullPath(m_sPath));
            if (!Directory.Exists(sDir))
                Directory.CreateDirectory(sDir);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Dictionary<string, string>> section in m_dtySections)
            {
                sb.Append('[').Append(section.Key).Append("]\n");
                foreach (KeyValuePair<string, string> pair in section.Value)
                    sb.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
            }
            File.WriteAllText(m_sPath, sb.ToString(), Encoding.UTF8);
        }
        m_sPath = null;
        m_bChanged = false;
        m_dtySections.Clear();
    }

    public bool IsKeyExists(string sectionName, string key)
    {
        Dictionary<string, string> section = GetSection(sectionName, false);
        return section != null && section.ContainsKey(key);
    }

    public string ReadValue(string sectionName, string key, string defaultValue)
    {
        Dictionary<string, string> section = GetSection(sectionName, false);
        string sValue;
        if (section != null && section.TryGetValue(key, out sValue))
            return sValue;
        return defaultValue;
    }

    public void WriteValue(string sectionName, string key, string value)
    {
        GetSection(sectionName, true)[key] = value == null ? string.Empty : value;
        m_bChanged = true;
    }

    private Dictionary<string, string> GetSection(string sectionName, bool bCreate)
    {
        Dictionary<string, string> section;
        if (!m_dtySections.TryGetValue(sectionName, out section) && bCreate)
        {
            section = new Dictionary<string, string>();
            m_dtySections[sectionName] = section;
        }
        return section;
    }
}
