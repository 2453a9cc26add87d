/*
 * Checks that constructing an XPSRender removes .tif files from the temp Copies folder and leaves
 * other files there.
 */
using HostPreview.Rendering.RenderMasks;
using System.IO;
using Xunit;

namespace HostPreview.Rendering.Tests
{
    public class XPSRenderTests
    {
        [Fact]
        public void ConstructorDeletesOldTiffsOnly()
        {
            // The same folder that XPSRender names.
            var copies = $"{Path.GetTempPath()}Copies\\";
            Directory.CreateDirectory(copies);
            var oldTiff = Path.Combine(copies, "old.tif");
            var other = Path.Combine(copies, "other.txt");
            File.WriteAllText(oldTiff, "");
            File.WriteAllText(other, "");

            // Disposed at once, since only the constructor's clean-up is under test.
            new XPSRender().Dispose();

            Assert.False(File.Exists(oldTiff));
            Assert.True(File.Exists(other));
            // The test removes its own leftover file so the next run starts alike.
            File.Delete(other);
        }
    }
}
