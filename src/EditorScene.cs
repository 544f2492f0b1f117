/*
 * On start, selects the "temp" level and sets the background world id from temp.xml in persistent
 * data, then loads scene index 2. worldID is set before the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;
using System.IO;

public class EditorScene : MonoBehaviour
{

    GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        gameManager = GameManager.getInstance;
        gameManager.levelToLoad = "temp";
        loadBackgroundID();
        SceneManager.LoadScene(2);
    }

    void loadBackgroundID()
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external resources referenced by the XML are not fetched during
        // parsing.
        xmlDoc.XmlResolver = null;
        string xmlString = File.ReadAllText(Application.persistentDataPath + "/temp.xml");

        xmlDoc.LoadXml(xmlString);
        foreach (XmlNode unit in xmlDoc.GetElementsByTagName("level"))
        {
            foreach (XmlNode childSettings in unit.ChildNodes)
            {
                if (childSettings.Name == "bg")
                {
                    // Reads the first attribute of each bg element. If there are several, the last
                    // one wins; int.Parse throws on non-numeric text.
                    gameManager.worldID = int.Parse(childSettings.Attributes[0].InnerText);
                }
            }
        }
    }
}
