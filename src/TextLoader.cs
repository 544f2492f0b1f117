/*
 * Holds the player-facing strings for the chosen language and fills them from an XML text
 * resource. loadLanguageData loads languages/<language> through Resources and parses it. For every
 * language element it visits each direct child, matches the child's tag name against a fixed list
 * and stores the child's first attribute value in the matching public field. Callers then read the
 * fields directly; TeleForklift and TelescopicCrane read their drive-vehicle labels this way.
 * Every field is null until a load supplies it.
 */
using System.Xml;
using UnityEngine;


public class TextLoader {
    /// <summary>
    /// World names, filled from the tags mountains, docks, city, snow, forest, hard, bonus and
    /// prem.
    /// </summary>
    public string WORLD_MOUNTAINS;
    public string WORLD_DOCKS;
    public string WORLD_CITY;
    public string WORLD_SNOWLAND;
    public string WORLD_FOREST;
    public string WORLD_HARDCORE;
    public string WORLD_BONUS;
    public string WORLD_PREMIUM;

    /// <summary>
    /// Vehicle names. Their XML tags are short forms that differ from the field names; for example,
    /// telefork fills VEHICLE_TELE_FORKLIFT and dozer fills VEHICLE_BULLDOZER. A field can be
    /// renamed without touching the XML, but a tag can only be renamed in both the XML and the
    /// matching case label.
    /// </summary>
    public string VEHICLE_BOAT;
    public string VEHICLE_CEMENT_TRUCK;
    public string VEHICLE_CONTAINER_STACKER;
    public string VEHICLE_CONTAINER_TRUCK;
    public string VEHICLE_EXCAVATOR;
    public string VEHICLE_FIRE_TRUCK;
    public string VEHICLE_FORKLIFT;
    public string VEHICLE_HELICOPTER;
    public string VEHICLE_HYDRAULIC_BRAKER;
    public string VEHICLE_PICKUP;
    public string VEHICLE_ROLLER;
    public string VEHICLE_SELF_LOADER;
    public string VEHICLE_SKID_LOADER;
    public string VEHICLE_TELE_FORKLIFT;
    public string VEHICLE_TELE_CRANE;
    public string VEHICLE_TIPPER;
    public string VEHICLE_TOWER_CRANE;
    public string VEHICLE_TOW_TRUCK;
    public string VEHICLE_TRUCK;
    public string VEHICLE_WRECKING_CRANE;
    public string VEHICLE_DUMP_TRUCK;
    public string VEHICLE_TRASH_TRUCK;
    public string VEHICLE_TRAILER;
    public string VEHICLE_BULLDOZER;

    /// <summary>
    /// Filled from the tags loadDump, loadPickup, loadSelf, loadTipper and loadTrash.
    /// </summary>
    public string LOAD_ON_DUMP_TRUCK;
    public string LOAD_ON_PICKUP;
    public string LOAD_ON_SELF_LOADER;
    public string LOAD_ON_TIPPER;
    public string LOAD_ON_TRASH_TRUCK;

    /// <summary>
    /// Objective texts, each with its own camel-case tag such as tarmacRolling, or hole for
    /// OBJECTIVE_FILL_THE_HOLE.
    /// </summary>
    public string OBJECTIVE_CONNECT_TRAILER;
    public string OBJECTIVE_DESTROY_BRICK;
    public string OBJECTIVE_PLACE_OBJECT;
    public string OBJECTIVE_POUR_CEMENT;
    public string OBJECTIVE_TARMAC_ROLLING;
    public string OBJECTIVE_EXTINGUISH_FIRES;
    public string OBJECTIVE_EMPTY_BINS;
    public string OBJECTIVE_FILL_THE_HOLE;

