/*
 * Builds scene colliders from the serialized groups, with one child object per group and under it
 * one box-collider child per segment. Awake builds every group once, and each FixedUpdate rebuilds
 * only the groups whose flags match the editor-or-build environment. Each rebuild writes the new
 * objects back into the group and segment fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selteza.BoundaryTool.Runtime
{
    public sealed class BoundaryData : MonoBehaviour
    {
        public float DefaultHeight = 3f;
        public List<BoundaryGroup> Groups = new List<BoundaryGroup>();

        private void Awake()
        {
            GenerateBoundaries(true);
        }

        private void FixedUpdate()
        {
            GenerateBoundaries(false);
        }

        /// <summary>
        /// The force argument skips the flag test, and Application.isEditor picks which flag
        /// counts, so an Editor-only group is rebuilt every physics step while playing in the
        /// editor but never in a build.
        /// </summary>
        private void GenerateBoundaries(bool force)
        {
            Groups.ForEach(g =>
            {
                if (force
                    || ((g.UpdateFlags & BoundaryUpdateFlags.Runtime) == BoundaryUpdateFlags.Runtime && !Application.isEditor)
                    || ((g.UpdateFlags & BoundaryUpdateFlags.Editor) == BoundaryUpdateFlags.Editor && Application.isEditor))
                {
                    if (g.GameObject)
                    {
                        // Segment objects are parented to the group object, so destroying the
                        // group removes them too. Unity carries out the destruction at the end of
                        // the frame.
                        Destroy(g.GameObject);
                    }
                    
                    var groupObj = new GameObject(g.Name);
                    g.GameObject = groupObj;
                    groupObj.transform.parent = this.gameObject.transform;
                    
                    g.Segments.ForEach(s =>
                    {
                        var segmentObj = new GameObject(s.Name);
                        s.GameObject = segmentObj;
                        segmentObj.transform.parent = groupObj.transform;
                        segmentObj.layer = g.Layer;
                        
                        var collider = segmentObj.AddComponent<BoxCollider>();
                        collider.size = s.GetSize(g.Height, g.Depth);
                        collider.center = s.GetCenter(g.Height, g.Depth, g.DepthAnchor);

                        var rot = s.GetYAxisRotation();
                        if (rot != Quaternion.identity)
                        {
                            segmentObj.transform.rotation = rot;
                        }
                        
                        // After the look rotation, local Z runs from End toward Start. Turning 90°
                        // about Y lays local X, which holds the segment length in the collider
                        // size, along the segment.
                        segmentObj.transform.Rotate(0, 90, 0);
                        // Placing the object at the midpoint centres the collider's length on the
                        // segment.
                        segmentObj.transform.position = s.Midpoint();

                    });
                }
            });
        }
    }
}
