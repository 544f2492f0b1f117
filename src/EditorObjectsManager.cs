/*
 * Keeps four lists of editor objects by kind, each with its own counter, and gives every added
 * object an ID equal to its index in its list. Removing an object shrinks its list and lowers by
 * one the IDs of the objects after it. This keeps IDs contiguous from zero, which is how objective
 * XML lines refer to them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EditorObjectsManager {

    public List<EditorGameObject> vehicles = new List<EditorGameObject>();
    public List<EditorGameObject> objects = new List<EditorGameObject>();
    public List<EditorGameObject> bricks = new List<EditorGameObject>();
    public List<EditorGameObject> fires = new List<EditorGameObject>();

    //These are to prevent going to objects hierarchy to count amount when adding/deleting
    private int vehiclesCount;
    private int objectsCount;
    private int bricksCount;
    private int firesCount;

    public void addVehicle(EditorGameObject vehicle)
    {
        // The counter is read before it is incremented, so the first vehicle gets ID 0 and each
        // new object's ID equals its list index.
        vehicle.initialize(vehiclesCount, this);
        vehicles.Add(vehicle);
        vehiclesCount++;
    }

    public void removeVehicle(EditorGameObject vehicle)
    {
        vehicles.Remove(vehicle);
        vehiclesCount--;

        // Example: with IDs 0 to 3, removing ID 1 leaves entries 0, 2 and 3; the loop then visits
        // indices 1 and 2 and renumbers them to 1 and 2.
        int id = vehicle.getID();
        if (id < vehiclesCount)
        {
            for (int i = id; i < vehiclesCount; i++)
            {
                vehicles[i].reduceID();
            }
        }
    }

    public void addObject(EditorGameObject obj)
    {
        obj.initialize(objectsCount, this);
        objects.Add(obj);
        objectsCount++;
    }

    public void removeObject(EditorGameObject obj)
    {
        objects.Remove(obj);
        objectsCount--;

        int id = obj.getID();
        if (id < objectsCount)
        {
            for (int i = id; i < objectsCount; i++)
            {
                objects[i].reduceID();
            }
        }
    }

    public void addBrick(EditorGameObject brick)
    {
        brick.initialize(bricksCount, this);
        bricks.Add(brick);
        bricksCount++;
    }

    public void removeBrick(EditorGameObject brick)
    {
        bricks.Remove(brick);
        bricksCount--;

        int id = brick.getID();
        if (id < bricksCount)
        {
            for (int i = id; i < bricksCount; i++)
            {
                bricks[i].reduceID();
            }
        }
    }

    public void addFire(EditorGameObject fire)
    {
        fire.initialize(firesCount, this);
        fires.Add(fire);
        firesCount++;
    }

    public void removeFire(EditorGameObject fire)
    {
        fires.Remove(fire);
        firesCount--;

        int id = fire.getID();
        if (id < firesCount)
        {
            for (int i = id; i < firesCount; i++)
            {
                fires[i].reduceID();
            }
        }
    }

    /// <summary>
    /// Resets the lists and counters together, so the next object added of each kind again gets ID
    /// 0; the objects themselves are not destroyed here.
    /// </summary>
    public void clear()
    {
        vehicles.Clear();
        objects.Clear();
        bricks.Clear();
        fires.Clear();

        vehiclesCount = 0;
        objectsCount = 0;
        bricksCount = 0;
        firesCount = 0;
    }
}
