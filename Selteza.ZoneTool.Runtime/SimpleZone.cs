/*
 * Models a box-shaped zone as eight hidden child GameObjects at the corners of a cube around a
 * parent object, so the box is reshaped by moving those corners. The constructor lays the corners
 * out in a fixed order. Every face centroid property and face translate method picks corners by
 * index from that order: top and bottom differ in y, front and back in z, and left and right in x.
 * Moving one face shifts only its four corners, which stretches or shrinks the box, while
 * Translate moves all eight. ZoneComponent later reads the centroids to size a trigger collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selteza.ZoneTool.Runtime
{
    [Serializable]
    public class SimpleZone
    {
        /// <summary>
        /// Corner objects in constructor order. The index-based members need at least eight entries
        /// in exactly this order, and reordering them changes which faces those members name.
        /// </summary>
        public List<GameObject> Vertices;

        public Color color;

        /// <summary>
        /// ZoneComponent uses this as the name of the generated trigger object.
        /// </summary>
        public string Name;

        /// <summary>
        /// The parent the corners are created under. ZoneComponent copies its rotation and places
        /// the trigger object under this object's own parent.
        /// </summary>
        public GameObject gameObject;

        public GameObject TriggerScript;

        /// <summary>
        /// Chooses whether ZoneComponent copies components from TriggerScript or adds a message
        /// sender aimed at MessageReceiver.
        /// </summary>
        public TriggerScriptTypes TriggerScriptType;

        public GameObject MessageReceiver;

        /// <summary>
        /// Method names sent to MessageReceiver; a null or empty name turns that event off.
        /// </summary>
        public string MessageEnterHandler;

        public string MessageStayHandler;

        public string MessageExitHandler;

        /// <summary>
        /// Layer given to the generated trigger object.
        /// </summary>
        public int Layer;

        [HideInInspector]
        public bool Foldout = true;

        public Mesh EditorMesh;

        public Material EditorMaterial;

        public Vector3 Centroid
        {
            get
            {
                // Averages the world positions of all corners; the initial cube under an unscaled,
                // unrotated parent at the origin gives (0, 0, 0). An empty list divides by zero
                // and yields NaN components.
                Vector3 result = new Vector3();
                Vertices.ForEach(v => result += v.transform.position);
                return result/Vertices.Count;
            }
        }

        public Vector3 TopCentroid
        {
            // Mean of corners 0, 1, 4 and 5, which sit at local y = +1; the initial cube under an
            // unscaled parent at the origin gives (0, 1, 0).
            get { return (Vertices[0].transform.position + Vertices[1].transform.position + Vertices[4].transform.position + Vertices[5].transform.position) / 4f; }
        }

        public Vector3 BottomCentroid
        {
            // Mean of corners 2, 3, 6 and 7, which sit at local y = -1.
            get { return (Vertices[2].transform.position + Vertices[3].transform.position + Vertices[6].transform.position + Vertices[7].transform.position) / 4f; }
        }

        public Vector3 FrontCentroid
        {
            // Mean of corners 0 to 3, which sit at local z = +1.
            get { return (Vertices[0].transform.position + Vertices[1].transform.position + Vertices[2].transform.position + Vertices[3].transform.position) / 4f; }
        }

        public Vector3 BackCentroid
        {
            // Mean of corners 4 to 7, which sit at local z = -1.
            get { return (Vertices[4].transform.position + Vertices[5].transform.position + Vertices[6].transform.position + Vertices[7].transform.position) / 4f; }
        }

        public Vector3 LeftCentroid
        {
            // Mean of corners 0, 3, 4 and 7, which sit at local x = -1.
            get { return (Vertices[0].transform.position + Vertices[3].transform.position + Vertices[4].transform.position + Vertices[7].transform.position) / 4f; }
        }

        public Vector3 RightCentroid
        {
            // Mean of corners 1, 2, 5 and 6, which sit at local x = +1.
            get { return (Vertices[1].transform.position + Vertices[2].transform.position + Vertices[5].transform.position + Vertices[6].transform.position) / 4f; }
        }

        /// <summary>
        /// Builds the default box: eight corners at ±1 on each local axis of the parent, a cube two
        /// units wide in parent space, centred on the parent's origin.
        /// </summary>
        public SimpleZone(GameObject parent)
        {
            gameObject = parent;
            Vertices = new List<GameObject>();

            var vertex0 = new GameObject();
            var vertex1 = new GameObject();
            var vertex2 = new GameObject();
            var vertex3 = new GameObject();
            var vertex4 = new GameObject();
            var vertex5 = new GameObject();
            var vertex6 = new GameObject();
            var vertex7 = new GameObject();

            vertex0.name = "vertex";
            // The parent is assigned before localPosition so the coordinates are read in the
            // parent's space. Reparenting afterwards would keep the world position instead.
            vertex0.transform.parent = gameObject.transform;
            vertex0.transform.localPosition = new Vector3(-1, 1, 1);
            vertex0.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex1.name = "vertex";
            vertex1.transform.parent = gameObject.transform;
            vertex1.transform.localPosition = new Vector3(1, 1, 1);
            vertex1.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex2.name = "vertex";
            vertex2.transform.parent = gameObject.transform;
            vertex2.transform.localPosition = new Vector3(1, -1, 1);
            vertex2.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex3.name = "vertex";
            vertex3.transform.parent = gameObject.transform;
            vertex3.transform.localPosition = new Vector3(-1, -1, 1);
            vertex3.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex4.name = "vertex";
            vertex4.transform.parent = gameObject.transform;
            vertex4.transform.localPosition = new Vector3(-1, 1, -1);
            vertex4.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex5.name = "vertex";
            vertex5.transform.parent = gameObject.transform;
            vertex5.transform.localPosition = new Vector3(1, 1, -1);
            vertex5.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex6.name = "vertex";
            vertex6.transform.parent = gameObject.transform;
            vertex6.transform.localPosition = new Vector3(1, -1, -1);
            vertex6.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            vertex7.name = "vertex";
            vertex7.transform.parent = gameObject.transform;
            vertex7.transform.localPosition = new Vector3(-1, -1, -1);
            vertex7.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;

            // The add order fixes the indices that the face centroids and face translations rely
            // on.
            Vertices.Add(vertex0);
            Vertices.Add(vertex1);
            Vertices.Add(vertex2);
            Vertices.Add(vertex3);
            Vertices.Add(vertex4);
            Vertices.Add(vertex5);
            Vertices.Add(vertex6);
            Vertices.Add(vertex7);

            color = Color.cyan;
        }

        public void Translate(Vector3 delta)
        {
            // Shifts every corner in world space by the same delta, so the box keeps its size and
            // shape.
            Vertices.ForEach(v => v.transform.position += delta);
        }

        public void TranslateTop(Vector3 delta)
        {
            // Moves only the y = +1 corners while the bottom stays put. For the initial cube, a
            // delta of (0, 1, 0) lifts the top from y 1 to 2, and the height ZoneComponent
            // measures grows from 2 to 3.
            Vertices[0].transform.position += delta;
            Vertices[1].transform.position += delta;
            Vertices[4].transform.position += delta;
            Vertices[5].transform.position += delta;
        }

        public void TranslateBottom(Vector3 delta)
        {
            // Moves only the y = -1 corners; a negative y delta extends the box downward.
            Vertices[2].transform.position += delta;
            Vertices[3].transform.position += delta;
            Vertices[6].transform.position += delta;
            Vertices[7].transform.position += delta;
        }

        public void TranslateLeft(Vector3 delta)
        {
            // Moves only the x = -1 corners.
            Vertices[0].transform.position += delta;
            Vertices[3].transform.position += delta;
            Vertices[4].transform.position += delta;
            Vertices[7].transform.position += delta;
        }

        public void TranslateRight(Vector3 delta)
        {
            // Moves only the x = +1 corners.
            Vertices[1].transform.position += delta;
            Vertices[2].transform.position += delta;
            Vertices[5].transform.position += delta;
            Vertices[6].transform.position += delta;
        }

        public void TranslateFront(Vector3 delta)
        {
            // Moves only the z = +1 corners.
            Vertices[0].transform.position += delta;
            Vertices[1].transform.position += delta;
            Vertices[2].transform.position += delta;
            Vertices[3].transform.position += delta;
        }

        public void TranslateBack(Vector3 delta)
        {
            // Moves only the z = -1 corners.
            Vertices[4].transform.position += delta;
            Vertices[5].transform.position += delta;
            Vertices[6].transform.position += delta;
            Vertices[7].transform.position += delta;
        }
    }
}
