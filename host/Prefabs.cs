// The prefabs the shipped levels name, built as the engine's prefab files would be: the component
// on the object the level loader reads, and the fields those scripts use. Blank placeholder art.
using UnityEngine;

static class Prefabs
{
    public static void Register()
    {
        // Each entry pairs the path a level names with a function that builds that object's tree;
        // the path strings must match the shipped levels exactly.
        Engine.RegisterPrefab("prefabs/terrain/ground", () =>
        {
            GameObject ground = Make.Obj("ground");
            // The ground gets both terrain components on one object and nothing else: no sprite,
            // collider or body is added here.
            ground.AddComponent<Ferr2D_Path>();
            ground.AddComponent<Ferr2DT_PathTerrain>();
            return ground;
        });
        // Excavator and DumpTruck are registered by hand, but the result is the same as Both would
        // give: a plain path building a root of that name, plus a "Right" path building a root
        // named with the suffix.
        Engine.RegisterPrefab("prefabs/Excavator", () => Excavator("Excavator"));
        Engine.RegisterPrefab("prefabs/ExcavatorRight", () => Excavator("ExcavatorRight"));
        Engine.RegisterPrefab("prefabs/DumpTruck", () => DumpTruck("DumpTruck"));
        Engine.RegisterPrefab("prefabs/DumpTruckRight", () => DumpTruck("DumpTruckRight"));
        // Stone and box are plain BaseObject cargo, told apart only by their ObjectType.
        Engine.RegisterPrefab("prefabs/objects/stone", () => Cargo("stone", BaseObject.ObjectType.TYPE_STONE));
        Engine.RegisterPrefab("prefabs/objects/box", () => Cargo("box", BaseObject.ObjectType.TYPE_BOX));
        // OilBarrel takes no arguments, so the method group is passed directly as the factory
        // instead of being wrapped in a lambda.
        Engine.RegisterPrefab("prefabs/objects/oil", OilBarrel);
        Engine.RegisterPrefab("prefabs/features/tip", () =>
        {
            GameObject tip = Make.Button("tipSign", null, 0, 0, 0.8f, 1.0f);
            // The TipSign script sits on the object that Make.Button returns, not on a child.
            tip.AddComponent<TipSign>();
            return tip;
        });
        // Each call registers two paths, for example "prefabs/Boat" and "prefabs/BoatRight", both
        // built by the same method.
        Both("Boat", Boat);
        Both("Bulldozer", Bulldozer);
        Both("CementTruck", CementTruck);
        Both("ContainerStacker", ContainerStacker);
        Both("ContainerTruck", ContainerTruck);
        Both("FireTruck", FireTruck);
        Both("Helicopter", Helicopter);
        Both("HydraulicBraker", HydraulicBraker);
        Both("Ladder", Ladder);
        Both("Pickup", Pickup);
        Both("Roller", Roller);
        Both("SelfLoader", SelfLoader);
        Both("SkidLoader", SkidLoader);
        Both("TelescopicCrane", TelescopicCrane);
        Both("TeleForklift", TeleForklift);
        Both("Tipper", Tipper);
        Both("TowerCrane", TowerCrane);
        Both("TowTruck", TowTruck);
        Both("TrashTruck", TrashTruck);
        Both("Truck", Truck);
        Both("WreckingCrane", WreckingCrane);
        // The lowercase name gives the paths "prefabs/trailer" and "prefabs/trailerRight".
        Both("trailer", Trailer);
        Engine.RegisterPrefab("prefabs/objects/brick", Brick);
        Engine.RegisterPrefab("prefabs/objects/tarmac", Tarmac);
        Engine.RegisterPrefab("prefabs/objects/car1", CarWreck);
        Engine.RegisterPrefab("prefabs/objects/bin", Bin);
        // A bag is ordinary cargo with TYPE_NONE, so only its name and path set it apart from
        // stone and box.
        Engine.RegisterPrefab("prefabs/objects/bag", () => Cargo("bag", BaseObject.ObjectType.TYPE_NONE));
        Engine.RegisterPrefab("prefabs/features/cement", Cement);
        Engine.RegisterPrefab("prefabs/features/fire", Fire);
        Engine.RegisterPrefab("prefabs/features/hole", Hole);
        Engine.RegisterPrefab("prefabs/features/platformHorizontal", () => Platform<PlatformHorizontal>("platformHorizontal"));
        Engine.RegisterPrefab("prefabs/features/platformVertical", () => Platform<PlatformVertical>("platformVertical"));
        // gate and gate2 share one builder and differ only in the script on the door, Gate or
        // GateDown.
        Engine.RegisterPrefab("prefabs/features/gate", () => Gate<Gate>("gate"));
        Engine.RegisterPrefab("prefabs/features/gate2", () => Gate<GateDown>("gate2"));
        Engine.RegisterPrefab("prefabs/features/wall", () =>
        {
            GameObject wall = Make.Obj("wall");
            Make.Sprite(wall, 0.4f, 2);
            Make.Box(wall, 0.4f, 2);
            return wall;
        });
        // This registers "prefabs/features/bridgePart1" to "bridgePart3". name is declared inside
        // the loop, so each lambda captures its own copy. If the lambdas used i directly, all
        // three would share the one loop variable and, when run after the loop, would build
        // "bridgePart4".
        for (int i = 1; i <= 3; i++)
        {
            string name = "bridgePart" + i;
            Engine.RegisterPrefab("prefabs/features/" + name, () => BridgePart(name));
        }
        // Only rotor2 gets start and stop buttons; rotor1 is built with none.
        Engine.RegisterPrefab("prefabs/features/rotor1", () => Rotor("rotor1", false));
        Engine.RegisterPrefab("prefabs/features/rotor2", () => Rotor("rotor2", true));
        Engine.RegisterPrefab("prefabs/features/conveyor", Conveyor);
    }