    /// <summary>
    /// Menu, popup and button texts. Many take tags unlike their names; for example,
    /// SELECT_LANGUAGE comes from selectlan, INFO_VERSION from ver and CONTROLLERS_SETTINGS from
    /// setting.
    /// </summary>
    public string LEVEL_WORLD_COMPLETED;
    public string LEVEL_COMPLETED;
    public string LEVEL_FAILED;
    public string LEVEL_PAUSED;
    public string SELECT_LANGUAGE;
    public string CONTROLLERS_SETTINGS;
    public string CONTROLLERS_SAVED;
    public string CONTROLLERS_DEFAULT;
    public string CLOSE_BUTTON;
    public string INFO_VERSION;
    public string INFO_PRODUCTION;
    public string INFO_DESIGN;
    public string INFO_BONUS;
    public string SKIP_LEVEL;
    public string RATING_RATE;
    public string RATING_TEXT;
    public string RATING_LATER;
    public string BONUS_LIKE_FB_INFO;
    public string BONUS_WATCH_ADD_INFO;

    public string BONUS_WATCH;
    public string BONUS_LIKE;
    public string EXIT_TEXT;
    public string BUTTON_EXIT;
    public string BUTTON_RATE;
    public string BUTTON_CONTINUE;

    /// <summary>
    /// A second load overwrites only the fields whose tags appear in the new file. Fields missing
    /// from it keep the previous language's text, or stay null on a first load. Tag matching is
    /// exact and case-sensitive, and a tag that appears twice ends with its last value.
    /// </summary>
    public void loadLanguageData(string language) {
        var document = new XmlDocument();
        // With no resolver, XmlDocument does not fetch any external DTD or entity the file refers
        // to, so parsing depends only on the resource's text.
        document.XmlResolver = null;
        // The path is relative to a Resources folder; for example, language "en" loads
        // languages/en. If the resource is missing or is not a TextAsset, the as cast gives null
        // and reading .text on the next line throws NullReferenceException.
        var xmlData = Resources.Load("languages/" + language) as TextAsset;
        // If the text is not well-formed XML, LoadXml throws XmlException before any field is
        // assigned, so the fields keep their earlier values.
        document.LoadXml(xmlData.text);
        // GetElementsByTagName finds language elements at any depth. If there are several, they
        // are read in document order and later values overwrite earlier ones for the same tag.
        foreach (XmlNode node in document.GetElementsByTagName("language")) {
            // Only direct children are checked. Text and comment children have names starting with
            // '#', so they match no case and are skipped, as are unknown tags.
            foreach (XmlNode child in node.ChildNodes) {
                // Each case reads Attributes[0], which is the first attribute whatever its name,
                // and InnerText is that attribute's value. Text written inside the element instead
                // of in an attribute is not used.
                switch (child.Name) {
                    // The world tags snow, hard and prem differ from the fields they fill:
                    // WORLD_SNOWLAND, WORLD_HARDCORE and WORLD_PREMIUM.
                    case "mountains":
                        WORLD_MOUNTAINS = child.Attributes[0].InnerText;
                        break;
                    case "docks":
                        WORLD_DOCKS = child.Attributes[0].InnerText;
                        break;
                    case "city":
                        WORLD_CITY = child.Attributes[0].InnerText;
                        break;
                    case "snow":
                        WORLD_SNOWLAND = child.Attributes[0].InnerText;
                        break;
                    case "forest":
                        WORLD_FOREST = child.Attributes[0].InnerText;
                        break;
                    case "hard":
                        WORLD_HARDCORE = child.Attributes[0].InnerText;
                        break;
                    case "bonus":
                        WORLD_BONUS = child.Attributes[0].InnerText;
                        break;
                    case "prem":
                        WORLD_PREMIUM = child.Attributes[0].InnerText;
                        break;
                    // setting menu texts
                    case "setting":
                        CONTROLLERS_SETTINGS = child.Attributes[0].InnerText;
                        break;
                    case "saved":
                        CONTROLLERS_SAVED = child.Attributes[0].InnerText;
                        break;
                    // "default" here is a string case label for a tag named default, not the
                    // switch's default branch. Unknown tags still fall through with no action.
                    case "default":
                        CONTROLLERS_DEFAULT = child.Attributes[0].InnerText;
                        break;
                    case "close":
                        CLOSE_BUTTON = child.Attributes[0].InnerText;
                        break;
                    case "selectlan":
                        SELECT_LANGUAGE = child.Attributes[0].InnerText;
                        break;
                    case "ver":
                        // The ver, prod and des tags fill the INFO_ texts.
                        INFO_VERSION = child.Attributes[0].InnerText;
                        break;
                    case "prod":
                        INFO_PRODUCTION = child.Attributes[0].InnerText;
                        break;
                    case "des":
                        INFO_DESIGN = child.Attributes[0].InnerText;
                        break;
                    // bonus menu
                    case "infoBonus":
                        INFO_BONUS = child.Attributes[0].InnerText;
                        break;
                    // bonusLike and like are different tags: bonusLike fills BONUS_LIKE_FB_INFO
                    // and like fills BONUS_LIKE. bonusWatch and watch split the same way.
                    case "bonusLike":
                        BONUS_LIKE_FB_INFO = child.Attributes[0].InnerText;
                        break;
                    case "bonusWatch":
                        BONUS_WATCH_ADD_INFO = child.Attributes[0].InnerText;
                        break;
                    case "watch":
                        BONUS_WATCH = child.Attributes[0].InnerText;
                        break;
                    case "like":
                        BONUS_LIKE = child.Attributes[0].InnerText;
                        break;
                    // skip is listed with the bonus-menu tags but fills SKIP_LEVEL.
                    case "skip":
                        SKIP_LEVEL = child.Attributes[0].InnerText;
                        break;
                    // exit menu
                    case "exit":
                        // exit and exitBut are separate tags. Whole-string matching keeps one from
                        // catching the other.
                        EXIT_TEXT = child.Attributes[0].InnerText;
                        break;
                    case "exitBut":
                        BUTTON_EXIT = child.Attributes[0].InnerText;
                        break;
                    case "rateBut":
                        BUTTON_RATE = child.Attributes[0].InnerText;
                        break;
                    case "contBut":
                        BUTTON_CONTINUE = child.Attributes[0].InnerText;
                        break;
                    // rating popup
                    case "ratingText":
                        // ratingText, ratingRate and ratingLater fill the three rating popup
                        // texts.
                        RATING_TEXT = child.Attributes[0].InnerText;
                        break;
                    case "ratingRate":
                        RATING_RATE = child.Attributes[0].InnerText;
                        break;
                    case "ratingLater":
                        RATING_LATER = child.Attributes[0].InnerText;
                        break;
                    // level finish popup text
                    case "worldCom":
                        // worldCom fills LEVEL_WORLD_COMPLETED and complete fills LEVEL_COMPLETED,
                        // so both texts can differ for the same language.
                        LEVEL_WORLD_COMPLETED = child.Attributes[0].InnerText;
                        break;
                    case "complete":
                        LEVEL_COMPLETED = child.Attributes[0].InnerText;
                        break;
                    case "failed":
                        LEVEL_FAILED = child.Attributes[0].InnerText;
                        break;
                    // level paused popup text
                    case "paused":
                        LEVEL_PAUSED = child.Attributes[0].InnerText;
                        break;
                    // vehicles text
                    case "boat":
                        // Some vehicle tags share prefixes with others: tow and tower, truck and
                        // contruck, dump and loadDump, trash and loadTrash, self and loadSelf.
                        // Each still fills only its own field, because case labels compare whole
                        // strings.
                        VEHICLE_BOAT = child.Attributes[0].InnerText;
                        break;
                    case "cement":
                        VEHICLE_CEMENT_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "stacker":
                        VEHICLE_CONTAINER_STACKER = child.Attributes[0].InnerText;
                        break;
                    case "contruck":
                        VEHICLE_CONTAINER_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "excavator":
                        VEHICLE_EXCAVATOR = child.Attributes[0].InnerText;
                        break;
                    case "firetruck":
                        VEHICLE_FIRE_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "forklift":
                        // forklift fills VEHICLE_FORKLIFT and telefork fills
                        // VEHICLE_TELE_FORKLIFT; the two have their own labels.
                        VEHICLE_FORKLIFT = child.Attributes[0].InnerText;
                        break;
                    case "heli":
                        VEHICLE_HELICOPTER = child.Attributes[0].InnerText;
                        break;
                    case "braker":
                        VEHICLE_HYDRAULIC_BRAKER = child.Attributes[0].InnerText;
                        break;
                    case "pickup":
                        VEHICLE_PICKUP = child.Attributes[0].InnerText;
                        break;
                    case "roller":
                        VEHICLE_ROLLER = child.Attributes[0].InnerText;
                        break;
                    case "self":
                        VEHICLE_SELF_LOADER = child.Attributes[0].InnerText;
                        break;
                    case "skid":
                        VEHICLE_SKID_LOADER = child.Attributes[0].InnerText;
                        break;
                    case "telefork":
                        // TeleForklift reads this field in getDriveVehicleString, so its text must
                        // be present in every language file.
                        VEHICLE_TELE_FORKLIFT = child.Attributes[0].InnerText;
                        break;
                    case "telecrane":
                        // TelescopicCrane reads this field in getDriveVehicleString.
                        VEHICLE_TELE_CRANE = child.Attributes[0].InnerText;
                        break;
                    case "tipper":
                        VEHICLE_TIPPER = child.Attributes[0].InnerText;
                        break;
                    case "tower":
                        VEHICLE_TOWER_CRANE = child.Attributes[0].InnerText;
                        break;
                    case "tow":
                        VEHICLE_TOW_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "truck":
                        VEHICLE_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "wrecking":
                        VEHICLE_WRECKING_CRANE = child.Attributes[0].InnerText;
                        break;
                    case "dump":
                        VEHICLE_DUMP_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "trash":
                        VEHICLE_TRASH_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "trailer":
                        // trailer fills the vehicle name; the objective text comes from
                        // connTrailer instead.
                        VEHICLE_TRAILER = child.Attributes[0].InnerText;
                        break;
                    case "dozer":
                        VEHICLE_BULLDOZER = child.Attributes[0].InnerText;
                        break;
                    //loading vehicle info
                    case "loadDump":
                        // Each load tag combines the load prefix with a vehicle's short tag, and
                        // fills the matching LOAD_ON_ field.
                        LOAD_ON_DUMP_TRUCK = child.Attributes[0].InnerText;
                        break;
                    case "loadPickup":
                        LOAD_ON_PICKUP = child.Attributes[0].InnerText;
                        break;
                    case "loadSelf":
                        LOAD_ON_SELF_LOADER = child.Attributes[0].InnerText;
                        break;
                    case "loadTipper":
                        LOAD_ON_TIPPER = child.Attributes[0].InnerText;
                        break;
                    case "loadTrash":
                        LOAD_ON_TRASH_TRUCK = child.Attributes[0].InnerText;
                        break;
                    // objectives text
                    case "connTrailer":
                        // Objective tags fill OBJECTIVE_ fields. For example, extinFires fills
                        // OBJECTIVE_EXTINGUISH_FIRES and bins fills OBJECTIVE_EMPTY_BINS.
                        OBJECTIVE_CONNECT_TRAILER = child.Attributes[0].InnerText;
                        break;
                    case "destroyBrick":
                        OBJECTIVE_DESTROY_BRICK = child.Attributes[0].InnerText;
                        break;
                    case "placeObj":
                        OBJECTIVE_PLACE_OBJECT = child.Attributes[0].InnerText;
                        break;
                    case "pourCement":
                        OBJECTIVE_POUR_CEMENT = child.Attributes[0].InnerText;
                        break;
                    case "tarmacRolling":
                        OBJECTIVE_TARMAC_ROLLING = child.Attributes[0].InnerText;
                        break;
                    case "extinFires":
                        OBJECTIVE_EXTINGUISH_FIRES = child.Attributes[0].InnerText;
                        break;
                    case "bins":
                        OBJECTIVE_EMPTY_BINS = child.Attributes[0].InnerText;
                        break;
                    case "hole":
                        OBJECTIVE_FILL_THE_HOLE = child.Attributes[0].InnerText;
                        break;
                }
            }
        }
    }
}
