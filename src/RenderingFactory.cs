/*
 * Maps a page description language to its renderer: PDF gets PDFRender, PCL3 and XPS both get
 * XPSRender, and any other value returns null. The choice is logged through the located logger
 * before the renderer is created.
 */
using HostPreview.AppServices;
using HostPreview.AppServices.Log;
using HostPreview.Rendering.RenderMasks;

namespace HostPreview.Rendering
{
    public enum EPdl
    {
        ePdlPcl3 = 1,
        ePdlPdf = 2,
        ePdlXps = 3
    }

	public static class RenderingFactory
	{
		public static IRenderProcess CreateRenderProcess(EPdl pdl)
		{
            IRenderProcess renderMask = null;
            ServiceLocator.Get<ILoggerService>().Info($"Render process: { (pdl == EPdl.ePdlPdf ? "PDF" : "PCL3") }");
            switch (pdl)
			{
				case EPdl.ePdlPcl3:
				case EPdl.ePdlXps:
					renderMask = new XPSRender();
					break;
				case EPdl.ePdlPdf:
					renderMask = new PDFRender();
					break;
			}
			return renderMask; 
		}
	}
}
