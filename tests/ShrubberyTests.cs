/*
 * Checks the grass scripts. Shrubbery's Update is expected to write the clock into the wave vector
 * of each collection's material. ShrubberySub's Update should enable a batch's renderer only when
 * a camera is near enough and the batch is not wholly behind it, and OnDrawGizmos should colour
 * the gizmo by that result. Every test starts from the same batch of radius 2 and one fresh
 * camera.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShrubberyTests
    {
        private readonly Camera camera;
        private readonly ShrubberySub sub;

        // A grass batch of radius 2 at (0, 0, 10), culled past 20, and one camera at the origin looking along Z.
        public ShrubberyTests()
        {
            foreach (var other in Camera.allCameras)
            {
                Object.Destroy(other.gameObject);
            }

            this.camera = new GameObject("Camera").AddComponent<Camera>();
            var batch = new GameObject("Grass batch");
            this.sub = batch.AddComponent<ShrubberySub>();
            this.sub.maxDistance = 20;
            this.sub.grass = new Shrubbery.Grass { centroid = new Vector3(0, 0, 10), radius = 2, renderer = batch.AddComponent<MeshRenderer>() };
        }

        [Fact]
        public void UpdateSetsTheWaveFromTheClockAndKeepsTheRest()
        {
            var material = new Material();
            material.SetVector("_WaveAndDistance", new Vector4(0, 2, 3, 4));
            var shrubbery = new GameObject("Shrubbery").AddComponent<Shrubbery>();
            shrubbery.grassCollections = new[] { new Shrubbery.GrassCollection { material = material } };
            shrubbery.waveSpeed = 2;

            var before = Time.realtimeSinceStartup;
            shrubbery.gameObject.SendMessage("Update");
            var after = Time.realtimeSinceStartup;

            var wave = material.GetVector("_WaveAndDistance");
            // x is expected to be the clock times waveSpeed (2), read between the two clock
            // samples taken around Update.
            Assert.InRange(wave.x, before * 2, after * 2);
            Assert.Equal((2f, 3f, 4f), (wave.y, wave.z, wave.w));
        }

        [Fact]
        public void UpdateShowsTheBatchOnlyToANearCameraAndTheGizmoSaysSo()
        {
            // With the camera at the origin, the batch centre is 10 away, well inside 20, so the
            // renderer is on and the gizmo is green.
            this.sub.gameObject.SendMessage("Update");
            this.sub.gameObject.SendMessage("OnDrawGizmos");
            Assert.True(this.sub.grass.renderer.enabled);
            Assert.Equal(Color.green, Gizmos.color);

            // At z = -13 the centre is 23 away, and still 21 after taking off the radius; both are
            // past 20, so the batch is hidden and the gizmo is red.
            this.camera.transform.position = new Vector3(0, 0, -13);
            this.sub.gameObject.SendMessage("Update");
            this.sub.gameObject.SendMessage("OnDrawGizmos");
            Assert.False(this.sub.grass.renderer.enabled);
            Assert.Equal(Color.red, Gizmos.color);
        }

        [Fact]
        public void UpdateHidesABatchWhollyBehindTheCamera()
        {
            // The camera looks along +Z from 12.5. The batch centre at 10 lies 2.5 behind it, more
            // than the radius of 2, so the whole batch is behind the camera and hidden even though
            // it is near.
            this.camera.transform.position = new Vector3(0, 0, 12.5f);
            this.sub.gameObject.SendMessage("Update");
            Assert.False(this.sub.grass.renderer.enabled);
        }

        [Fact]
        public void UpdateChangesNothingForRadiusZeroOrWhenNotPlaying()
        {
            // The renderer starts off while the camera is near, so it can only stay off if Update
            // is skipped. That is checked first with radius 0, then with Application.isPlaying
            // false, which is restored in finally for the other tests.
            this.sub.grass.renderer.enabled = false;
            this.sub.grass.radius = 0;
            this.sub.gameObject.SendMessage("Update");
            Assert.False(this.sub.grass.renderer.enabled);

            this.sub.grass.radius = 2;
            Application.isPlaying = false;
            try
            {
                this.sub.gameObject.SendMessage("Update");
                Assert.False(this.sub.grass.renderer.enabled);
            }
            finally
            {
                Application.isPlaying = true;
            }
        }
    }
}