    /// <summary>A vehicle's prefab facing left, and its "Right" prefab facing right.</summary>
    static void Both(string name, System.Func<string, GameObject> build)
    {
        // The two builds differ only in the root's name (name versus name + "Right"), so any left
        // or right behaviour has to come from that name.
        Engine.RegisterPrefab("prefabs/" + name, () => build(name));
        Engine.RegisterPrefab("prefabs/" + name + "Right", () => build(name + "Right"));
    }

    /// <summary>A part of a vehicle or feature: a child object with the component that moves it.</summary>
    static T Part<T>(string name, Transform parent, float x, float y) where T : Component =>
        Make.Obj(name, parent, x, y).AddComponent<T>();

    /// <summary>
    /// A vehicle: its script on the body (the root's first child), with two wheel joints when it
    /// drives on wheels.
    /// </summary>
    static T Vehicle<T>(string prefabName, string bodyName, out GameObject root) where T : BaseVehicle
    {
        // The root carries no script or body; everything the vehicle does lives on the body child
        // created next.
        root = Make.Obj(prefabName);
        GameObject body = Make.Obj(bodyName, root.transform);
        // Every vehicle body uses the same 2.4 by 1.2 sprite and box, whatever its type.
        Make.Sprite(body, 2.4f, 1.2f);
        Make.Box(body, 2.4f, 1.2f);
        // The Rigidbody2D is added before the vehicle script, so it is already on the body when T
        // is attached; Boat and Helicopter later fetch it with GetComponent.
        body.AddComponent<Rigidbody2D>();
        T vehicle = body.AddComponent<T>();
        // The chase target is the body, not the root, because the body carries the Rigidbody2D and
        // is the part that moves.
        vehicle.chaseTarget = body.transform;
        vehicle.engineAudioClip = new AudioClip { name = "engine" };
        // Only scripts deriving from BaseWheeledVehicle get the two wheel joints. Both joints are
        // on the body and are not connected to any wheel here.
        if (vehicle is BaseWheeledVehicle wheeled)
        {
            wheeled.wheel1 = body.AddComponent<WheelJoint2D>();
            wheeled.wheel2 = body.AddComponent<WheelJoint2D>();
        }
        return vehicle;
    }

    /// <summary>The loading space of a loadable vehicle: its flashing part and the sensor on it.</summary>
    static GameObject LoadSpace(BaseLoadableVehicle vehicle)
    {
        // The flashing part and the sensor are separate children of the body. The sensor sits 0.2
        // higher (0.9 against 0.7) with the same 1.6 width, so it covers the space just above the
        // load bed.
        GameObject part = Make.Obj("loadSpace", vehicle.transform, -0.3f, 0.7f);
        vehicle.loadablePartRenderer = Make.Sprite(part, 1.6f, 0.4f);
        GameObject sensor = Make.Obj("loadSensor", vehicle.transform, -0.3f, 0.9f);
        Make.Box(sensor, 1.6f, 0.4f).isTrigger = true;
        vehicle.loadSensor = sensor.AddComponent<VehicleLoadSensor>();
        // The back reference lets the sensor report loads to its vehicle; without it the sensor
        // has no vehicle to tell.
        vehicle.loadSensor.parentVehicle = vehicle;
        // The part is returned so callers such as DumpTruck and Tipper can put a hinge on it and
        // tip the bed.
        return part;
    }

    /// <summary>A hook's trigger on the part that holds what it catches.</summary>
    static HookTrigger HookTrigger(Transform holder)
    {
        GameObject trigger = Make.Obj("hookTrigger", holder);
        Make.Box(trigger, 0.4f, 0.4f).isTrigger = true;
        // Inside this method the generic argument HookTrigger still refers to the component type,
        // because a method cannot be a type argument.
        var hookTrigger = trigger.AddComponent<HookTrigger>();
        hookTrigger.audioSource = Make.Audio(trigger);
        return hookTrigger;
    }

    /// <summary>A hook hanging on a rope from the arm: the rope's distance joint on the arm, the hook's body and its trigger.</summary>
    static HookTrigger Hook(Transform arm, out DistanceJoint2D rope)
    {
        GameObject hook = Make.Obj("hook", arm, 0, -1);
        Make.Sprite(hook, 0.3f, 0.3f);
        // The rope joint sits on the arm and is connected to the hook's own Rigidbody2D, so the
        // hook swings rather than moving rigidly with the arm.
        rope = arm.gameObject.AddComponent<DistanceJoint2D>();
        rope.connectedBody = hook.AddComponent<Rigidbody2D>();
        // A distance of 1 matches the hook's starting offset of (0, -1) below the arm, so the rope
        // begins at its full length.
        rope.distance = 1;
        return HookTrigger(hook.transform);
    }

