/*
 * Holds the game's built-in data as constant strings: four car definitions, each an XML document,
 * and CARs_XML, an array of four upgrade tables. Each car string gives a name, cost,
 * upgrade-config number, suspension points, sprite names, engine sound, collider outline with
 * physics points, starting upgrade levels, and an engine config. Each upgrade table lists numbered
 * levels, each with a cost and a value, for engine, suspension, wheals and transmission. The first
 * three tables stop at level 4; the last goes to level 10 for engine, suspension and wheals and to
 * 3 for transmission. SuspensionSettings and CarGraphics carry the parts CarBehavior applies to
 * joints, colliders and sprites.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;





/// <summary>
/// Has only static readonly fields and no instance members, so code reaches its data through the
/// type name.
/// </summary>
public struct CSConstants {
    
    public static readonly float XML_VERSION = 1.1f;

    public static readonly string PLAYER_CAR = "player_car";

    public static readonly string COINS = "coins";

    /// <summary>
    /// These four names are also the category element names in every CARs_XML table and the
    /// children of each car's upgrades element. The values take the forms CarBehavior.Start and
    /// Gear parse: engine, suspension and wheals hold one float each, and transmission holds a
    /// semicolon-separated list that Gear turns into one ratio per gear. For example,
    /// "1.5;0.9;0.5;0.2" gives four gears. "1.0; 0.5" still yields 1.0 and 0.5, because
    /// NumberStyles.Float allows leading white space.
    /// </summary>
    public static readonly String WHEALS = "wheals";
    public static readonly String ENGINE = "engine";
    public static readonly String TRANSMISSION = "transmission";
    public static readonly String SUSPENSION = "suspension";

    
    /// <summary>
    /// Layout shared by the car strings. suspensionConf holds two x,y pairs, and graphics holds
    /// three sprite names in the order body, tire, brakedisks, the order CarGraphics takes. The
    /// physics value lists collider outline points as x,y pairs separated by '|', alongside
    /// centerOfMass, trailerConAnchor and whealRadius attributes. Padding spaces appear inside
    /// several values. Worked example: a whealRadius of 0.66 means a circumference of 2π × 0.66 ≈
    /// 4.15, so GroundMotor.GetSpeed at a wheel speed of 360 returns 4.15 × 360 / 60 ≈ 24.9.
    /// </summary>
    public static readonly string BARACUDA_XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                                 "<carsettings>" + 
                                                 "<name value=\"Baracuda\" />" + 
                                                 "<cost value=\"3000\" />" + 
                                                 "<upgradeconf file=\"0\" />" +
                                                 " <suspensionConf y1=\"-1.1\" x1=\"2.5\" y2=\"-1.1\" x2=\"-2.35\"/>" +
                                                 "<graphics>" +
                                                    "<body value=\"Car_1\"/>" +
                                                    "<tire value=\"tire_1\"/>" + 
                                                    "<brakedisks value=\"brake-discs_1\"/>" +
                                                "</graphics>" +
                                                "<sound value=\"engine_cuda\"/>" +
                                                "<physics value=\" 3.66207,-0.8005139| 4.027946,-0.5677455| 4.018046,-0.4578024| 3.929043,-0.3841878| 3.966092,0.1720793| 3.403213,0.3429434| 2.588066,0.446144| 2.027355,0.4975203| 1.340731,0.4806187| 0.5938251,0.9724891| -1.426779,0.9623858| -2.589195,0.4210818| -3.519406,0.2123152| -3.69926,0.1953892| -4.03,0.3| -3.898732,-0.3408917| -3.990408,-0.4484752| -3.819689,-0.5690831| -3.78,-0.71| -3.50342,-0.8379529| -3.068723,-0.8832284| -2.813278,-0.3408618| -1.925172,-0.2779225| -1.629289,-0.9379755| 1.783555,-0.9554889| 2.055712,-0.3327355| 2.975255,-0.3208528| 3.223211,-0.8940393| 3.460684,-0.900746\"  centerOfMass=\"-0.1,-0.1 \"  trailerConAnchor=\"-3.8,-0.47\"  whealRadius=\"0.66\" />" +
                                                "<upgrades>" +
                                                "<engine lvl=\"1\" />" +
                                                "<suspension lvl=\"1\" />" +
                                                "<wheals lvl=\"1\" />" +
                                                "<transmission lvl=\"1\" />" + 
                                                "</upgrades>" +
                                                "<config>" +
                                                "<redline value=\"6500\" />" +
                                                "<maxHP_OPHM value=\"5200\" />" +
                                                "<whealsdrive value=\"rwd\" />" +
                                                "</config>" +
                                                "</carsettings>";

    /// <summary>
    /// Differs from the first string in element order (sound comes after physics), in cost 0,
    /// upgradeconf file 1, fwd drive, and a redline of 6800 over a maxHP_OPHM of 5500. On
    /// GroundMotor's curve, x = 6800 / 5500 ≈ 1.236 gives x + x² − x³ ≈ 1.236 + 1.528 − 1.888 ≈
    /// 0.88 of maximum HP, so power has already passed its peak before the redline.
    /// </summary>
    public static readonly string SWIFT_XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                               "<carsettings>" +
                                               "<name value=\"Swift\" />" +
                                               "<cost value=\"0\" />" +
                                               "<upgradeconf file=\"1\" />" +
                                               " <suspensionConf y1=\"-1.09\" x1=\"2.21\" y2=\"-1.25\" x2=\"-2.25\"/>" +
                                               "<graphics>" +
                                                    "<body value=\"Car_3_2\"/>" +
                                                    "<tire value=\"tire_3\"/>" +
                                                    "<brakedisks value=\"brake-discs_3\"/>" +
                                               "</graphics>" +
                                               "<physics value=\" 1.349282,-1.167344| 1.619653,-0.4713696| 2.163533,-0.297599| 3.051157,-0.4297376| 3.226531,-0.9932263| 3.426553,-0.8948627| 3.478702,-0.7973539| 3.372268,-0.5857607| 3.415043,-0.3516725| 3.18537,-0.00447932| 2.570471,0.2277976| 1.776141,0.395005| 0.4242065,0.9693357| -0.7017766,1.159436| -2.076468,1.1431| -3.23,0.91| -3.104659,0.7094916| -3.401068,0.2936171| -3.319909,0.1047945| -3.42,-0.16| -3.48,-0.21| -3.5,-0.27| -3.5,-0.58| -3.49,-0.63| -3.309959,-0.9159333| -3.110784,-1.103687| -2.995509,-1.114307| -2.835041,-0.5968201| -2.372006,-0.3525946| -1.65185,-0.6023305| -1.418171,-1.137492\"  centerOfMass=\"0.0,-0.1 \"  trailerConAnchor=\"-3.31,-0.73\"  whealRadius=\"0.66\" />" + 
                                               "<sound value=\"engine_swift\"/>" +
                                               "<upgrades>" +
                                                    "<engine lvl=\"1\" />" +
                                                    "<suspension lvl=\"1\" />" +
                                                    "<wheals lvl=\"1\" />" +
                                                    "<transmission lvl=\"1\" />" + 
                                               "</upgrades>" + 
                                               "<config>" +
                                                    "<redline value=\"6800\" />" +
                                                    "<maxHP_OPHM value=\"5500\" />" +
                                                    "<whealsdrive value=\"fwd\" />" +
                                               "</config>" +
                
                                               "</carsettings>";

    /// <summary>
    /// Uses larger wheels with whealRadius 0.81: a circumference of 2π × 0.81 ≈ 5.09 against ≈ 4.15
    /// for 0.66. At the same wheel speed, GroundMotor.GetSpeed therefore reports about 23% more.
    /// Its physics pairs are written without spaces, and its redline of 5600 is the lowest of the
    /// four.
    /// </summary>
    public static readonly string CHEROKEE_XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                                  "<carsettings>" +
                                                  "<name value=\"Cherokee\" />" +
                                                  "<cost value=\"6000\" />" +
                                                  "<upgradeconf file=\"2\" />" +
                                                  " <suspensionConf y1=\"-1.3\" x1=\"2.81\" y2=\"-1.5\" x2=\"-2.1\"/>" +
                                                  "<graphics>" +
                                                    "<body value=\"Car_2\"/>" +
                                                    "<tire value=\"tire_2\"/>" +
                                                    "<brakedisks value=\"brake-discs_2\"/>" +
                                                "</graphics>" +
                                                "<physics value=\"1.4,-1.3|2.1,-0.3|3.3,-0.3|3.6,-0.8|3.8,-0.8|3.9,-0.5|3.5,0.0|3.4,0.3|3.1,0.3|2.5,0.4|1.2,0.5|1.0,0.6|0.6,1.2|0.4,1.4|0.3,1.5|0.1,1.4|-0.8,1.5|-1.5,1.5|-3.1,1.5|-3.3,0.9|-3.8,0.8|-3.9,-0.6|-3.6,-1.2|-3.2,-1.2|-2.7,-0.3|-1.5,-0.3|-0.8,-1.3\"  centerOfMass=\"0.0,-0.2 \" trailerConAnchor=\"-3.69,-1.08\"  whealRadius=\"0.81\" />" +
                                                "<sound value=\"engine_cherokee\"/>" +
                                                  "<upgrades>" +
                                                    "<engine lvl=\"1\" />" +
                                                    "<suspension lvl=\"1\" />" +
                                                    "<wheals lvl=\"1\" />" +
                                                    "<transmission lvl=\"1\" />" + 
                                                 "</upgrades>" +
                                               "<config>" +
                                                    "<redline value=\"5600\" />" +
                                                    "<maxHP_OPHM value=\"5000\" />" +
                                                    "<whealsdrive value=\"awd\" />" +
                                               "</config>" +
                
                                               "</carsettings>";


    /// <summary>
    /// Shares upgradeconf file 2 and awd drive with the previous string, and has the same
    /// trailerConAnchor as the first one. Its maxHP_OPHM of 6000 lies closest to its redline: x =
    /// 6500 / 6000 ≈ 1.083 gives 1.083 + 1.174 − 1.271 ≈ 0.99 of maximum HP.
    /// </summary>
    public static readonly string EVO_XML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                                  "<carsettings>" +
                                                  "<name value=\"Evolution\" />" +
                                                  "<cost value=\"12000\" />" +
                                                  "<upgradeconf file=\"2\" />" +
                                                  " <suspensionConf y1=\"-1.15\" x1=\"2.39\" y2=\"-1.2\" x2=\"-2.13\"/>" +
                                                  "<graphics>" +
                                                    "<body value=\"Car_4\"/>" +
                                                    "<tire value=\"tire_4\"/>" +
                                                    "<brakedisks value=\"brake-discs_4\"/>" +
                                                "</graphics>" +
                                                "<physics value=\"3.8,-0.5|3.6,-0.1|3.6,0.0|2.0,0.2|0.6,1.0|-1.4,1.1|-2.6,0.4|-3.0,0.5|-3.2,1.0|-3.4,1.0|-3.5,1.0|-3.7,1.0|-3.6,0.4|-3.8,0.2|-3.8,-0.9|-3.7,-1.0|-2.9,-1.0|-2.5,-0.3|-1.8,-0.3|-1.4,-1.0|1.7,-1.0|2.0,-0.3|2.9,-0.3|3.1,-1.0|3.5,-1.1|3.7,-1.1|3.8,-1.0\"  centerOfMass=\"0.0,-0.2 \" trailerConAnchor=\"-3.8,-0.47\"  whealRadius=\"0.66\" />" +
                                                "<sound value=\"engine_evo\"/>" +
                                                  "<upgrades>" +
                                                    "<engine lvl=\"1\" />" +
                                                    "<suspension lvl=\"1\" />" +
                                                    "<wheals lvl=\"1\" />" +
                                                    "<transmission lvl=\"1\" />" + 
                                                 "</upgrades>" +
                                               "<config>" +
                                                    "<redline value=\"6500\" />" +
                                                    "<maxHP_OPHM value=\"6000\" />" +
                                                    "<whealsdrive value=\"awd\" />" +
                                               "</config>" +
                
                                               "</carsettings>";

    //Indexed by file name
    public static readonly string[] CARs_XML = new string[] { 
        "<?xml version=\"1.0\" encoding=\"utf-8\"?>" 
        + " <car>"
            + " <engine>"
                +  " <levels level=\"1\" cost=\"0\" value=\"120\" />"
                +  " <levels level=\"2\" cost=\"300\" value=\"200\" />"
               +   " <levels level=\"3\" cost=\"600\" value=\"250\" />"
                + " <levels level=\"4\" cost=\"950\" value=\"300\" />"
            + " </engine>"
        + 
            " <suspension>"
               + " <levels level=\"1\" cost=\"0\" value=\"0.8\" />"
               + " <levels level=\"2\" cost=\"150\" value=\"0.75\" />"
                +" <levels level=\"3\" cost=\"300\" value=\"0.7\" />"
                +" <levels level=\"4\" cost=\"500\" value=\"0.65\" />"
            + " </suspension>"
        + 
            " <wheals>"
                +" <levels level=\"1\" cost=\"0\" value=\"0.5\" />"
                +" <levels level=\"2\" cost=\"120\" value=\"0.6\" />"
               + " <levels level=\"3\" cost=\"180\" value=\"0.7\" />"
               + " <levels level=\"4\" cost=\"290\" value=\"1\" />"
            + " </wheals>"

            + " <transmission>"
                + " <levels level=\"1\" cost=\"600\" value=\"1.0; 0.5\" />"
                + " <levels level=\"2\" cost=\"800\" value=\"1.2;0.6\" />"
               + " <levels level=\"3\" cost=\"1400\" value=\"1.5;0.8;0.3\"/>"
                + " <levels level=\"4\" cost=\"1700\" value=\"1.5;0.9;0.5;0.2\"/>"
            + " </transmission>" +
        "</car>",

        "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
        + "<car>"
            + " <engine>"
                +  " <levels level=\"1\" cost=\"100\" value=\"80\" />"
                +  " <levels level=\"2\" cost=\"200\" value=\"90\" />"
               +   " <levels level=\"3\" cost=\"450\" value=\"100\" />"
                + " <levels level=\"4\" cost=\"700\" value=\"120\" />"
            + " </engine>"
        + 
            " <suspension>"
               + " <levels level=\"1\" cost=\"50\" value=\"1\" />"
               + " <levels level=\"2\" cost=\"100\" value=\"0.9\" />"
                +" <levels level=\"3\" cost=\"190\" value=\"0.8\" />"
                +" <levels level=\"4\" cost=\"300\" value=\"0.7\" />"
            + " </suspension>"
        + 
            " <wheals>"
                +" <levels level=\"1\" cost=\"20\" value=\"0.5\" />"
                +" <levels level=\"2\" cost=\"60\" value=\"1\" />"
               + " <levels level=\"3\" cost=\"120\" value=\"1.5\" />"
               + " <levels level=\"4\" cost=\"200\" value=\"2\" />"
            + " </wheals>"

            + " <transmission>"
                + " <levels level=\"1\" cost=\"500\" value=\"1.1; 0.6\" />"
                + " <levels level=\"2\" cost=\"750\" value=\"1.2;0.6\" />"
               + " <levels level=\"3\" cost=\"1000\" value=\"1.3;0.7;0.5\"/>"
                + " <levels level=\"4\" cost=\"1250\" value=\"1.5;0.8;0.6;0.2\"/>"
            + " </transmission>" +
        "</car>",

          "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
        + "<car>"
            + " <engine>"
                +  " <levels level=\"1\" cost=\"300\" value=\"200\" />"
                +  " <levels level=\"2\" cost=\"600\" value=\"250\" />"
               +   " <levels level=\"3\" cost=\"1200\" value=\"310\" />"
                + " <levels level=\"4\" cost=\"1500\" value=\"380\" />"
            + " </engine>"
            + " <suspension>"
               + " <levels level=\"1\" cost=\"80\" value=\"0.8\" />"
               + " <levels level=\"2\" cost=\"240\" value=\"0.75\" />"
                +" <levels level=\"3\" cost=\"480\" value=\"0.7\" />"
                +" <levels level=\"4\" cost=\"800\" value=\"0.6\" />"
            + " </suspension>"
            + " <wheals>"
                +" <levels level=\"1\" cost=\"50\" value=\"1\" />"
                +" <levels level=\"2\" cost=\"200\" value=\"1.3\" />"
               + " <levels level=\"3\" cost=\"480\" value=\"1.8\" />"
               + " <levels level=\"4\" cost=\"790\" value=\"2.5\" />"
            + " </wheals>"
            + " <transmission>"
                + " <levels level=\"1\" cost=\"1000\" value=\"0.7; 0.4\" />"
                + " <levels level=\"2\" cost=\"900\" value=\"0.8;0.5\" />"
               + " <levels level=\"3\" cost=\"1130\" value=\"1.0;0.7;0.5\"/>"
                + " <levels level=\"4\" cost=\"1450\" value=\"1.5;1.0;0.7;0.2\"/>"
            + " </transmission>" 
        + "</car>",

            "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
        + "<car>"
            + " <engine>"
                +  " <levels level=\"1\" cost=\"300\" value=\"200\" />"
                +  " <levels level=\"2\" cost=\"900\" value=\"220\" />"
               +   " <levels level=\"3\" cost=\"1800\" value=\"240\" />"
                + " <levels level=\"4\" cost=\"3000\" value=\"270\" />"
                + " <levels level=\"5\" cost=\"4500\" value=\"300\" />"
                + " <levels level=\"6\" cost=\"6300\" value=\"340\" />"
                + " <levels level=\"7\" cost=\"8400\" value=\"380\" />"
                + " <levels level=\"8\" cost=\"10800\" value=\"430\" />"
               + " <levels level=\"9\" cost=\"13500\" value=\"470\" />"
                + " <levels level=\"10\" cost=\"16500\" value=\"520\" />"
            + " </engine>"
            + " <suspension>"
               + " <levels level=\"1\" cost=\"80\" value=\"0.8\" />"
               + " <levels level=\"2\" cost=\"240\" value=\"0.75\" />"
                +" <levels level=\"3\" cost=\"480\" value=\"0.7\" />"
                +" <levels level=\"4\" cost=\"800\" value=\"0.6\" />"
                +" <levels level=\"5\" cost=\"1200\" value=\"0.6\" />"
                +" <levels level=\"6\" cost=\"1680\" value=\"0.4\" />"
                +" <levels level=\"7\" cost=\"2240\" value=\"0.3\" />"
                +" <levels level=\"8\" cost=\"2880\" value=\"0.2\" />"
                +" <levels level=\"9\" cost=\"3600\" value=\"0.15\" />"
                +" <levels level=\"10\" cost=\"4400\" value=\"0.1\" />"
            + " </suspension>"
            + " <wheals>"
                +" <levels level=\"1\" cost=\"50\" value=\"0.5\" />"
                +" <levels level=\"2\" cost=\"150\" value=\"1\" />"
               + " <levels level=\"3\" cost=\"300\" value=\"1.5\" />"
               + " <levels level=\"4\" cost=\"500\" value=\"2\" />"
                + " <levels level=\"5\" cost=\"750\" value=\"2.5\" />"
                + " <levels level=\"6\" cost=\"1050\" value=\"3\" />"
                + " <levels level=\"7\" cost=\"1400\" value=\"3.5\" />"
                + " <levels level=\"8\" cost=\"1800\" value=\"4\" />"
                + " <levels level=\"9\" cost=\"2250\" value=\"4.5\" />"
                + " <levels level=\"10\" cost=\"2750\" value=\"5\" />"
            + " </wheals>"
            + " <transmission>"
                + " <levels level=\"1\" cost=\"1000\" value=\"2.0; 1.0\" />"
                + " <levels level=\"2\" cost=\"1800\" value=\"2.5;1.0;0.3\" />"
               + " <levels level=\"3\" cost=\"3000\" value=\"3.0;2.0;1.1;0.8\"/>"
            + " </transmission>" 
        + "</car>" 


};
    
}

/// <summary>
/// Wheel placement that CarBehavior.Start applies: rearWheal and frontWheal become the two
/// WheelJoint2D anchors. whealRadius becomes the radius of both tyres' CircleCollider2D, which
/// GroundMotor later reads to compute the wheel circumference.
/// </summary>
public class SuspensionSettings {
    public Vector2 frontWheal;
    public Vector2 rearWheal;
    public float whealRadius;
}

/// <summary>
/// Three sprite names. LoadGraphics prefixes each with "Sprites/" and gives body to the car, disks
/// to children 0 and 1, and tire to children 2 and 3.
/// </summary>
public class CarGraphics {
    public string body;
    public string tire;
    public string disks;

    public CarGraphics(string[] arr) {
        // Any length other than three is only logged, not rejected. Extra elements are ignored,
        // fewer than three make the indexing below throw IndexOutOfRangeException, and a null
        // array throws at arr.Length.
        if (arr.Length < 3 || arr.Length > 3) {
            Debug.Log("Arr damaged" + arr);
        }
        body = arr[0];
        tire = arr[1];
        disks = arr[2];
    }
}
