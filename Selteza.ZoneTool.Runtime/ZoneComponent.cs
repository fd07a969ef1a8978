/*
 * In Awake, turns each configured SimpleZone into its own trigger object with a BoxCollider
 * matching the zone's box. It then attaches behaviour according to the zone's TriggerScriptType:
 * either copies of another object's components, or a ZoneMessageSender that forwards trigger
 * events by method name.
 */
using UnityEngine;

namespace Selteza.ZoneTool.Runtime
{
    public class ZoneComponent : MonoBehaviour
    {
        /// <summary>
        /// Each entry yields one trigger object, created only in Awake.
        /// </summary>
        public System.Collections.Generic.List<SimpleZone> Zones = new System.Collections.Generic.List<SimpleZone>();

        private void Awake()
        {
            GenerateZones();
        }

        private void GenerateZones()
        {
            Zones.ForEach(z =>
                {
                    GenerateZone(z);
                });
        }

        private void GenerateZone(SimpleZone zone)
        {
            // Extents are world-space distances between opposite face centroids; the initial cube
            // under an unscaled parent gives 2 × 2 × 2. A corner layout that is no longer a box is
            // reduced to these three distances.
            var width = Vector3.Distance(zone.LeftCentroid, zone.RightCentroid);
            var depth = Vector3.Distance(zone.FrontCentroid, zone.BackCentroid);
            var height = Vector3.Distance(zone.TopCentroid, zone.BottomCentroid);

            var zoneObj = new GameObject(zone.Name);
            zoneObj.transform.position = zone.Centroid;
            // The trigger takes the zone parent's rotation and becomes a sibling of that parent,
            // not its child.
            zoneObj.transform.rotation = zone.gameObject.transform.rotation;
            zoneObj.transform.parent = zone.gameObject.transform.parent;
            zoneObj.layer = zone.Layer;

            var collider = zoneObj.AddComponent<BoxCollider>();
            // BoxCollider size is ordered x, y, z, hence width, height, depth.
            collider.size = new Vector3(width, height, depth);
            collider.isTrigger = true;

            if (zone.TriggerScriptType != TriggerScriptTypes.SendMessage && zone.TriggerScript)
            {
                try
                {
                    // Each component whose type name is not Transform is added again by type, and
                    // its public fields are copied by reflection. Properties and non-public fields
                    // are not carried over.
                    var components = zone.TriggerScript.GetComponents<Component>();
                    for(int i = 0; i < components.Length; i++) {
                        if(!components[i].GetType().Name.Equals("Transform")) {
                            var component = zoneObj.AddComponent(components[i].GetType());
                            var fields = components[i].GetType().GetFields();
                            foreach(var field in fields) {
                                field.SetValue(component, field.GetValue(components[i]));
                            }
                        }
                    }
                    // A scene instance used as the source is destroyed after copying, while a
                    // prefab source is left as it is.
                    if (zone.TriggerScriptType == TriggerScriptTypes.GameObjectInstance)
                    {
                        Destroy(zone.TriggerScript);
                    }
                }
                catch (System.Exception ex)
                {
                    // An exception ends copying for this zone only: the message-sender step and
                    // later zones still run, and a source that has not been reached yet is not
                    // destroyed.
                    Debug.LogException(ex);
                }
            }

            if (zone.TriggerScriptType == TriggerScriptTypes.SendMessage && zone.MessageReceiver)
            {
                var messageSender = zoneObj.AddComponent<ZoneMessageSender>();
                messageSender.Receiver = zone.MessageReceiver;
                // Null names become empty, which ZoneMessageSender treats as "do not send this
                // event".
                messageSender.OnEnter = string.IsNullOrEmpty(zone.MessageEnterHandler) ? string.Empty : zone.MessageEnterHandler;
                messageSender.OnStay = string.IsNullOrEmpty(zone.MessageStayHandler) ? string.Empty : zone.MessageStayHandler;
                messageSender.OnExit = string.IsNullOrEmpty(zone.MessageExitHandler) ? string.Empty : zone.MessageExitHandler;
            }
        }
    }
}
