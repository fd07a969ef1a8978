/*
 * Checks the boundary tool against geometry worked out by hand. Awake is expected to turn each
 * group into a named child object holding one box collider per segment. FixedUpdate should rebuild
 * groups according to their update flags and whether the editor is running, and Connect should
 * chain segment ends. The tests also cover the clones, centroids, sizes, centres and rotations
 * that groups and segments compute. Each test builds its groups directly and drives the component
 * through SendMessage.
 */
using System.Collections.Generic;
using Selteza.BoundaryTool.Runtime;
using Selteza.Common.Runtime;
using UnityEngine;
using Xunit;

// The tests set the stand-in's static state (Application, the cameras), so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BoundaryToolTests
    {
        private static BoundarySegment Segment(string name, Vector3 start, Vector3 end)
        {
            return new BoundarySegment { Name = name, Start = start, End = end };
        }

        /// <summary>
        /// Plays the engine's part: adds the groups to a fresh BoundaryData and sends Awake, which
        /// builds their objects.
        /// </summary>
        private static BoundaryData Awake(params BoundaryGroup[] groups)
        {
            var data = new GameObject("Boundaries").AddComponent<BoundaryData>();
            data.Groups.AddRange(groups);
            data.gameObject.SendMessage("Awake");
            return data;
        }

        [Fact]
        public void AwakeBuildsAColliderPerSegmentAlongIt()
        {
            var group = new BoundaryGroup { Name = "Wall", Height = 3, Depth = 0.5f, Layer = 5 };
            group.Segments.Add(Segment("South", new Vector3(0, 0, 0), new Vector3(4, 0, 0)));
            group.Segments.Add(Segment("East", new Vector3(4, 0, 0), new Vector3(4, 0, 2)));

            var data = Awake(group);

            Assert.Equal(1, data.transform.childCount);
            var groupObj = data.transform.GetChild(0);
            Assert.Equal("Wall", groupObj.gameObject.name);
            Assert.Same(group.GameObject, groupObj.gameObject);
            // South runs 4 along X. Its object sits at the midpoint (2,0,0) with local X along
            // (1,0,0), and its collider is 4 long, 3 high (Height) and 0.5 deep (Depth). East runs
            // 2 along Z from (4,0,0), which gives position (4,0,1), size (2,3,0.5) and local X
            // along (0,0,1).
            var expected = new[] { (new Vector3(2, 0, 0), new Vector3(4, 3, 0.5f), new Vector3(1, 0, 0)), (new Vector3(4, 0, 1), new Vector3(2, 3, 0.5f), new Vector3(0, 0, 1)) };
            for (var i = 0; i < 2; i++)
            {
                var segmentObj = groupObj.GetChild(i);
                Assert.Equal(group.Segments[i].Name, segmentObj.gameObject.name);
                // The group's Layer of 5 is expected on every segment object.
                Assert.Equal(5, segmentObj.gameObject.layer);
                Assert.Equal(expected[i].Item1, segmentObj.position);
                Assert.Equal(expected[i].Item3, segmentObj.rotation * Vector3.right);
                var collider = segmentObj.gameObject.GetComponents<BoxCollider>()[0];
                Assert.Equal(expected[i].Item2, collider.size);
                // The collider centre is lifted by half the height, 3 / 2 = 1.5, so the box stands
                // on the segment; the default anchor adds no sideways offset.
                Assert.Equal(new Vector3(0, 1.5f, 0), collider.center);
            }
        }

        [Fact]
        public void FixedUpdateRebuildsRuntimeGroupsInThePlayerAndEditorGroupsInTheEditor()
        {
            var runtime = new BoundaryGroup { Name = "Runtime", UpdateFlags = BoundaryUpdateFlags.Runtime };
            var editor = new BoundaryGroup { Name = "Editor", UpdateFlags = BoundaryUpdateFlags.Editor };
            var none = new BoundaryGroup { Name = "None" };
            var data = Awake(runtime, editor, none);
            // The objects are kept before FixedUpdate so that a rebuild, which replaces
            // GameObject, can be told from a kept group.
            var built = new List<GameObject> { runtime.GameObject, editor.GameObject, none.GameObject };

            data.gameObject.SendMessage("FixedUpdate");

            // Outside the editor only the Runtime group is rebuilt: its old object is destroyed
            // and a live new one takes its place. The child count of 3 shows that no old object is
            // left under the data object.
            Assert.False(built[0]);
            Assert.True(runtime.GameObject && runtime.GameObject != built[0]);
            Assert.Same(built[1], editor.GameObject);
            Assert.Same(built[2], none.GameObject);
            Assert.Equal(3, data.transform.childCount);

            // In the editor the roles swap: the Editor group is rebuilt and the Runtime group is
            // kept. A group with no flags is rebuilt in neither case.
            Application.isEditor = true;
            try
            {
                built = new List<GameObject> { runtime.GameObject, editor.GameObject, none.GameObject };
                data.gameObject.SendMessage("FixedUpdate");
                Assert.Same(built[0], runtime.GameObject);
                Assert.False(built[1]);
                Assert.Same(built[2], none.GameObject);
            }
            finally
            {
                Application.isEditor = false;
            }
        }

        [Fact]
        public void ConnectClosesOnlyGroupsOfMoreThanTwoSegments()
        {
            foreach (var count in new[] { 2, 3 })
            {
                var group = new BoundaryGroup { ClosedGroup = true };
                for (var i = 0; i < count; i++)
                {
                    // Every segment starts at (i,0,0) and ends at (9,9,9), a point that no start
                    // uses, so any end that Connect rewrites shows up.
                    group.Segments.Add(Segment("S" + i, new Vector3(i, 0, 0), new Vector3(9, 9, 9)));
                }

                group.Connect();

                // Each end becomes the next segment's start, here (1,0,0). Only with three
                // segments does the last end wrap to the first start, (0,0,0); with two, it keeps
                // (9,9,9) even though ClosedGroup is set.
                Assert.Equal(new Vector3(1, 0, 0), group.Segments[0].End);
                Assert.Equal(count == 3 ? new Vector3(0, 0, 0) : new Vector3(9, 9, 9), group.Segments[count - 1].End);
            }
        }

        [Fact]
        public void GroupTranslatesAndCentresAndClonesApartFromTheOriginal()
        {
            var group = new BoundaryGroup { Name = "Wall", Height = 2, Depth = 1, DepthAnchor = DepthAnchorTypes.Left, Layer = 4, UpdateFlags = BoundaryUpdateFlags.Runtime, ClosedGroup = true, GameObject = new GameObject() };
            group.Segments.Add(Segment("A", new Vector3(0, 0, 0), new Vector3(2, 0, 0)));
            group.Segments.Add(Segment("B", new Vector3(2, 0, 0), new Vector3(2, 0, 2)));
            // (1.5, 0, 0.5) is the mean of the midpoints (1,0,0) and (2,0,1), and also of the four
            // endpoints.
            Assert.Equal(new Vector3(1.5f, 0, 0.5f), group.GetCentroid());

            // DeepClone is called through the interface. The clone is then moved and renamed, and
            // the original's centroid and segment name staying the same show that the two share no
            // segments.
            var clone = ((IDeepCloneable<BoundaryGroup>)group).DeepClone();
            clone.Translate(new Vector3(1, 0, 0));
            clone.Segments[0].Name = "C";

            Assert.Equal(new Vector3(2.5f, 0, 0.5f), clone.GetCentroid());
            Assert.Equal(new Vector3(1.5f, 0, 0.5f), group.GetCentroid());
            Assert.Equal("A", group.Segments[0].Name);
            Assert.Equal(("Wall", 2f, 1f, DepthAnchorTypes.Left, 4, BoundaryUpdateFlags.Runtime, true), (clone.Name, clone.Height, clone.Depth, clone.DepthAnchor, clone.Layer, clone.UpdateFlags, clone.ClosedGroup));
            // Every setting is copied but the built GameObject is not, so a clone has to be built
            // again.
            Assert.Null(clone.GameObject);
        }

        [Fact]
        public void SegmentMeasuresAnchorsTurnsAndClones()
        {
            var segment = Segment("A", new Vector3(0, 0, 0), new Vector3(0, 0, 4));
            Assert.Equal(new Vector3(0, 0, 2), segment.Midpoint());
            // Size is given as length along the segment, then height, then depth: (4, 3, 1) for a
            // segment 4 long.
            Assert.Equal(new Vector3(4, 3, 1), segment.GetSize(3, 1));
            Assert.Equal(new Vector3(0, 1.5f, 0), segment.GetCenter(3, 1, DepthAnchorTypes.Center));
            // The depth anchor shifts the centre by half the depth, 0.5, along local Z: Left to
            // +0.5, Right to -0.5, and Center not at all.
            Assert.Equal(new Vector3(0, 1.5f, 0.5f), segment.GetCenter(3, 1, DepthAnchorTypes.Left));
            Assert.Equal(new Vector3(0, 1.5f, -0.5f), segment.GetCenter(3, 1, DepthAnchorTypes.Right));
            // For a segment running along +Z the rotation is expected to turn forward to -Z; a
            // zero-length segment is expected to give the identity.
            Assert.Equal(new Vector3(0, 0, -1), segment.GetYAxisRotation() * Vector3.forward);
            Assert.Equal(Quaternion.identity, Segment("Point", new Vector3(1, 1, 1), new Vector3(1, 1, 1)).GetYAxisRotation());

            // Changing the clone's Start leaves the original's Start untouched, while Name and End
            // are copied over.
            var clone = ((IDeepCloneable<BoundarySegment>)segment).DeepClone();
            clone.Start = new Vector3(5, 5, 5);
            Assert.Equal(("A", new Vector3(0, 0, 4)), (clone.Name, clone.End));
            Assert.Equal(new Vector3(0, 0, 0), segment.Start);
        }
    }
}