    static GameObject Excavator(string prefabName)
    {
        var excavator = Vehicle<Excavator>(prefabName, "excavator", out GameObject root);
        Transform body = excavator.transform;
        // Excavator and HydraulicBraker are the only builders that add a third and fourth wheel
        // joint, on the same body as the first two.
        excavator.wheel3 = excavator.gameObject.AddComponent<WheelJoint2D>();
        excavator.wheel4 = excavator.gameObject.AddComponent<WheelJoint2D>();
        // All three arm joints are direct children of the body at fixed offsets, rather than each
        // being nested under the one before it.
        excavator.armJoint1 = Make.Obj("arm1", body, 0.8f, 0.8f).AddComponent<HingeJoint2D>();
        excavator.armJoint2 = Make.Obj("arm2", body, 1.4f, 1.0f).AddComponent<HingeJoint2D>();
        excavator.armJoint3 = Make.Obj("bucket", body, 1.8f, 0.6f).AddComponent<HingeJoint2D>();
        excavator.armAudioSource = Make.Audio(excavator.gameObject);
        return root;
    }

    static GameObject DumpTruck(string prefabName)
    {
        var truck = Vehicle<DumpTruck>(prefabName, "dumpTruck", out GameObject root);
        // The hinge goes on the load space part that LoadSpace returns, so the joint turns the bed
        // that the load sensor watches.
        truck.armJoint1 = LoadSpace(truck).AddComponent<HingeJoint2D>();
        truck.armAudioSource = Make.Audio(truck.gameObject);
        return root;
    }

    /// <summary>
    /// This overload attaches the plain BaseObject script. Bin uses the generic form to put its own
    /// subclass in that place.
    /// </summary>
    static GameObject Cargo(string name, BaseObject.ObjectType type) => Cargo<BaseObject>(name, type);

    static GameObject Cargo<T>(string name, BaseObject.ObjectType type) where T : BaseObject
    {
        GameObject cargo = Make.Obj(name);
        // The "obj" tag is shared with CarWreck, which sets it for the same reason.
        cargo.tag = "obj";
        Make.Sprite(cargo, 0.6f, 0.6f);
        cargo.AddComponent<Rigidbody2D>();
        var o = cargo.AddComponent<T>();
        // The collider and the status size both match the 0.6 by 0.6 sprite.
        o.mainCollider = Make.Box(cargo, 0.6f, 0.6f);
        o.objectType = type;
        o.statusWidth = 0.6f;
        o.statusHeight = 0.6f;
        return cargo;
    }

    /// <summary>
    /// Only the component is returned by Damageable, so .gameObject turns it back into the object
    /// the factory must return.
    /// </summary>
    static GameObject OilBarrel() => Damageable<OilBarrel>("oil", 0.6f, 0.8f, BaseObject.ObjectType.TYPE_OIL_BARREL).gameObject;

    /// <summary>An object that takes damage: its body, health bar, damage animation and hidden explosion.</summary>
    static T Damageable<T>(string name, float w, float h, BaseObject.ObjectType type) where T : DamageableObject
    {
        GameObject go = Make.Obj(name);
        Make.Sprite(go, w, h);
        // Unlike Cargo, this sets no tag and no status size; CarWreck adds both itself after
        // calling it.
        var o = go.AddComponent<T>();
        o.mainCollider = Make.Box(go, w, h);
        o.objectType = type;
        o.body = go.AddComponent<Rigidbody2D>();
        o.damageAnimator = go.AddComponent<Animator>();
        o.audioSource = Make.Audio(go);
        // The explosion object is created inactive, through the final false argument.
        o.explosion = Make.Obj("explosion", go.transform, 0, 0, 0, false);
        // The bar sits 0.1 above the top edge. For the 0.8 high oil barrel that is 0.8 / 2 + 0.1 =
        // 0.5 above the centre.
        GameObject bar = Make.Obj("healthBar", go.transform, 0, h / 2 + 0.1f);
        o.healthBar = bar.AddComponent<HealthBar>();
        // healthTransform is a child of the bar, so it moves with the bar.
        o.healthBar.healthTransform = Make.Obj("health", bar.transform).transform;
        return o;
    }

    static GameObject Boat(string prefabName)
    {
        var boat = Vehicle<Boat>(prefabName, "boat", out GameObject root);
        // mainBody is the same Rigidbody2D that Vehicle added to the body, fetched again here
        // because Vehicle does not return it.
        boat.mainBody = boat.GetComponent<Rigidbody2D>();
        boat.armJoint1 = Part<HingeJoint2D>("arm1", boat.transform, 0.6f, 0.8f);
        boat.armJoint2 = Part<HingeJoint2D>("arm2", boat.transform, 1.2f, 1.0f);
        boat.armAudioSource = Make.Audio(boat.gameObject);
        return root;
    }

    static GameObject Bulldozer(string prefabName)
    {
        var bulldozer = Vehicle<Bulldozer>(prefabName, "bulldozer", out GameObject root);
        bulldozer.armJoint1 = Part<HingeJoint2D>("blade", bulldozer.transform, 1.4f, -0.2f);
        bulldozer.armAudioSource = Make.Audio(bulldozer.gameObject);
        return root;
    }

