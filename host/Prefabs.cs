// The prefabs the shipped levels name, built as the engine's prefab files would be: the component
// on the object the level loader reads, and the fields those scripts use. Blank placeholder art.
using UnityEngine;

static class Prefabs
{
    public static void Register()
    {
        Engine.RegisterPrefab("prefabs/terrain/ground", () =>
        {
            GameObject ground = Make.Obj("ground");
            ground.AddComponent<Ferr2D_Path>();
            ground.AddComponent<Ferr2DT_PathTerrain>();
            return ground;
        });
        Engine.RegisterPrefab("prefabs/Excavator", () => Excavator("Excavator"));
        Engine.RegisterPrefab("prefabs/ExcavatorRight", () => Excavator("ExcavatorRight"));
        Engine.RegisterPrefab("prefabs/DumpTruck", () => DumpTruck("DumpTruck"));
        Engine.RegisterPrefab("prefabs/DumpTruckRight", () => DumpTruck("DumpTruckRight"));
        Engine.RegisterPrefab("prefabs/objects/stone", () => Cargo("stone", BaseObject.ObjectType.TYPE_STONE));
        Engine.RegisterPrefab("prefabs/objects/box", () => Cargo("box", BaseObject.ObjectType.TYPE_BOX));
        Engine.RegisterPrefab("prefabs/objects/oil", OilBarrel);
        Engine.RegisterPrefab("prefabs/features/tip", () =>
        {
            GameObject tip = Make.Button("tipSign", null, 0, 0, 0.8f, 1.0f);
            tip.AddComponent<TipSign>();
            return tip;
        });
    }

    /// <summary>A vehicle: its script on the body (the root's first child), with two wheel joints.</summary>
    static T Vehicle<T>(string prefabName, string bodyName, out GameObject root) where T : BaseWheeledVehicle
    {
        root = Make.Obj(prefabName);
        GameObject body = Make.Obj(bodyName, root.transform);
        Make.Sprite(body, 2.4f, 1.2f);
        Make.Box(body, 2.4f, 1.2f);
        body.AddComponent<Rigidbody2D>();
        T vehicle = body.AddComponent<T>();
        vehicle.chaseTarget = body.transform;
        vehicle.engineAudioClip = new AudioClip { name = "engine" };
        vehicle.wheel1 = body.AddComponent<WheelJoint2D>();
        vehicle.wheel2 = body.AddComponent<WheelJoint2D>();
        return vehicle;
    }

    static GameObject Excavator(string prefabName)
    {
        var excavator = Vehicle<Excavator>(prefabName, "excavator", out GameObject root);
        Transform body = excavator.transform;
        excavator.wheel3 = excavator.gameObject.AddComponent<WheelJoint2D>();
        excavator.wheel4 = excavator.gameObject.AddComponent<WheelJoint2D>();
        excavator.armJoint1 = Make.Obj("arm1", body, 0.8f, 0.8f).AddComponent<HingeJoint2D>();
        excavator.armJoint2 = Make.Obj("arm2", body, 1.4f, 1.0f).AddComponent<HingeJoint2D>();
        excavator.armJoint3 = Make.Obj("bucket", body, 1.8f, 0.6f).AddComponent<HingeJoint2D>();
        excavator.armAudioSource = Make.Audio(excavator.gameObject);
        return root;
    }

    static GameObject DumpTruck(string prefabName)
    {
        var truck = Vehicle<DumpTruck>(prefabName, "dumpTruck", out GameObject root);
        GameObject tipper = Make.Obj("tipper", truck.transform, -0.3f, 0.7f);
        truck.loadablePartRenderer = Make.Sprite(tipper, 1.6f, 0.4f);
        truck.armJoint1 = tipper.AddComponent<HingeJoint2D>();
        truck.armAudioSource = Make.Audio(truck.gameObject);
        GameObject sensor = Make.Obj("loadSensor", truck.transform, -0.3f, 0.9f);
        Make.Box(sensor, 1.6f, 0.4f).isTrigger = true;
        truck.loadSensor = sensor.AddComponent<VehicleLoadSensor>();
        truck.loadSensor.parentVehicle = truck;
        return root;
    }

    static GameObject Cargo(string name, BaseObject.ObjectType type)
    {
        GameObject cargo = Make.Obj(name);
        cargo.tag = "obj";
        Make.Sprite(cargo, 0.6f, 0.6f);
        cargo.AddComponent<Rigidbody2D>();
        var o = cargo.AddComponent<BaseObject>();
        o.mainCollider = Make.Box(cargo, 0.6f, 0.6f);
        o.objectType = type;
        o.statusWidth = 0.6f;
        o.statusHeight = 0.6f;
        return cargo;
    }

    static GameObject OilBarrel()
    {
        GameObject oil = Make.Obj("oil");
        Make.Sprite(oil, 0.6f, 0.8f);
        var barrel = oil.AddComponent<OilBarrel>();
        barrel.mainCollider = Make.Box(oil, 0.6f, 0.8f);
        barrel.objectType = BaseObject.ObjectType.TYPE_OIL_BARREL;
        barrel.body = oil.AddComponent<Rigidbody2D>();
        barrel.damageAnimator = oil.AddComponent<Animator>();
        barrel.audioSource = Make.Audio(oil);
        barrel.explosion = Make.Obj("explosion", oil.transform, 0, 0, 0, false);
        GameObject bar = Make.Obj("healthBar", oil.transform, 0, 0.5f);
        barrel.healthBar = bar.AddComponent<HealthBar>();
        barrel.healthBar.healthTransform = Make.Obj("health", bar.transform).transform;
        return oil;
    }
}
