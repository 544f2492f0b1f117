/*
 * Keeps the level editor's list of objectives, each numbered by its position, and turns them into
 * XML lines for saving. registerObjective appends a new objective and makes it the one being
 * edited, after hiding the previous one's helpers; clear empties everything. Each
 * RegisteredObjective is set up by one setup method, which stores its type, its name and only the
 * fields that type uses. generateXMLLine then writes a single tag with a numeric type code and the
 * editor IDs of its vehicle or objects, or a position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EditorManager {

    /// <summary>
    /// Mirrors the number of registered objectives and supplies the next id.
    /// </summary>
    public int registeredObjectivesCount;
    public RegisteredObjective currentObjectiveEdited;

    /// <summary>
    /// Lowers the counter by one and decrements the id of entries at indices fromID up to the new
    /// count minus one, without removing anything from the list. Example: count 4 and fromID 1
    /// leave count 3 and decrement the entries at indices 1 and 2.
    /// </summary>
    public void downgradeObjectivesIDs(int fromID)
    {
        registeredObjectivesCount--;
        for(int i = fromID; i < registeredObjectivesCount; i++)
        {
            registeredObjectives[i].id--;
        }
    }

    public void registerObjective(RegisteredObjective ro)
    {
        // Hides the previous objective's target sensor or ghosts, so only the new current
        // objective shows its helpers.
        if (currentObjectiveEdited != null)
        {
            currentObjectiveEdited.onHide();
        }
        currentObjectiveEdited = ro;
        registeredObjectives.Add(ro);
        // The id is taken before the increment, so it equals the entry's list index: the first
        // objective gets 0.
        ro.id = registeredObjectivesCount;
        registeredObjectivesCount++;
    }

    public void clear()
    {
        registeredObjectives.Clear();
        registeredObjectivesCount = 0;
        currentObjectiveEdited = null;
    }

    public string generateObjectivesString()
    {
        string objectivesString = "";
        // Lines are joined in registration order, and each one already ends in a newline; an empty
        // list yields an empty string.
        foreach(RegisteredObjective ro in registeredObjectives)
        {
            objectivesString += ro.generateXMLLine();
        }
        return objectivesString;
    }

    public List<RegisteredObjective> registeredObjectives = new List<RegisteredObjective>();

    [System.Serializable]
    public class RegisteredObjective
    {
        public enum EditorObjectiveType
        {
            CONNECT_TRAILER, DESTROY_BRICKS, DRIVE_VEHICLE, LOAD_ON_VEHICLE, PLACE_OBJECTS, POUR_CEMENT, TARMAC_ROLLING, EXTINGUISH_FIRES, EMPTY_BINS, FILL_THE_HOLE
        }

        public int id;
        public string objectiveName;

        public EditorObjectiveType objectiveType;

        /// <summary>
        /// Editor objects the objective refers to. Which of these fields are set depends on the
        /// setup method used, and the others keep their previous values.
        /// </summary>
        public List<EditorGameObject> objectsList;
        public EditorGameObject vehicle;
        public GameObject targetSensor;
        public float cementMaxY;

        public void setupConnectTrailer(string objectiveName, EditorGameObject vehicle)
        {
            objectiveType = EditorObjectiveType.CONNECT_TRAILER;
            this.objectiveName = objectiveName;
            this.vehicle = vehicle;
        }

        public void setupDestroyBricks(string objectiveName, List<EditorGameObject> bricks)
        {
            objectiveType = EditorObjectiveType.DESTROY_BRICKS;
            this.objectiveName = objectiveName;
            this.objectsList = bricks;
        }

        public void setupDriveVehicle(string objectiveName, EditorGameObject vehicle, GameObject targetSensor)
        {
            objectiveType = EditorObjectiveType.DRIVE_VEHICLE;
            this.objectiveName = objectiveName;
            this.vehicle = vehicle;
            this.targetSensor = targetSensor;
        }

        public void setupLoadOnVehicle(string objectiveName, EditorGameObject vehicle, List<EditorGameObject> objectsList)
        {
            objectiveType = EditorObjectiveType.LOAD_ON_VEHICLE;
            this.objectiveName = objectiveName;
            this.vehicle = vehicle;
            this.objectsList = objectsList;
        }

        public void setupPourCement(string objectiveName, EditorGameObject vehicle, float cementMaxY)
        {
            objectiveType = EditorObjectiveType.POUR_CEMENT;
            this.objectiveName = objectiveName;
            this.vehicle = vehicle;
            this.cementMaxY = cementMaxY;
        }

        public void setupTarmacRolling(string objectiveName, List<EditorGameObject> tarmacs)
        {
            objectiveType = EditorObjectiveType.TARMAC_ROLLING;
            this.objectiveName = objectiveName;
            this.objectsList = tarmacs;
        }

        public void setupPlaceObjects(string objectiveName, List<EditorGameObject> objList)
        {
            objectiveType = EditorObjectiveType.PLACE_OBJECTS;
            this.objectiveName = objectiveName;
            this.objectsList = objList;
        }

        public void setupExtinguishFires(string objectiveName, List<EditorGameObject> fires)
        {
            objectiveType = EditorObjectiveType.EXTINGUISH_FIRES;
            this.objectiveName = objectiveName;
            this.objectsList = fires;
        }

        public void setupEmptyBins(string objectiveName, List<EditorGameObject> bins)
        {
            objectiveType = EditorObjectiveType.EMPTY_BINS;
            this.objectiveName = objectiveName;
            this.objectsList = bins;
        }

        public void setupFillTheHole(string objectiveName, List<EditorGameObject> objectsList)
        {
            objectiveType = EditorObjectiveType.FILL_THE_HOLE;
            this.objectiveName = objectiveName;
            this.objectsList = objectsList;
        }

        /// <summary>
        /// Only drive-vehicle objectives hide their target sensor, and only place-objects
        /// objectives hide their ghosts; other types have nothing to hide.
        /// </summary>
        public void onHide()
        {
            switch (objectiveType)
            {
                case EditorObjectiveType.DRIVE_VEHICLE:
                    targetSensor.SetActive(false);
                    break;
                case EditorObjectiveType.PLACE_OBJECTS:
                    setGhostsActive(false);
                    break;
            }
        }

        /// <summary>
        /// objectsList must not be null, as it is iterated directly.
        /// </summary>
        public void destroyGhosts()
        {
            foreach(EditorGameObject obj in objectsList)
            {
                obj.destroyGhost();
            }
        }

        /// <summary>
        /// Objects without a ghost are skipped, so only those that have one are shown or hidden.
        /// </summary>
        public void setGhostsActive(bool active)
        {
            foreach (EditorGameObject obj in objectsList)
            {
                if(obj.ghost != null)
                {
                    obj.ghost.SetActive(active);
                }
            }
        }

        public string generateXMLLine()
        {
            // Type codes 0 to 9 follow the enum order; v is the vehicle's editor ID and ids lists
            // object IDs. Example: destroying bricks with IDs 0, 2 and 5 gives <o n="1"
            // ids="0;2;5"/> followed by a newline.
            if(objectiveType == EditorObjectiveType.CONNECT_TRAILER)
            {
                return "<o n=\"0\" v=\"" + vehicle.getID() + "\"/>\n";
            }
            else if(objectiveType == EditorObjectiveType.DESTROY_BRICKS)
            {
                return "<o n=\"1\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.DRIVE_VEHICLE)
            {
                // Stores the sensor's world position, read at save time, as the drive target.
                return "<o n=\"2\" v=\"" + vehicle.getID() + "\" x=\"" + targetSensor.transform.position.x + "\" y=\"" + targetSensor.transform.position.y + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.LOAD_ON_VEHICLE)
            {
                return "<o n=\"3\" v=\"" + vehicle.getID() + "\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.PLACE_OBJECTS)
            {
                return "<o n=\"4\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.POUR_CEMENT)
            {
                // cementMaxY is written as given, with no conversion.
                return "<o n=\"5\" v=\"" + vehicle.getID() + "\" y=\"" + cementMaxY + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.TARMAC_ROLLING)
            {
                return "<o n=\"6\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.EXTINGUISH_FIRES)
            {
                return "<o n=\"7\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.EMPTY_BINS)
            {
                return "<o n=\"8\" ids=\"" + getObjectsString() + "\"/>\n";
            }
            else if (objectiveType == EditorObjectiveType.FILL_THE_HOLE)
            {
                return "<o n=\"9\" ids=\"" + getObjectsString() + "\"/>\n";
            }

            // Reached only for a type not handled above, and it adds nothing to the file.
            return "";
        }

        /// <summary>
        /// Joins object IDs with a semicolon between each pair and none at the end; an empty list
        /// gives an empty string.
        /// </summary>
        private string getObjectsString()
        {
            string objectsString = "";
            int c = objectsList.Count;
            for (int i = 0; i < c; i++)
            {
                objectsString += objectsList[i].getID();
                if(i < c-1)
                {
                    objectsString += ";";
                }
            }
            return objectsString;
        }
    }
}
