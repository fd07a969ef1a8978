using System;
using System.Linq;
using Selteza.BoundaryTool.Runtime;
using Selteza.ZoneTool.Runtime;
using UnityEngine;

namespace Example
{
    // The script that a scene's trigger script object would hold.
    public class Greeter : MonoBehaviour
    {
        public string Greeting;
    }

    // The script of a scene's message receiver: prints the zone messages that it gets.
    public class Doorbell : MonoBehaviour
    {
        private void Entered(Collider other)
        {
            Console.WriteLine($"  Doorbell: {other.gameObject.name} entered");
        }

        private void Exited(Collider other)
        {
            Console.WriteLine($"  Doorbell: {other.gameObject.name} left");
        }
    }

    // Plays the Unity engine's part: builds what a scene would hold, fills the fields that it would have saved,
    // and sends the engine's messages.
    public static class Program
    {
        public static void Main()
        {
            // The three runs build their own objects, so their order only sets the order of the
            // printed lines.
            Boundaries();
            Zones();
            Grass();
        }

        private static void Boundaries()
        {
            // Only each segment's Start is given here; Connect fills in the ends.
            var walls = new BoundaryGroup { Name = "Walls", Height = 3, Depth = 0.5f, ClosedGroup = true, UpdateFlags = BoundaryUpdateFlags.Runtime };
            walls.Segments.Add(new BoundarySegment { Name = "South", Start = new Vector3(0, 0, 0) });
            walls.Segments.Add(new BoundarySegment { Name = "East", Start = new Vector3(4, 0, 0) });
            walls.Segments.Add(new BoundarySegment { Name = "North", Start = new Vector3(4, 0, 3) });
            // After Connect, South runs from (0,0,0) to (4,0,0), East from (4,0,0) to (4,0,3) and
            // North from (4,0,3) back to (0,0,0). The loop closes because the group is closed and
            // has three segments; the tests expect a closed group of two segments to stay open.
            walls.Connect();
            // DeepClone gives the fence its own segments, so the Translate below moves only the
            // fence, by 10 along X. The clone carries no built GameObject, so Awake builds one for
            // it.
            var fence = walls.DeepClone();
            fence.Name = "Fence";
            fence.DepthAnchor = DepthAnchorTypes.Left;
            fence.UpdateFlags = BoundaryUpdateFlags.Editor;
            fence.Translate(new Vector3(10, 0, 0));

            var data = new GameObject("Boundaries").AddComponent<BoundaryData>();
            data.Groups.Add(walls);
            data.Groups.Add(fence);
            // Awake builds one child object per group under the data object and, under that, one
            // object with a BoxCollider per segment.
            data.gameObject.SendMessage("Awake");
            data.Groups.ForEach(g => g.Segments.ForEach(s =>
            {
                // Index 0 assumes each built segment object carries a box collider; an empty array
                // would throw here.
                var collider = s.GameObject.GetComponents<BoxCollider>()[0];
                var transform = s.GameObject.transform;
                Console.WriteLine($"{transform.parent.gameObject.name}/{s.GameObject.name}: at {transform.position}, size {collider.size}, centre {collider.center}, local X {transform.rotation * Vector3.right}");
            }));

            // The objects are kept before FixedUpdate so that a rebuilt group, whose GameObject is
            // replaced, can be told from a kept one. The Runtime walls are expected to print
            // "built again" and the Editor fence "kept".
            var built = data.Groups.Select(g => g.GameObject).ToList();
            data.gameObject.SendMessage("FixedUpdate");
            data.Groups.ForEach(g => Console.WriteLine($"After FixedUpdate, {g.Name}: {(built.Contains(g.GameObject) ? "kept" : "built again")}"));
        }

        private static SimpleZone Zone(Transform level, string name, TriggerScriptTypes type)
        {
            // The owner is made a child of the level, so the trigger object that Awake builds
            // beside it also lands under the level, where the loop below finds it.
            var zoneObj = new GameObject(name + " zone");
            zoneObj.transform.parent = level;
            return new SimpleZone(zoneObj) { Name = name, TriggerScriptType = type };
        }

