/*
 * Holds one named set of segments together with the height, depth, anchor, layer and update flags
 * that BoundaryData applies to every collider built from them. Its helpers join segment ends,
 * shift all points, average midpoints and copy the settings into an independent group.
 */
using System;
using System.Collections.Generic;
using Selteza.Common.Runtime;
using UnityEngine;

namespace Selteza.BoundaryTool.Runtime
{
    [Serializable]
    public sealed class BoundaryGroup : IDeepCloneable<BoundaryGroup>
    {
        public string Name;
        public Color GroupColor;
        public float Height;
        public float Depth;
        public DepthAnchorTypes DepthAnchor;
        public bool ShowFoldout;
        public bool ClosedGroup;
        public int Layer;
        public BoundaryUpdateFlags UpdateFlags;
        public GameObject GameObject;
        public List<BoundarySegment> Segments = new List<BoundarySegment>();

        /// <summary>
        /// Moves each End onto the next segment's Start, while Starts stay fixed. With ClosedGroup
        /// and at least three segments, the last End also snaps to the first Start, so three
        /// segments form a closed triangle but two remain an open line.
        /// </summary>
        public void Connect()
        {
            for (var i = 0; i < this.Segments.Count - 1; i++)
            {
                this.Segments[i].End = this.Segments[i + 1].Start;
            }

            if (this.ClosedGroup && this.Segments.Count > 2)
            {
                this.Segments[this.Segments.Count - 1].End = this.Segments[0].Start;
            }
        }

        public void Translate(Vector3 delta)
        {
            Segments.ForEach(s =>
            {
                s.Start += delta;
                s.End += delta;
            });
        }

        /// <summary>
        /// Averages segment midpoints, not corner points. With no segments, the result is zero
        /// divided by zero, so every component is NaN.
        /// </summary>
        public Vector3 GetCentroid()
        {
            var centroid = Vector3.zero;
            Segments.ForEach(s => centroid += s.Midpoint());
            return centroid / Segments.Count;
        }

        /// <summary>
        /// GameObject is not copied, so the clone has no scene objects until it is built. Each
        /// segment is cloned, so moving the clone leaves the source points unchanged.
        /// </summary>
        public BoundaryGroup DeepClone()
        {
            var clone = new BoundaryGroup();
            clone.Name = this.Name;
            clone.GroupColor = this.GroupColor;
            clone.Height = this.Height;
            clone.Depth = this.Depth;
            clone.DepthAnchor = this.DepthAnchor;
            clone.ShowFoldout = this.ShowFoldout;
            clone.ClosedGroup = this.ClosedGroup;
            clone.Layer = this.Layer;
            clone.UpdateFlags = this.UpdateFlags;
            clone.Segments = new List<BoundarySegment>();
            Segments.ForEach(s => clone.Segments.Add(s.DeepClone()));
            return clone;
        }
    }
}