    static GameObject CementTruck(string prefabName)
    {
        var truck = Vehicle<CementTruck>(prefabName, "cementTruck", out GameObject root);
        // The particle system is placed 1.3 behind the body's centre, the same rear offset the
        // truck's trailer sensor and the trash truck's lifter use.
        truck.cementParticles = Part<ParticleSystem>("cementParticles", truck.transform, -1.3f, 0);
        return root;
    }

    static GameObject ContainerStacker(string prefabName)
    {
        var stacker = Vehicle<ContainerStacker>(prefabName, "containerStacker", out GameObject root);
        Transform body = stacker.transform;
        stacker.armJoint1 = Part<HingeJoint2D>("arm1", body, 0.4f, 0.8f);
        stacker.armJoint2 = Part<HingeJoint2D>("arm2", body, 1.0f, 1.2f);
        stacker.slideJoint1 = Part<SliderJoint2D>("arm3", body, 1.4f, 1.4f);
        // arm3 gets its own Rigidbody2D, stored on the script. The two spreaders are nested under
        // arm3, 0.4 to each side, so they slide along with it.
        stacker.arm3Body = stacker.slideJoint1.gameObject.AddComponent<Rigidbody2D>();
        stacker.armLeftJoint = Part<SliderJoint2D>("spreaderLeft", stacker.slideJoint1.transform, -0.4f, -0.4f);
        stacker.armRightJoint = Part<SliderJoint2D>("spreaderRight", stacker.slideJoint1.transform, 0.4f, -0.4f);
        stacker.armAudioSource = Make.Audio(stacker.gameObject);
        return root;
    }

    static GameObject ContainerTruck(string prefabName)
    {
        var truck = Vehicle<ContainerTruck>(prefabName, "containerTruck", out GameObject root);
        truck.armJoint1 = Part<HingeJoint2D>("arm", truck.transform, -0.4f, 0.8f);
        truck.hookTrigger = HookTrigger(truck.armJoint1.transform);
        truck.armAudioSource = Make.Audio(truck.gameObject);
        return root;
    }

    static GameObject FireTruck(string prefabName)
    {
        var truck = Vehicle<FireTruck>(prefabName, "fireTruck", out GameObject root);
        truck.armJoint1 = Part<HingeJoint2D>("cannon", truck.transform, 0.6f, 0.8f);
        // The water particles are a child of the cannon, so the spray turns with it.
        truck.waterParticles = Part<ParticleSystem>("water", truck.armJoint1.transform, 0.6f, 0);
        truck.waterAudio = Make.Audio(truck.gameObject);
        return root;
    }

    static GameObject Helicopter(string prefabName)
    {
        var helicopter = Vehicle<Helicopter>(prefabName, "helicopter", out GameObject root);
        helicopter.body = helicopter.GetComponent<Rigidbody2D>();
        helicopter.backPropeller = Make.Obj("backPropeller", helicopter.transform, -1.2f, 0.3f).transform;
        helicopter.propellerAnimator = Part<Animator>("propeller", helicopter.transform, 0, 0.7f);
        // The propeller animator is switched off when built.
        helicopter.propellerAnimator.enabled = false;
        // The out argument stores the rope joint directly in the helicopter's distanceJoint field.
        helicopter.hookTrigger = Hook(helicopter.transform, out helicopter.distanceJoint);
        helicopter.lineAudioSource = Make.Audio(helicopter.gameObject);
        return root;
    }

    static GameObject HydraulicBraker(string prefabName)
    {
        var braker = Vehicle<HydraulicBraker>(prefabName, "hydraulicBraker", out GameObject root);
        Transform body = braker.transform;
        braker.wheel3 = braker.gameObject.AddComponent<WheelJoint2D>();
        braker.wheel4 = braker.gameObject.AddComponent<WheelJoint2D>();
        braker.armJoint1 = Part<HingeJoint2D>("arm1", body, 0.8f, 0.8f);
        braker.armJoint2 = Part<HingeJoint2D>("arm2", body, 1.4f, 1.0f);
        braker.armJoint3 = Part<SliderJoint2D>("drill", body, 1.8f, 0.2f);
        // The drill slides at most 0.3 downward from its start (min -0.3, max 0), never above it.
        braker.armJoint3.limits = new JointTranslationLimits2D { min = -0.3f, max = 0 };
        // The drill gets a tag and its own box collider, so it can touch other objects apart from
        // the body.
        braker.armJoint3.gameObject.tag = "drill";
        Make.Box(braker.armJoint3.gameObject, 0.2f, 0.6f);
        braker.armAudioSource = Make.Audio(braker.gameObject);
        // The drill's audio source sits on the drill object, separate from the arm's source on the
        // body.
        braker.drillAudioSource = Make.Audio(braker.armJoint3.gameObject);
        return root;
    }