        private static void Zones()
        {
            var level = new GameObject("Level").transform;
            // In Prefab mode the greeter object is copied onto the trigger zone and left in place.
            var shop = Zone(level, "Shop", TriggerScriptTypes.Prefab);
            shop.TriggerScript = new GameObject("Greeter prefab");
            shop.TriggerScript.AddComponent<Greeter>().Greeting = "Welcome";
            // Raises only the top face by 1, which makes the Shop zone taller.
            shop.TranslateTop(new Vector3(0, 1, 0));
            // In instance mode the greeter is copied and the scene instance is destroyed; the line
            // printed further down shows this as True.
            var exit = Zone(level, "Exit", TriggerScriptTypes.GameObjectInstance);
            var instance = new GameObject("Greeter instance");
            instance.AddComponent<Greeter>().Greeting = "Goodbye";
            exit.TriggerScript = instance;
            exit.TranslateRight(new Vector3(2, 0, 0));
            // In SendMessage mode, enter and exit events are forwarded to the Doorbell by handler
            // name; no stay handler is named.
            var door = Zone(level, "Door", TriggerScriptTypes.SendMessage);
            door.MessageReceiver = new GameObject("Doorbell");
            door.MessageReceiver.AddComponent<Doorbell>();
            door.MessageEnterHandler = "Entered";
            door.MessageExitHandler = "Exited";
            door.TranslateFront(new Vector3(0, 0, 1));

            var zones = new GameObject("Zones").AddComponent<ZoneComponent>();
            zones.Zones.AddRange(new[] { shop, exit, door });
            zones.gameObject.SendMessage("Awake");
            GameObject doorObj = null;
            // The level holds both the zone owner objects and the built trigger objects. Only the
            // trigger objects carry a BoxCollider; for the others FirstOrDefault gives null, which
            // the implicit bool treats as false.
            for (var i = 0; i < level.childCount; i++)
            {
                var zoneObj = level.GetChild(i).gameObject;
                var collider = zoneObj.GetComponents<BoxCollider>().FirstOrDefault();
                if (collider)
                {
                    var greeting = zoneObj.GetComponents<Greeter>().FirstOrDefault()?.Greeting;
                    Console.WriteLine($"Zone {zoneObj.name}: trigger {collider.isTrigger}, at {zoneObj.transform.position}, size {collider.size}, components {string.Join(", ", zoneObj.GetComponents<Component>().Select(c => c.GetType().Name))}{(greeting == null ? "" : ", greeting " + greeting)}");
                    // The built object takes the zone's Name, "Door", while its owner is named
                    // "Door zone", so this keeps the object that receives the trigger messages.
                    doorObj = zoneObj.name == "Door" ? zoneObj : doorObj;
                }
            }

            // A destroyed Object converts to false, so this prints True once Awake has destroyed
            // the instance-mode greeter.
            Console.WriteLine($"Greeter instance destroyed: {!instance}");
            var visitor = new GameObject("Visitor").AddComponent<BoxCollider>();
            // OnTriggerStay is sent too, but no stay handler is named, so the Doorbell is expected
            // to print one entered line and one left line only.
            foreach (var message in new[] { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" })
            {
                Console.WriteLine($"{message} sent to the Door zone");
                doorObj.SendMessage(message, visitor);
            }
        }

        private static void Grass()
        {
            var material = new Material();
            // Update rewrites only x, from the clock and the shrubbery's wave speed, and keeps y,
            // z and w as set here.
            material.SetVector("_WaveAndDistance", new Vector4(0, 0.5f, 450, 500));
            var shrubbery = new GameObject("Shrubbery").AddComponent<Shrubbery>();
            shrubbery.grassCollections = new[] { new Shrubbery.GrassCollection { material = material } };
            shrubbery.gameObject.SendMessage("Update");
            shrubbery.gameObject.SendMessage("Update");
            Console.WriteLine($"_WaveAndDistance after two Updates, at {Time.realtimeSinceStartup:F2} s: {material.GetVector("_WaveAndDistance")}");

            var batch = new GameObject("Grass batch");
            var sub = batch.AddComponent<ShrubberySub>();
            // The batch is given the shrubbery's culling distance so that both use the same limit.
            sub.maxDistance = shrubbery.maxDistance;
            // The batch has radius 10 and is centred 50 ahead of the origin along Z; it is drawn
            // by the batch object's own MeshRenderer.
            sub.grass = new Shrubbery.Grass { centroid = new Vector3(0, 0, 50), radius = 10, renderer = batch.AddComponent<MeshRenderer>() };
            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            // The camera is unturned, so it looks along +Z. It stands first at the origin, 50 from
            // the batch centre, then at z = -600, 650 from it; whether each position is near
            // enough depends on maxDistance.
            foreach (var z in new[] { 0f, -600f })
            {
                camera.transform.position = new Vector3(0, 0, z);
                batch.SendMessage("Update");
                Console.WriteLine($"Camera at {camera.transform.position}: grass batch renderer enabled {sub.grass.renderer.enabled}");
                batch.SendMessage("OnDrawGizmos");
            }
        }
    }
}
