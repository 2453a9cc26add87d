/*
 * Runs one render from the command line: it registers a console logger, turns the first argument
 * into an EPdl value, has RenderingFactory build the renderer, and prints each page's pixel size
 * once the renderer reports completion.
 */
using HostPreview.AppServices;
using HostPreview.AppServices.Log;
using System;

namespace HostPreview.Rendering.Example
{
    /// <summary>
    /// Renders one job: Program pdf|xps|pcl3 file
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // ServiceLocator.Get throws for a type never registered, so the logger goes in before
            // any library code asks for it.
            ServiceLocator.Register<ILoggerService>(new LoggerService());
            // With the prefix and ignoreCase, "pcl3" becomes "ePdlpcl3" and matches ePdlPcl3; an
            // unknown name throws ArgumentException.
            var pdl = (EPdl)Enum.Parse(typeof(EPdl), "ePdl" + args[0], true);
            using (var renderer = RenderingFactory.CreateRenderProcess(pdl))
            {
                renderer.RenderizationCompleted += (renderization, thumbnailManager) =>
                {
                    Console.WriteLine($"Completed: {renderization.IsCompleted}");
                    var page = thumbnailManager?.GetPage(0);
                    // Page i is read until GetPage gives null; a null thumbnailManager makes page
                    // null, so nothing is printed.
                    for (int i = 0; page != null; page = thumbnailManager.GetPage(++i))
                    {
                        Console.WriteLine($"Page {i + 1} of {thumbnailManager.GetNumberOfPages()}: {page.PixelWidth} x {page.PixelHeight} px");
                    }
                };
                renderer.RenderProcess(args[1]);
            }
        }
    }
}