    static GameObject Ladder(string prefabName)
    {
        var ladder = Vehicle<Ladder>(prefabName, "ladder", out GameObject root);
        ladder.armJoint1 = Part<HingeJoint2D>("ladderBase", ladder.transform, 0.4f, 0.8f);
        // Each ladder part is nested under the one before it (base, top, nozzle, water), so
        // raising the base or extending the top carries everything beyond it.
        ladder.slideJoint1 = Part<SliderJoint2D>("ladderTop", ladder.armJoint1.transform, 1.0f, 0.4f);
        ladder.armJoint3 = Part<HingeJoint2D>("nozzle", ladder.slideJoint1.transform, 0.8f, 0.2f);
        ladder.waterParticles = Part<ParticleSystem>("water", ladder.armJoint3.transform, 0.4f, 0);
        ladder.armAudioSource = Make.Audio(ladder.gameObject);
        ladder.waterAudio = Make.Audio(ladder.armJoint3.gameObject);
        return root;
    }

    static GameObject Pickup(string prefabName)
    {
        var pickup = Vehicle<Pickup>(prefabName, "pickup", out GameObject root);
        // A pickup is just a loadable vehicle: its load space gets no joint, so it does not tip.
        LoadSpace(pickup);
        return root;
    }

    static GameObject Roller(string prefabName)
    {
        var roller = Vehicle<Roller>(prefabName, "roller", out GameObject root);
        GameObject roll = Make.Obj("roll", roller.transform, 1.0f, -0.4f);
        // The roll is a child with its own tag, collider and Rigidbody2D. It is not joined to the
        // body here.
        roll.tag = "roll";
        Make.Box(roll, 0.8f, 0.8f);
        roller.rollerBody = roll.AddComponent<Rigidbody2D>();
        return root;
    }

    static GameObject SelfLoader(string prefabName)
    {
        var loader = Vehicle<SelfLoader>(prefabName, "selfLoader", out GameObject root);
        LoadSpace(loader);
        loader.armJoint1 = Part<HingeJoint2D>("crane", loader.transform, 0.8f, 0.8f);
        loader.slideJoint1 = Part<SliderJoint2D>("boom1", loader.armJoint1.transform, 0.6f, 0.4f);
        loader.slideJoint2 = Part<SliderJoint2D>("boom2", loader.slideJoint1.transform, 0.6f, 0.2f);
        // The hook hangs from the outer boom, the last link in the crane, boom1 and boom2 chain.
        loader.hookTrigger = Hook(loader.slideJoint2.transform, out loader.distanceJoint);
        loader.armAudioSource = Make.Audio(loader.gameObject);
        // The line sound plays from the boom the hook hangs on; the arm sound plays from the body.
        loader.lineAudioSource = Make.Audio(loader.slideJoint2.gameObject);
        return root;
    }

    static GameObject SkidLoader(string prefabName)
    {
        var loader = Vehicle<SkidLoader>(prefabName, "skidLoader", out GameObject root);
        loader.armJoint1 = Part<HingeJoint2D>("arm", loader.transform, 0.6f, 0.6f);
        // Unlike the excavator, the bucket is a child of the arm, so it moves with the arm.
        loader.armJoint2 = Part<HingeJoint2D>("bucket", loader.armJoint1.transform, 0.8f, -0.6f);
        loader.armAudioSource = Make.Audio(loader.gameObject);
        return root;
    }

    static GameObject TelescopicCrane(string prefabName)
    {
        var crane = Vehicle<TelescopicCrane>(prefabName, "telescopicCrane", out GameObject root);
        crane.armJoint1 = Part<HingeJoint2D>("boom", crane.transform, 0.4f, 0.8f);
        crane.slideJoint1 = Part<SliderJoint2D>("boom2", crane.armJoint1.transform, 0.8f, 0.3f);
        // boom3 is nested in boom2, which is nested in the hinged boom, so the hook follows all
        // three.
        crane.slideJoint2 = Part<SliderJoint2D>("boom3", crane.slideJoint1.transform, 0.8f, 0.3f);
        crane.hookTrigger = Hook(crane.slideJoint2.transform, out crane.distanceJoint);
        crane.armAudioSource = Make.Audio(crane.gameObject);
        crane.lineAudioSource = Make.Audio(crane.slideJoint2.gameObject);
        return root;
    }

    static GameObject TeleForklift(string prefabName)
    {
        var forklift = Vehicle<TeleForklift>(prefabName, "teleForklift", out GameObject root);
        forklift.armJoint1 = Part<HingeJoint2D>("boom", forklift.transform, 0.2f, 0.6f);
        forklift.slideJoint1 = Part<SliderJoint2D>("boom2", forklift.armJoint1.transform, 0.8f, 0.3f);
        forklift.slideJoint2 = Part<SliderJoint2D>("boom3", forklift.slideJoint1.transform, 0.6f, 0.2f);
        // The forks end the chain boom, boom2, boom3, so they follow both slides and the hinge.
        forklift.armJoint2 = Part<HingeJoint2D>("forks", forklift.slideJoint2.transform, 0.6f, -0.2f);
        forklift.armAudioSource = Make.Audio(forklift.gameObject);
        return root;
    }

    static GameObject Tipper(string prefabName)
    {
        var tipper = Vehicle<Tipper>(prefabName, "tipper", out GameObject root);
        // As with DumpTruck, the load space is also the hinged bed.
        tipper.armJoint1 = LoadSpace(tipper).AddComponent<HingeJoint2D>();
        tipper.armAudioSource = Make.Audio(tipper.gameObject);
        return root;
    }

