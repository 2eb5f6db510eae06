/*
 * Loads one car's settings from an XML string kept in PlayerPrefs under the car's file name, or
 * from a built-in XML string the first time, and parses it into upgrade levels, engine and
 * suspension settings, collider and anchor points, graphics, sound and price. The constructor
 * drives the flow: CheckSetting picks the text, and ParseData walks the root's children in
 * document order. The "upgradeconf" entry makes LoadUpgradeConfig read a second XML from
 * CSConstants.CARs_XML, which gives the per-category upgrade lists and their maxima. The parsed
 * XmlDocument stays in `file`, and SaveUpgrades writes levels and price back into it and re-stores
 * it, so the saved copy carries the player's progress. A float stored under name + "version"
 * decides whether an unbought car's saved price is replaced by the built-in one.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using System;
using System.IO;

public class CarSettings
{ 
  
    /// <summary>
    /// Current level per upgrade category, keyed by the element names under &lt;upgrades&gt;.
    /// SaveUpgrades looks up every child of that element here, so each one needs an entry.
    /// </summary>
    public Dictionary<string,int> upgrades;
    /// <summary>
    /// Number of configured entries per category, filled by LoadUpgradeConfig. A level equal to
    /// this count counts as maxed out.
    /// </summary>
    public Dictionary<string,int> max_upgrades;

    public EngineSettings engineSettings;
    public SuspensionSettings suspensionSettings;

    public string engine_sound;
    private string xmlText;
    private string xml_name;
    /// <summary>
    /// Kept after loading because SaveUpgrades edits this same document's attributes in place and
    /// serialises it back to PlayerPrefs.
    /// </summary>
    private XmlDocument file;

    /// <summary>
    /// Collider outline points in XML order. The constructor creates the list before parsing, and
    /// ParsePhysics appends to it.
    /// </summary>
    public List<Vector2> colliderPath;
    public Vector2 centerOfMass;
    public Vector2 trailerConnectedAnchor;

    public CarGraphics graphics;
    public int price;


    /// <summary>
    /// Upgrade lists per category in XML order. Index 0 holds level 1 (see GetUpgradeByString).
    /// </summary>
    private List<CarUpgrade> engineUpgrades;
    private List<CarUpgrade> whealsUpgrades;
    private List<CarUpgrade> transmissionUpgrades;
    private List<CarUpgrade> suspensionUpgrades;

    public CarSettings(string name)
    {
        // The old version has to be read here, before the SetFloat at the end of the constructor
        // overwrites it. A missing key reads as 0, so a first run counts as a version change
        // unless XML_VERSION is 0.
        bool wasVersionChanged = (PlayerPrefs.GetFloat(name + "version") != CSConstants.XML_VERSION);
        file = new XmlDocument();
        // With no resolver, loading does not resolve external references in the XML.
        file.XmlResolver = null;
        xml_name = name;
        // CheckSetting returns either the saved copy or the built-in default, which is then
        // stored under the same key.
        xmlText = CheckSetting(name);
        file.LoadXml(xmlText);
        colliderPath = new List<Vector2>();

        // Children are handled in document order. ParsePhysics writes the wheel radius into the
        // object that "suspensionConf" creates, so that element has to come before "physics".
        XmlNodeList nodes = file.SelectSingleNode("/carsettings").ChildNodes;

        ParseData(nodes, wasVersionChanged);
        // A price reset by a version change is saved with the copy, before the new version.
        if (wasVersionChanged) SaveUpgrades();
        // Save version
        PlayerPrefs.SetFloat(name + "version", CSConstants.XML_VERSION);
    }


    private Dictionary<string,int> ParseUpgrades(XmlNode node)
    {
        Dictionary<string,int> data = new Dictionary<string,int>();
        foreach (XmlNode n in node.ChildNodes)
        {
            // The first attribute of each child is its level. Dictionary.Add throws
            // ArgumentException if two children share a name.
            data.Add(n.Name, XmlConvert.ToInt32( n.Attributes[0].Value));
        }
        return data;
    }
    private void ParsePhysics(XmlNode node)
    {
        //COLLIDER_PATH
        string data = node.Attributes[0].Value;
        // Points are separated by '|' and coordinates by ','. For example, "0,0|1.5,0.2" gives
        // (0,0) and (1.5,0.2). A failed TryParse sets the out value to 0.
        string[] colliders = data.Split(new char[] { '|' });
        float x = 0.0f, y = 0.0f;

        foreach (string dots in colliders)
        { 
            string[] strDot = dots.Split(new char[]{','}); 
            // Invariant culture makes '.' the decimal separator whatever the device locale is.
            float.TryParse(strDot[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
            float.TryParse(strDot[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
            Vector2 vdotVector2 = new Vector2(x,y);
            colliderPath.Add( vdotVector2 );

        }
        //CENTER_OF_MASS
        data = node.Attributes[1].Value;
        string[] center = data.Split(new char[]{','});
        float.TryParse(center[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
        float.TryParse(center[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        centerOfMass = new Vector2(x,y);
        //CONNECTED_ANCHOR
        data = node.Attributes[2].Value;
        string[] connected_anchor = data.Split(new char[]{','});
        float.TryParse(connected_anchor[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
        float.TryParse(connected_anchor[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        trailerConnectedAnchor = new Vector2(x,y);
        Debug.Log(trailerConnectedAnchor);
        //WHEALS_RADIUS
        data = node.Attributes[3].Value;
        float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out x);
        suspensionSettings.whealRadius = x;
    }
    private EngineSettings ParseConfig(XmlNode node)
    {
        EngineSettings data = new EngineSettings();
        // Child names that are not listed are ignored. Fields with no matching element keep
        // EngineSettings' defaults.
        foreach (XmlNode n in node.ChildNodes)
        {
            switch (n.Name)
            {
            case "redline":
                data.redline = XmlConvert.ToInt32( n.Attributes[0].Value);
                break;                      
            case "maxHP_OPHM":
                data.maxHP =  XmlConvert.ToInt32( n.Attributes[0].Value);
                break;
            case "whealsdrive":
                // A drive value other than rwd, fwd or awd leaves suspensionType unchanged.
                switch (n.Attributes[0].Value)
                {
                case "rwd":
                    data.suspensionType = SuspensionType._kRWD;
                    break;
                case "fwd":
                    data.suspensionType = SuspensionType._KFWD;
                    break;
                case "awd":
                    data.suspensionType = SuspensionType._kAWD;
                    break;
                default:
                    break;
                }
                    
                break;
            }
        }
        return data;
    }
    private void ParseData(XmlNodeList list, bool reset)
    {
        foreach (XmlNode n in list)
        {
            switch (n.Name)
            {
            case "upgradeconf":
                // The attribute value is an index into CSConstants.CARs_XML.
                LoadUpgradeConfig(n.Attributes[0].Value);
                break;
            case "graphics":
                // Each graphics child gives one entry, taken from its first attribute, in document
                // order.
                string[] imagesData= new string[n.ChildNodes.Count];
                int i = 0;
                foreach (XmlNode g in n.ChildNodes)
                {
                    imagesData[i++] = g.Attributes[0].Value;
                }
                graphics = new CarGraphics(imagesData);
                break;
            case "upgrades":
                upgrades = ParseUpgrades(n);
                break;
            case "sound":
                engine_sound = n.Attributes[0].Value;
                break;
            case "cost":
                int.TryParse(n.Attributes[0].Value, out price);
                // After a version change, a non-zero saved price (car not bought) is replaced by
                // the built-in XML's price, while a bought car keeps 0. For example, a saved 500
                // with a built-in 600 becomes 600, and a saved 0 stays 0.
                if(reset) {
                    if(price != 0) {
                        XmlDocument helper = new XmlDocument();
                        helper.LoadXml(XmlData_FromStr(xml_name));
                        XmlNode node = helper.SelectSingleNode("/carsettings/cost");
                        Debug.Log("asdasd " + node.Attributes[0].Value);
                        int.TryParse(node.Attributes[0].Value, out price);
                    }
                }
                break;
            case "physics":
                ParsePhysics(n);
                break;
                //CONFIG
            case "suspensionConf":
                // The attribute order is front Y, front X, rear Y, rear X, and each Vector2 is
                // built as (X, Y).
                suspensionSettings = new SuspensionSettings();
                float frontY, frontX, rearY, rearX;
                float.TryParse(n.Attributes[0].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out frontY);
                float.TryParse(n.Attributes[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out frontX);
                suspensionSettings.frontWheal = new Vector2(frontX, frontY);
                float.TryParse(n.Attributes[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out rearY);
                float.TryParse(n.Attributes[3].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out rearX);
                suspensionSettings.rearWheal = new Vector2(rearX, rearY);
                break;
            case "config":
                engineSettings = ParseConfig(n);
                break;
            }
        }
    }

    /// <summary>
    /// Charges the price only when the coins cover it, then sets the price to 0 and saves. The
    /// stored cost of 0 marks the car as owned on later loads and exempts it from the version
    /// reset.
    /// </summary>
    public bool BuyCar()
    {
        Debug.Log("try to buy car: " + xml_name);
        bool result = false;
        if(Player.Instance.Coins >= price) {
            Player.Instance.Coins -= price;
            price = 0;
            result = true;
            SaveUpgrades();
        }
        return result;
    }
    /// <summary>
    /// Maps a car file name to its built-in XML string. Any other name gives null.
    /// </summary>
    private string XmlData_FromStr(string xml)
    {
        string xmlText = null;
        switch (xml)
        {
        case "baracuda.xml":
            xmlText = CSConstants.BARACUDA_XML;
            break;
        case "swift.xml":
            xmlText = CSConstants.SWIFT_XML;
            break;
        case "cherokee.xml":
            xmlText = CSConstants.CHEROKEE_XML;
            break;
        case "evolution.xml":
            xmlText = CSConstants.EVO_XML;
            break;
                
        }
        return xmlText;
    }
    /// <summary>
    /// Returns the saved copy when the key exists. Otherwise it stores the default first, so later
    /// loads and SaveUpgrades use the same key.
    /// </summary>
    private string CheckSetting(string xml)
    {
        string xmlText = null;
        if (PlayerPrefs.HasKey(xml))
        {
            xmlText = PlayerPrefs.GetString(xml);
        }
        else
        {
            xmlText = XmlData_FromStr(xml);
            PlayerPrefs.SetString(xml, xmlText);
            PlayerPrefs.Save();
        }
        return xmlText;
    }
    /// <summary>
    /// Raises one category by a level and charges that level's cost. For example, at level 2 with 4
    /// entries, the cost of index 2 (level 3) is deducted, the level becomes 3, and 3 is returned.
    /// At the count it returns -1. The coin balance is checked by GarageButton, which disables the
    /// button when coins are short.
    /// </summary>
    public int AcceptUpgrade(UpgradeType type)
    {
        string upgradeStr = ConvertEnumTypeToString(type);
        List<CarUpgrade> targetUpgradeList = ListByUpgradeName(upgradeStr);
        int currentLevel = GetUpgradeLevel(type);

        if (currentLevel < targetUpgradeList.Count)
        {
            // Remove coins
            Player.Instance.Coins -= GetUpgradeByString(upgradeStr, currentLevel + 1).cost;
            // Update current level
            currentLevel++;
            upgrades[upgradeStr] = currentLevel;
            SaveUpgrades();
            // Return current level of upgrades
            return currentLevel;
        }
        return -1;
    }

    /// <summary>
    /// Copies every in-memory level and the price into the kept document, serialises the whole
    /// document, and overwrites the PlayerPrefs string under the car's name. A child of
    /// &lt;upgrades&gt; with no key in `upgrades` makes the indexer throw KeyNotFoundException.
    /// </summary>
    private void SaveUpgrades()
    {
        XmlNodeList upgradesNode = file.SelectSingleNode("/carsettings/upgrades").ChildNodes;
        for (int i = 0; i < upgradesNode.Count; i ++)
        {
            XmlNode current = upgradesNode[i];
            // Concatenating with string.Empty turns the int into its decimal text.
            current.Attributes[0].Value = string.Empty + upgrades[current.Name];
        }
        XmlNode costNode = file.SelectSingleNode("/carsettings/cost");
        costNode.Attributes[0].Value = string.Empty + price;
        StringWriter str = new StringWriter();
        XmlWriter xml = XmlWriter.Create(str);
        file.WriteTo(xml);
        xml.Flush();
        str.Flush();
        PlayerPrefs.SetString(xml_name, str.GetStringBuilder().ToString());
        PlayerPrefs.Save();
    }
   
    public int GetUpgradeLevel(UpgradeType type)
    {
        int currentLevel = upgrades[ConvertEnumTypeToString(type)];
        return currentLevel;
    }

    public bool IsUpgradeMaxedout(UpgradeType type)
    {
        int currentLevel = GetUpgradeLevel(type);
        int maxLevel = max_upgrades[ConvertEnumTypeToString(type)];
        // Compares with equality against the configured count. For example, 4 of 4 is maxed.
        return (currentLevel == maxLevel);
    }
        
    /// <summary>
    /// Returns the CSConstants key for the category, or null for an unlisted value. For
    /// AcceptUpgrade to find a list, these constants must equal the literals matched in
    /// ListByUpgradeName.
    /// </summary>
    private string ConvertEnumTypeToString(UpgradeType type)
    {
        string upgradeStr = null;
        switch (type)
        {
        case UpgradeType.kWheals:
            upgradeStr = CSConstants.WHEALS;
            break;
        case UpgradeType.kEngine:
            upgradeStr = CSConstants.ENGINE;
            break;
        case UpgradeType.kSuspension:
            upgradeStr = CSConstants.SUSPENSION;
            break;
        case UpgradeType.kTransmission:
            upgradeStr = CSConstants.TRANSMISSION;
            break;
        }
        return upgradeStr;
    }
    /// <summary>
    /// An unknown name is logged and gives null.
    /// </summary>
    private List<CarUpgrade> ListByUpgradeName(string name)
    {
        List<CarUpgrade> targetList = null;
        switch (name)
        {
        case "engine":
            targetList = engineUpgrades;
            break;
        case "suspension":
            targetList = suspensionUpgrades;
            break;
        case "transmission":
            targetList = transmissionUpgrades;
            break;
        case "wheals":
            targetList = whealsUpgrades;
            break;
        default:
            Debug.Log("CarSettings.cs cant found list: " + name);
            break;

        }
        return targetList;
    }
    /// <summary>
    /// Levels are 1-based, so GetEngineUpgrade(3) returns engineUpgrades[2]. Level 0, or a level
    /// above the list count, throws ArgumentOutOfRangeException.
    /// </summary>
    private CarUpgrade GetUpgradeByString(string upgr, int level) 
    {
        CarUpgrade target = null;
        level--;
        target = ListByUpgradeName(upgr)[level];
        return target;

    }

    public CarUpgrade GetEngineUpgrade( int level)
    {
        return GetUpgradeByString(CSConstants.ENGINE,  level);
    }
    public CarUpgrade GetSuspensionUpgrade( int level)
    {
        return GetUpgradeByString(CSConstants.SUSPENSION, level);
    }
    public CarUpgrade GetTransmissionUpgrade(int level)
    {
        return GetUpgradeByString(CSConstants.TRANSMISSION, level);
    }
    public CarUpgrade GetWhealsUpgrade( int level)
    {
        return GetUpgradeByString(CSConstants.WHEALS, level);
    }

    /// <summary>
    /// Each category's maximum is the number of its children in the config XML. A category missing
    /// from that XML gets neither a list nor a max entry.
    /// </summary>
    private void LoadUpgradeConfig(string fileIndex)
    {
        XmlDocument helper = new XmlDocument();
        helper.LoadXml(CSConstants.CARs_XML[ XmlConvert.ToInt32( fileIndex)]);
        XmlNodeList conf = helper.SelectSingleNode("/car").ChildNodes;
        max_upgrades = new Dictionary<string, int>();
        foreach (XmlNode n in conf)
        {
            switch (n.Name)
            {
            case "engine":
                engineUpgrades = GetUpgradeList(n);
                max_upgrades[n.Name] = engineUpgrades.Count;
                break;
            case "suspension":
                suspensionUpgrades = GetUpgradeList(n);
                max_upgrades[n.Name] = suspensionUpgrades.Count;
                break;
            case "transmission":
                transmissionUpgrades = GetUpgradeList(n);
                max_upgrades[n.Name] = transmissionUpgrades.Count;
                break;
            case "wheals":
                whealsUpgrades = GetUpgradeList(n);
                max_upgrades[n.Name] = whealsUpgrades.Count;
                break;
            }
        }
    }

    private List<CarUpgrade> GetUpgradeList(XmlNode node)
    {
        List<CarUpgrade> upgrades = new List<CarUpgrade>();
        foreach (XmlNode n in node.ChildNodes)
        {
            CarUpgrade upg = new CarUpgrade();
            // Attributes are read by position: level, cost, value. Lookups go by list index, not
            // by this level field.
            upg.level = XmlConvert.ToInt32(n.Attributes[0].Value);
            upg.cost = XmlConvert.ToInt32(n.Attributes[1].Value);
            upg.value = n.Attributes[2].Value;

            upgrades.Add(upg);
        }
        return upgrades;
    }
   
}
