using UnityEngine;
using System.Xml;

/// <summary>
/// Each level's contracts as XML; a contract's id is unique within its level.
/// </summary>
public static class LevelData
{
    public static readonly string[] LEVELS = new string[] { "Level 01", "Level 02" };

    private static readonly string[] LEVELS_XML = new string[] {
        "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
        "<contracts>" +
            "<contract id=\"1\" money=\"350\" cargo=\"5\" time=\"40\" type=\"0\" />" +
            "<contract id=\"2\" money=\"500\" cargo=\"8\" time=\"50\" type=\"1\" />" +
        "</contracts>",

        "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
        "<contracts>" +
            "<contract id=\"1\" money=\"450\" cargo=\"6\" time=\"45\" type=\"0\" />" +
            "<contract id=\"2\" money=\"600\" cargo=\"10\" time=\"55\" type=\"1\" />" +
            "<contract id=\"3\" money=\"800\" cargo=\"12\" time=\"58\" type=\"0\" />" +
        "</contracts>"
    };

    public static XmlDocument readLevelData(string name)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(LEVELS_XML[getLevelIndID(name) - 1]);
        return doc;
    }

    /// <summary>
    /// The level's number: "Level 02" gives 2.
    /// </summary>
    public static int getLevelIndID(string name)
    {
        return int.Parse(name.Split(new char[]{' '})[1]);
    }

    /// <summary>
    /// Counts the contracts of all levels that have a saved result under level*100+id.
    /// </summary>
    public static int GetAllLevelCompletedContracts()
    {
        int count = 0;
        for (int level = 1; level <= LEVELS.Length; level++)
        {
            foreach (XmlNode node in readLevelData(LEVELS[level - 1]).SelectSingleNode("contracts").ChildNodes)
            {
                if (PlayerPrefs.GetString((level * 100 + int.Parse(node.Attributes["id"].Value)).ToString()).Length > 0)
                {
                    count++;
                }
            }
        }
        return count;
    }
}