    static GameObject TowerCrane(string prefabName)
    {
        var crane = Vehicle<TowerCrane>(prefabName, "towerCrane", out GameObject root);
        crane.slideJoint1 = Part<SliderJoint2D>("trolley", crane.transform, 1.0f, 3.0f);
        // The trolley's Rigidbody2D is added but not stored on the crane script.
        crane.slideJoint1.gameObject.AddComponent<Rigidbody2D>();
        crane.hookTrigger = Hook(crane.slideJoint1.transform, out crane.distanceJoint);
        crane.armAudioSource = Make.Audio(crane.gameObject);
        return root;
    }

    static GameObject TowTruck(string prefabName)
    {
        var truck = Vehicle<TowTruck>(prefabName, "towTruck", out GameObject root);
        truck.armJoint1 = Part<HingeJoint2D>("boom", truck.transform, -0.8f, 0.8f);
        truck.hookTrigger = Hook(truck.armJoint1.transform, out truck.distanceJoint);
        truck.armAudioSource = Make.Audio(truck.gameObject);
        return root;
    }

    static GameObject TrashTruck(string prefabName)
    {
        var truck = Vehicle<TrashTruck>(prefabName, "trashTruck", out GameObject root);
        LoadSpace(truck);
        // The lifter and its hook trigger sit 1.3 behind the centre, at the rear. The load space
        // is built first, on the same body.
        truck.armJoint1 = Part<HingeJoint2D>("lifter", truck.transform, -1.3f, 0);
        truck.hookTrigger = HookTrigger(truck.armJoint1.transform);
        truck.armAudioSource = Make.Audio(truck.gameObject);
        return root;
    }

    static GameObject Truck(string prefabName)
    {
        var truck = Vehicle<Truck>(prefabName, "truck", out GameObject root);
        // The sensor is at the rear (x -1.3); a trailer's connector sits at +1.3 from the
        // trailer's centre, on its front.
        GameObject sensor = Make.Obj("trailerSensor", truck.transform, -1.3f, 0);
        Make.Box(sensor, 0.4f, 0.4f).isTrigger = true;
        truck.sensor = sensor.AddComponent<TrailerConnectionSensor>();
        // The sensor gets a back reference to its truck and its own audio source; the truck's
        // reverse sound plays from the body.
        truck.sensor.truck = truck;
        truck.sensor.audioSource = Make.Audio(sensor);
        truck.reverseAudioSource = Make.Audio(truck.gameObject);
        return root;
    }

    static GameObject WreckingCrane(string prefabName)
    {
        var crane = Vehicle<WreckingCrane>(prefabName, "wreckingCrane", out GameObject root);
        crane.armJoint1 = Part<HingeJoint2D>("boom", crane.transform, 0.4f, 0.8f);
        // The ball hangs from the boom in place of a hook; its tag marks it apart from other
        // objects.
        GameObject ball = Make.Obj("ball", crane.armJoint1.transform, 1.2f, -0.4f);
        ball.tag = "ball";
        Make.Sprite(ball, 0.6f, 0.6f);
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;
        // The joint's distance of 1, not the ball's starting offset of (1.2, -0.4), about 1.26
        // from the boom, sets how far the ball hangs.
        crane.distanceJoint = crane.armJoint1.gameObject.AddComponent<DistanceJoint2D>();
        crane.distanceJoint.connectedBody = ball.AddComponent<Rigidbody2D>();
        crane.distanceJoint.distance = 1;
        crane.armAudioSource = Make.Audio(crane.gameObject);
        return root;
    }

    /// <summary>A trailer: its script on the root, tagged for the truck's connection sensor.</summary>
    static GameObject Trailer(string prefabName)
    {
        // Unlike the vehicles, a trailer has no body child: the script, body, collider and joints
        // all sit on the root.
        GameObject root = Make.Obj(prefabName);
        root.tag = "trailer";
        var trailer = root.AddComponent<BaseTrailer>();
        trailer.mainRenderer = Make.Sprite(root, 2.4f, 1.0f);
        Make.Box(root, 2.4f, 1.0f);
        trailer.mainBody = root.AddComponent<Rigidbody2D>();
        // As on the vehicles, the wheel joints are on the trailer's own body and are not connected
        // here; the wheel children only get sprites.
        trailer.joint1 = root.AddComponent<WheelJoint2D>();
        trailer.joint2 = root.AddComponent<WheelJoint2D>();
        trailer.wheelRenderer1 = Make.Sprite(Make.Obj("wheel1", root.transform, -0.8f, -0.5f), 0.4f, 0.4f);
        trailer.wheelRenderer2 = Make.Sprite(Make.Obj("wheel2", root.transform, 0.8f, -0.5f), 0.4f, 0.4f);
        // The stand (x 1.1) and connector (x 1.3) are at the front, the end that meets the truck's
        // rear sensor.
        trailer.trailerStand = Make.Obj("trailerStand", root.transform, 1.1f, -0.5f);
        trailer.sesnor = Make.Obj("connector", root.transform, 1.3f, 0);
        return root;
    }

