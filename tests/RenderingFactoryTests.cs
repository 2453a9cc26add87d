/*
 * Checks CreateRenderProcess: XPS and PCL3 both give an XPSRender, and an EPdl value the factory
 * does not handle gives null and writes a log line to the console.
 */
using HostPreview.AppServices;
using HostPreview.AppServices.Log;
using HostPreview.Rendering.RenderMasks;
using System;
using System.IO;
using Xunit;

// The tests share the console and the service locator.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HostPreview.Rendering.Tests
{
    public class RenderingFactoryTests
    {
        public RenderingFactoryTests()
        {
            // xUnit builds a new instance for each test, so every test has the logger registered
            // that the factory's logging needs.
            ServiceLocator.Register<ILoggerService>(new LoggerService());
        }

        [Theory]
        [InlineData(EPdl.ePdlXps)]
        [InlineData(EPdl.ePdlPcl3)]
        public void XpsAndPcl3GiveTheXpsRenderer(EPdl pdl)
        {
            using (var renderer = RenderingFactory.CreateRenderProcess(pdl))
            {
                Assert.IsType<XPSRender>(renderer);
            }
        }

        [Fact]
        public void OtherValueGivesNullAndIsLogged()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured to read the log line; the finally restores it even if the
            // assertion fails, so later tests print normally.
            Console.SetOut(output);
            try
            {
                Assert.Null(RenderingFactory.CreateRenderProcess((EPdl)0));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.StartsWith("Render process: ", output.ToString());
        }
    }
}
