/*
 * Holds brush, shadow, wind and distance settings along with arrays of grass and detail batches,
 * whose nested classes record meshes, materials, renderers and a bounding sphere for each batch. A
 * Grass batch is referenced by a ShrubberySub, which reads its centroid and radius to cull it by
 * camera distance. At runtime the component only drives the grass wave animation, writing elapsed
 * real time into the material of every grass collection.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Shrubbery")]
public class Shrubbery : MonoBehaviour
{
    public Transform shrubberyObject;
    public MeshCollider[] colliders;
    public Renderer[] renderers;
    public GameObject[] colliderObjects;

    public bool ignoreGrass;
    [System.Serializable]
    public class GrassCollection
    {
        public bool selected;
        public bool popup;
        public GUIStyle selectorStyle;
        public List<int> indices;
        public float scale;
        public float variation;
        public Texture2D texture;
        public Material material;

        /// <summary>
        /// Creating the list and style here means a new collection starts with empty indices rather
        /// than a null list.
        /// </summary>
        public GrassCollection()
        {
            indices = new List<int>();
            selectorStyle = new GUIStyle();
        }
    }
    public GrassCollection[] grassCollections;

    [System.Serializable]
    public class Grass
    {
        public Texture2D texture;
        public Material normalMat;
        public GameObject gobject;
        public ShrubberySub sub;
        public MeshFilter container;
        public MeshRenderer renderer;

        /// <summary>
        /// The centroid and radius form a bounding sphere that ShrubberySub tests against cameras;
        /// a radius of zero leaves the renderer untouched by that culling.
        /// </summary>
        public Vector3 centroid;
        public Vector3 centroid_last;
        public float radius;

        public int allocated;
        public int count;
    }
    public Grass[] grasses;

    [System.Serializable]
    public class DetailCollection
    {
        public bool selected;
        public bool popup;
        public GUIStyle selectorStyle;
        public List<int> indices;
        public float scale;
        public float variation;
        public Texture2D preview;

        public DetailCollection()
        {
            indices = new List<int>();
            selectorStyle = new GUIStyle();
        }
    }
    public DetailCollection[] detailCollections;

    [System.Serializable]
    public class Detail
    {
        public Material material;
        public Mesh mesh;
        public int vertCount;
        public int triCount;
        public float size;
        public Texture2D preview;
        public GameObject gobject;
        public MeshFilter container;
        public MeshRenderer renderer;

        public Vector3 centroid;
        public Vector3 centroid_last;
        public float radius;

        public Vector3[] positions;
        public Vector3[] normals;
        public float[] rotations;
        public float[] scales;

        public int allocated;
        public int count;
        public int vertInd;
        public int triInd;
    }
    public Detail[] details;

    public float brushSize = 10.0f;
    public float brushStrength = 50.0f;
    public bool castShadows = true;
    public bool receiveShadows = true;
    public float maxPaintAngle = 90.0f;
    public float lean = 0.5f;
    public float jitter = 0.05f;
    public float waveSpeed = 0.5f;
    public float waveSize = 0.5f;
    public float windAmount = 0.5f;

    public float fadeDistance = 450.0f;
    public float maxDistance = 500.0f;

    void Update()
    {
        foreach (GrassCollection gc in grassCollections)
        {
            // The vector is read back before writing so that only its x component changes and the
            // other three keep their stored values.
            Vector4 vec = gc.material.GetVector("_WaveAndDistance");
            // realtimeSinceStartup ignores Time.timeScale, so the waves keep moving while the game
            // is paused; at 20 seconds with waveSpeed 0.5, x becomes 10.
            vec.x = Time.realtimeSinceStartup * waveSpeed;
            gc.material.SetVector("_WaveAndDistance", vec);
        }
    }
}