    static GameObject Brick()
    {
        GameObject go = Make.Obj("brick");
        var brick = go.AddComponent<Brick>();
        brick.spriteRenderer = Make.Sprite(go, 0.6f, 0.3f);
        brick.boxCollider = Make.Box(go, 0.6f, 0.3f);
        // The damaged look comes from a separate art asset, stored on the script beside the normal
        // sprite.
        brick.brickDamaged = Make.Art("brickDamaged");
        brick.hitAudioSource = Make.Audio(go);
        // Hit and destroy sounds each get their own audio source on the same object, so one does
        // not cut the other off.
        brick.destroyAudioSource = Make.Audio(go);
        // The brick animation is created inactive, like the damageable objects' explosion.
        brick.brickAnimation = Make.Obj("brickAnimation", go.transform, 0, 0, 0, false);
        return go;
    }

    static GameObject Tarmac()
    {
        GameObject go = Make.Obj("tarmac");
        // The sprite and collider are both 1 by 1 under a 0.4 by 0.3 scale, so the rock's world
        // size is 0.4 by 0.3.
        go.transform.localScale = new Vector3(0.4f, 0.3f, 1);
        var rock = go.AddComponent<TarmacRock>();
        rock.spriteRenderer = Make.Sprite(go, 1, 1);
        rock.rockCollider = go.AddComponent<PolygonCollider2D>();
        rock.rockCollider.size = new Vector2(1, 1);
        rock.body = go.AddComponent<Rigidbody2D>();
        rock.audioSource = Make.Audio(go);
        return go;
    }

    /// <summary>A car wreck: a damageable object on two wheels, tagged so that a hook takes it.</summary>
    static GameObject CarWreck()
    {
        // TYPE_NONE is the same type a bag uses, set here for the damageable wreck.
        var wreck = Damageable<CarWreck>("car1", 2.0f, 0.8f, BaseObject.ObjectType.TYPE_NONE);
        GameObject car = wreck.gameObject;
        car.tag = "obj";
        wreck.statusWidth = 2.0f;
        wreck.statusHeight = 0.8f;
        wreck.wheel1Joint = car.AddComponent<WheelJoint2D>();
        wreck.wheel2Joint = car.AddComponent<WheelJoint2D>();
        foreach (int i in new[] { 1, 2 })
        {
            // Wheel 1 sits 0.7 behind the centre and wheel 2 sits 0.7 in front, both 0.4 below it.
            GameObject wheel = Make.Obj("wheel" + i, car.transform, i == 1 ? -0.7f : 0.7f, -0.4f);
            SpriteRenderer renderer = Make.Sprite(wheel, 0.4f, 0.4f);
            CircleCollider2D collider = wheel.AddComponent<CircleCollider2D>();
            collider.radius = 0.2f;
            Rigidbody2D body = wheel.AddComponent<Rigidbody2D>();
            // These fields are named by string ("wheel1Renderer", "wheel2Body" and so on), so the
            // names must match CarWreck's fields exactly, and renaming a field will not show up at
            // compile time.
            Make.Set(wreck, "wheel" + i + "Renderer", renderer);
            Make.Set(wreck, "wheel" + i + "Collider", collider);
            Make.Set(wreck, "wheel" + i + "Body", body);
        }
        // Each joint is connected after the loop, once Make.Set has filled wheel1Body and
        // wheel2Body.
        wreck.wheel1Joint.connectedBody = wreck.wheel1Body;
        wreck.wheel2Joint.connectedBody = wreck.wheel2Body;
        return car;
    }

    /// <summary>A bin with the sensor inside it that counts the bags it holds.</summary>
    static GameObject Bin()
    {
        // Cargo<Bin> makes Bin the object's BaseObject, so the same component is found again by
        // GetComponent to attach the sensor.
        GameObject go = Cargo<Bin>("bin", BaseObject.ObjectType.TYPE_BIN);
        GameObject sensor = Make.Obj("binSensor", go.transform);
        Make.Box(sensor, 0.4f, 0.4f).isTrigger = true;
        go.GetComponent<Bin>().binSensor = sensor.AddComponent<BinSensor>();
        return go;
    }

    /// <summary>Cement poured into a form: the level (root) rises as the sensor (child 0) is hit.</summary>
    static GameObject Cement()
    {
        GameObject cement = Make.Obj("cement");
        Make.Sprite(cement, 2, 0.4f);
        GameObject sensor = Make.Obj("cementSensor", cement.transform, 0, 0.2f);
        Make.Box(sensor, 2, 0.2f).isTrigger = true;
        // The sensor points back at the root, the cement level that is meant to rise; the sensor
        // starts 0.2 up, at the top of the 0.4 high sprite.
        sensor.AddComponent<CementSensor>().parentTransform = cement.transform;
        return cement;
    }

    /// <summary>A fire: the sensor (child 0) that water hits, with its fire and smoke.</summary>
    static GameObject Fire()
    {
        GameObject fire = Make.Obj("fire");
        GameObject sensorObject = Make.Obj("fireSensor", fire.transform);
        var sensor = sensorObject.AddComponent<FireSensor>();
        // The 0.6 offset is half the 1.2 height, so the trigger box spans from the sensor's origin
        // up to 1.2 above it.
        sensor.sensor = Make.Box(sensorObject, 1, 1.2f);
        sensor.sensor.isTrigger = true;
        sensor.sensor.offset = new Vector2(0, 0.6f);
        sensor.fireParticleSystem = Part<ParticleSystem>("flames", sensorObject.transform, 0, 0);
        // Smoke starts 1 above the flames. Both particle systems are children of the sensor, not
        // of the root.
        sensor.smokeParticleSystem = Part<ParticleSystem>("smoke", sensorObject.transform, 0, 1);
        return fire;
    }

