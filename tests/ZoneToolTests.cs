/*
 * Checks SimpleZone and ZoneComponent. A new zone is expected to be eight hidden vertex objects
 * under its owner, with six faces that move independently. Awake should build a trigger
 * BoxCollider object beside the owner, sized and placed from those faces. Trigger scripts should
 * be copied onto that object in prefab and instance modes, and trigger messages forwarded to a
 * receiver by handler name. Each test drives the component through SendMessage.
 */
using System.Collections.Generic;
using Selteza.ZoneTool.Runtime;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Its Count field shows that a copied trigger script keeps its field values.
    /// </summary>
    public class TriggerScript : MonoBehaviour
    {
        public int Count;
    }

    public class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Records each forwarded message with the name of the entering object, so both order and
        /// count can be asserted.
        /// </summary>
        public List<string> Messages = new List<string>();

        private void Entered(Collider other)
        {
            this.Messages.Add("Entered " + other.gameObject.name);
        }

        private void Exited(Collider other)
        {
            this.Messages.Add("Exited " + other.gameObject.name);
        }
    }

    public class ZoneToolTests
    {
        // The zone's object has a parent, so that the trigger zone built beside it can be found there.
        private static SimpleZone Zone(TriggerScriptTypes type)
        {
            var zoneObj = new GameObject("Zone object");
            zoneObj.transform.parent = new GameObject("Root").transform;
            return new SimpleZone(zoneObj) { Name = "Zone", TriggerScriptType = type };
        }

        /// <summary>
        /// The owner is the first child of its parent, so the object that Awake builds beside it is
        /// expected as the second child, at index 1.
        /// </summary>
        private static GameObject Awake(SimpleZone zone)
        {
            var component = new GameObject("Zones").AddComponent<ZoneComponent>();
            component.Zones.Add(zone);
            component.gameObject.SendMessage("Awake");
            return zone.gameObject.transform.parent.GetChild(1).gameObject;
        }

        [Fact]
        public void NewZoneIsAHiddenBoxWhoseFacesMoveApart()
        {
            var parent = new GameObject("Parent");
            parent.transform.position = new Vector3(10, 0, 0);
            var zone = new SimpleZone(parent);
            // Eight vertex objects, one per box corner, hidden from both hierarchy and inspector.
            Assert.Equal(8, parent.transform.childCount);
            zone.Vertices.ForEach(v => Assert.Equal(HideFlags.HideInHierarchy | HideFlags.HideInInspector, v.hideFlags));
            // The top face centre starts 1 above the owner at (10,0,0); each face begins 1 from
            // the centre.
            Assert.Equal(new Vector3(10, 1, 0), zone.TopCentroid);

            zone.TranslateTop(new Vector3(0, 1, 0));
            zone.TranslateBottom(new Vector3(0, -1, 0));
            zone.TranslateLeft(new Vector3(-1, 0, 0));
            zone.TranslateRight(new Vector3(1, 0, 0));
            zone.TranslateFront(new Vector3(0, 0, 1));
            zone.TranslateBack(new Vector3(0, 0, -1));

            // Each face has moved 1 outward and now sits 2 from the centre, so the box is 4 across
            // on every axis and still centred on (10,0,0).
            Assert.Equal(new Vector3(10, 2, 0), zone.TopCentroid);
            Assert.Equal(new Vector3(10, -2, 0), zone.BottomCentroid);
            Assert.Equal(new Vector3(8, 0, 0), zone.LeftCentroid);
            Assert.Equal(new Vector3(12, 0, 0), zone.RightCentroid);
            Assert.Equal(new Vector3(10, 0, 2), zone.FrontCentroid);
            Assert.Equal(new Vector3(10, 0, -2), zone.BackCentroid);

            // The whole zone moves in world space, also once its owner has turned.
            parent.transform.rotation = Quaternion.Euler(0, 90, 0);
            // The turn about the owner keeps the centre at (10,0,0); Translate then adds (1,2,3)
            // in world axes, which gives (11,2,3).
            zone.Translate(new Vector3(1, 2, 3));
            Assert.Equal(new Vector3(11, 2, 3), zone.Centroid);
        }

        [Fact]
        public void AwakeBuildsASizedTriggerBesideTheZoneObject()
        {
            var zone = Zone(TriggerScriptTypes.SendMessage);
            zone.Layer = 3;
            zone.gameObject.transform.position = new Vector3(5, 0, 0);
            zone.gameObject.transform.rotation = Quaternion.Euler(0, 90, 0);
            // Turned with its owner, the right face looks along -Z.
            zone.TranslateRight(new Vector3(0, 0, -1));
            // In the zone's frame, X now runs from -1 to 2, Y from -1 to 3 and Z from -1 to 1. The
            // box is therefore 3 by 4 by 2, with its centre 0.5 along the right face's direction
            // and 1 up.
            zone.TranslateTop(new Vector3(0, 2, 0));

            var zoneObj = Awake(zone);

            Assert.Equal(("Zone", 3), (zoneObj.name, zoneObj.layer));
            // In world space that centre is (5,0,0) + 0.5 × (0,0,-1) + (0,1,0) = (5,1,-0.5), and
            // the trigger object takes the owner's rotation.
            Assert.Equal(new Vector3(5, 1, -0.5f), zoneObj.transform.position);
            Assert.Equal(Quaternion.Euler(0, 90, 0), zoneObj.transform.rotation);
            var collider = zoneObj.GetComponents<BoxCollider>()[0];
            Assert.True(collider.isTrigger);
            Assert.Equal(new Vector3(3, 4, 2), collider.size);
            // With no receiver or handler names set, no ZoneMessageSender is added.
            Assert.Empty(zoneObj.GetComponents<ZoneMessageSender>());
        }

        [Theory]
        [InlineData(TriggerScriptTypes.Prefab, true)]
        [InlineData(TriggerScriptTypes.GameObjectInstance, false)]
        public void AwakeCopiesTheTriggerScriptsWithTheirFields(TriggerScriptTypes type, bool kept)
        {
            var zone = Zone(type);
            zone.TriggerScript = new GameObject("Trigger script");
            zone.TriggerScript.AddComponent<TriggerScript>().Count = 7;

            var zoneObj = Awake(zone);

            // There are three components: the Transform, the trigger BoxCollider and the copied
            // TriggerScript, whose Count is still 7. Prefab mode keeps the source object; instance
            // mode destroys it.
            Assert.Equal(3, zoneObj.GetComponents<Component>().Length);
            Assert.Equal(7, zoneObj.GetComponents<TriggerScript>()[0].Count);
            Assert.Equal(kept, (bool)zone.TriggerScript);
        }

        [Fact]
        public void TriggerMessagesReachTheReceiverWhereAHandlerIsNamed()
        {
            var zone = Zone(TriggerScriptTypes.SendMessage);
            zone.MessageReceiver = new GameObject("Receiver");
            var receiver = zone.MessageReceiver.AddComponent<Receiver>();
            zone.MessageEnterHandler = "Entered";
            zone.MessageExitHandler = "Exited";
            var zoneObj = Awake(zone);
            var other = new GameObject("Player").AddComponent<BoxCollider>();

            zoneObj.SendMessage("OnTriggerEnter", other);
            zoneObj.SendMessage("OnTriggerStay", other);
            zoneObj.SendMessage("OnTriggerExit", other);

            // No stay handler is named, so OnStay is empty and only the enter and exit messages
            // arrive.
            Assert.Equal(string.Empty, zoneObj.GetComponents<ZoneMessageSender>()[0].OnStay);
            Assert.Equal(new[] { "Entered Player", "Exited Player" }, receiver.Messages);
        }
    }
}
