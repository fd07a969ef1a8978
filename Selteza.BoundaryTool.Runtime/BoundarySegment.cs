/*
 * Defines one straight boundary piece by its Start and End points. From those points it derives
 * the size, local offset, facing and world position that BoundaryData gives the segment's box
 * collider.
 */
using System;
using Selteza.Common.Runtime;
using UnityEngine;

namespace Selteza.BoundaryTool.Runtime
{
    [Serializable]
    public sealed class BoundarySegment : IDeepCloneable<BoundarySegment>
    {
        public string UniqueId;
        public string Name;
        public Vector3 Start;
        public Vector3 End;
        public bool ShowFoldout;
        
        /// <summary>
        /// These fields are used to save relevant data/objects in memory when iterating in code 
        /// </summary>
        public GameObject GameObject;
        public Mesh EditorMesh;
        public Material EditorMaterial;
        
        public Vector3 Midpoint ()
        {
            return new Vector3((this.Start.x + this.End.x) / 2, (this.Start.y + this.End.y) / 2, (this.Start.z + this.End.z) / 2);
        }
        
        /// <summary>
        /// X is the straight Start-to-End length. A segment from (0,0,0) to (3,0,4) with height 2
        /// and depth 0.5 gives (5, 2, 0.5).
        /// </summary>
        public Vector3 GetSize(float height, float depth)
        {
            return new Vector3(Vector3.Distance(this.Start, this.End), height, depth);
        }

        /// <summary>
        /// Y is half the height, so the box stands on the segment line. Left and Right shift it by
        /// half the depth to either side along local Z, and any other value leaves the center at
        /// zero.
        /// </summary>
        public Vector3 GetCenter(float height, float depth, DepthAnchorTypes depthAnchor)
        {
            var center = new Vector3();
            
            switch (depthAnchor)
            {
                case DepthAnchorTypes.Center:
                    center = new Vector3(0, height / 2, 0);
                    break;
                case DepthAnchorTypes.Left:
                    center = new Vector3(0, height / 2, depth / 2);
                    break;
                case DepthAnchorTypes.Right:
                    center = new Vector3(0, height / 2, (depth / 2) * -1f);
                    break;
            }

            return center;
        }
        
        public Quaternion GetYAxisRotation()
        {
            // Points from End back to Start. When the two points coincide, normalized yields zero,
            // and identity is returned instead of looking along a zero vector.
            var direction = (this.Start - this.End).normalized;
            if (direction != Vector3.zero)
            {
                return Quaternion.LookRotation(direction);
            }
            else
            {
                return Quaternion.identity;
            }
        }

        public BoundarySegment DeepClone()
        {
            // UniqueId, GameObject and the editor mesh and material are left unset on the copy.
            return new BoundarySegment { Name = this.Name, ShowFoldout = this.ShowFoldout, Start = this.Start, End = this.End };
        }
    }
}