    /// <summary>The hole to fill: its sensor box, scaled by the level, and its highlight.</summary>
    static GameObject Hole()
    {
        GameObject hole = Make.Obj("hole");
        var sensor = hole.AddComponent<HoleFillSensor>();
        sensor.spriteRenderer = Make.Sprite(hole, 1, 1);
        sensor.boxCollider = Make.Box(hole, 1, 1);
        // The hole's box only detects overlaps: as a trigger it does not block what falls into it.
        sensor.boxCollider.isTrigger = true;
        return hole;
    }

    static GameObject Platform<T>(string name) where T : BasePlatform
    {
        GameObject platform = Make.Obj(name);
        Make.Sprite(platform, 2, 0.3f);
        Make.Box(platform, 2, 0.3f);
        platform.AddComponent<Rigidbody2D>();
        // The platform script is added last, after its sprite, collider and Rigidbody2D are
        // already on the object.
        platform.AddComponent<T>();
        return platform;
    }

    /// <summary>A step button that a vehicle presses down on its slider, up at first.</summary>
    static StepButton StepButton(string name, Transform parent)
    {
        GameObject button = Make.Obj(name, parent);
        Make.Sprite(button, 0.8f, 0.2f);
        Make.Box(button, 0.8f, 0.2f);
        var step = button.AddComponent<StepButton>();
        step.sliderJoint = button.AddComponent<SliderJoint2D>();
        // A translation of 0.3 is the button's starting, raised position along its slider.
        step.sliderJoint.jointTranslation = 0.3f;
        return step;
    }

    /// <summary>A gate: its step button (child 0) and the gate that it moves (child 1).</summary>
    static GameObject Gate<T>(string name) where T : BaseActivatedFeature
    {
        GameObject root = Make.Obj(name);
        // Creation order sets the children: the button is made first, so it is child 0, and the
        // door second, so it is child 1. Swapping these lines would swap the indices.
        StepButton step = StepButton(name + "Button", root.transform);
        GameObject door = Make.Obj("door", root.transform);
        Make.Sprite(door, 0.4f, 1.5f);
        Make.Box(door, 0.4f, 1.5f);
        step.feature = door.AddComponent<T>();
        // mainBody and gateAudio are set by name because T is only known as a BaseActivatedFeature
        // here; they must exist on Gate and GateDown under these exact names.
        Make.Set(step.feature, "mainBody", door.AddComponent<Rigidbody2D>());
        Make.Set(step.feature, "gateAudio", Make.Audio(door));
        return root;
    }

    /// <summary>A part of a bridge that snaps into place when it is put on its ghost.</summary>
    static GameObject BridgePart(string name)
    {
        GameObject part = Make.Obj(name);
        Make.Sprite(part, 2, 0.3f);
        Make.Box(part, 2, 0.3f);
        part.AddComponent<Rigidbody2D>();
        var bridge = part.AddComponent<Bridge>();
        bridge.audioSource = Make.Audio(part);
        // Each bridge part gets its status art in addition to its own sprite, box, body and audio.
        bridge.statusSprite = Make.Art("status");
        return part;
    }

    /// <summary>A rotor on its motor; a button-controlled one has its start and stop buttons as children 0 and 1.</summary>
    static GameObject Rotor(string name, bool buttonControlled)
    {
        GameObject root = Make.Obj(name);
        var rotor = root.AddComponent<Rotor>();
        if (buttonControlled)
        {
            // Both buttons point at the same rotor. They are created before the blades, so with
            // buttons the blades are child 2; without them they are child 0.
            StepButton("startButton", root.transform).feature = rotor;
            StepButton("stopButton", root.transform).feature = rotor;
        }
        GameObject blades = Make.Obj("blades", root.transform);
        Make.Sprite(blades, 2, 0.2f);
        Make.Box(blades, 2, 0.2f);
        // The hinge that turns the rotor sits on the blades, not on the root that holds the Rotor
        // script.
        rotor.rotorJoint = blades.AddComponent<HingeJoint2D>();
        return root;
    }

    /// <summary>A conveyor: five moving segments between its left and right ends.</summary>
    static GameObject Conveyor()
    {
        GameObject root = Make.Obj("conveyor");
        var conveyor = root.AddComponent<Conveyor>();
        conveyor.left = Make.Obj("left", root.transform, -2, 0);
        conveyor.right = Make.Obj("right", root.transform, 2, 0);
        // This fills indexes 0 to 4 of segments, so the array the Conveyor script provides must
        // already hold at least five slots; otherwise the assignment throws.
        for (int i = 0; i < 5; i++)
        {
            // The centres are -1.6, -0.8, 0, 0.8 and 1.6. Each segment is 0.8 wide, so together
            // they cover -2 to 2, meeting the left and right ends exactly.
            GameObject segment = Make.Obj("segment" + i, root.transform, -1.6f + 0.8f * i, -0.02f);
            Make.Box(segment, 0.8f, 0.2f);
            segment.AddComponent<Rigidbody2D>();
            conveyor.segments[i] = segment.transform;
        }
        return root;
    }
}
