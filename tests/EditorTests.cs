// Job 12: the level editor's lists and objective lines, and its test scene.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// Creates a GameObject named after the type at (x, y, 0), gives it an EditorGameObject of that
    /// type and registers it with the manager. VEHICLE goes through addVehicle and every other type
    /// through addObject, so vehicles and objects fill separate lists and are numbered separately.
    /// </summary>
    static EditorGameObject Add(EditorObjectsManager manager, EditorGameObject.EditorObjectType type, float x = 0, float y = 0)
    {
        var go = new GameObject(type.ToString());
        go.transform.position = new Vector3(x, y, 0);
        var o = go.AddComponent<EditorGameObject>();
        o.setType(type);
        if (type == EditorGameObject.EditorObjectType.VEHICLE) manager.addVehicle(o);
        else manager.addObject(o);
        return o;
    }

    [Fact]
    public void IDsFollowTheListsAndTheExportedLinesAreReadBackAsALevel()
    {
        var run = new GameRun("menu");
        // The editor flag is set before any editor object is created, so the manager and the
        // objects below are built with it on.
        Application.isEditor = true;
        var objects = new EditorObjectsManager();
        EditorGameObject truck = Add(objects, EditorGameObject.EditorObjectType.VEHICLE);
        EditorGameObject spare = Add(objects, EditorGameObject.EditorObjectType.VEHICLE);
        EditorGameObject excavator = Add(objects, EditorGameObject.EditorObjectType.VEHICLE);
        EditorGameObject first = Add(objects, EditorGameObject.EditorObjectType.OBJECT);
        EditorGameObject removed = Add(objects, EditorGameObject.EditorObjectType.OBJECT);
        EditorGameObject last = Add(objects, EditorGameObject.EditorObjectType.OBJECT);
        // Destroy takes effect at the end of the frame, so the short wait lets the removals
        // happen. The removals then show in both the lists and the IDs. The excavator was third
        // among the vehicles and becomes ID 1. The last object was third among the objects and
        // also becomes ID 1.
        Object.Destroy(spare.gameObject);
        Object.Destroy(removed.gameObject);
        run.Do("wait 0.02");
        Assert.Equal(new[] { truck, excavator }, objects.vehicles);
        Assert.Equal(1, excavator.getID());
        Assert.Equal(1, last.getID());

        var editor = new EditorManager();
        var load = new EditorManager.RegisteredObjective();
        // With the IDs compacted, the truck exports as v="0" and the two cargo objects as
        // ids="0;1". The drive objective exports the excavator as v="1" with its sensor position,
        // x="5" y="-2".
        load.setupLoadOnVehicle("load", truck, new List<EditorGameObject> { first, last });
        var drive = new EditorManager.RegisteredObjective();
        drive.setupDriveVehicle("drive", excavator, new GameObject("sensor"));
        drive.targetSensor.transform.position = new Vector3(5, -2, 0);
        editor.registerObjective(load);
        editor.registerObjective(drive);
        Assert.Equal("<o n=\"3\" v=\"0\" ids=\"0;1\"/>\n<o n=\"2\" v=\"1\" x=\"5\" y=\"-2\"/>\n", editor.generateObjectivesString());
        // Removing the first objective and calling downgradeObjectivesIDs(0) shifts the later
        // objectives down by one, so the drive objective's id goes from 1 to 0.
        editor.registeredObjectives.RemoveAt(0);
        editor.downgradeObjectivesIDs(0);
        Assert.Equal(0, drive.id);

        Directory.CreateDirectory(run.saveFolder);
        // The level file is saved as temp.xml in this run's save folder, with the remaining
        // objective line appended. Starting a new run in the "editor" scene must then switch to
        // "game" with level "temp" and worldID 2, the same value as the file's bg id.
        File.WriteAllText(Path.Combine(run.saveFolder, "temp.xml"),
            "<level><bg id=\"2\"/><info x=\"20\" y=\"6\"/>" +
            "<v name=\"DumpTruck\" d=\"1\" x=\"0\" y=\"-2\"/><v name=\"Excavator\" d=\"1\" x=\"-3\" y=\"-2\"/>" +
            editor.generateObjectivesString() + "</level>");
        run.Restart("editor");
        run.Do("wait 0.1");
        Assert.Equal("game", Engine.sceneName);
        Assert.Equal("temp", GameManager.getInstance.levelToLoad);
        Assert.Equal(2, GameManager.getInstance.worldID);
        Assert.Contains("excavator", GameRun.Find<GameScene>().objectivesText.text);
        // Waiting 41 seconds brings up the skip page. Closing it and placing the excavator on the
        // sensor at (5, -2) meets the only objective, and the trafic window opens.
        run.Do("wait 41");
        Assert.True(GameRun.Named("skipPage").activeSelf);
        run.Do("button SkipPagManager.Close", "place excavator 5 -2", "wait 0.5");
        Assert.True(GameRun.Named("traficWindow").activeSelf);
    }
}
