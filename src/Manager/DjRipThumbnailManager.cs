/*
 * Adds thumbnail requests to the base page server. Each call creates new DocumentData, builds the
 * shared analyzer's data elements and asks for a thumbnail of one page at the given size, which
 * reports through the callbacks.
 */
using IXVEVO.Interop;
using HostPreview.Rendering.Helper;
using HostPreview.Rendering.Manager.Interfaces;

namespace HostPreview.Rendering.Manager
{
    public class DjRipThumbnailManager : BaseThumbnailManager, IDjRipThumbnailManager
    {
        public IDocumentDataManaged DocumentData { get; private set; }

        public void CreateThumbnails(uint pageIndex, ThumbnailCallback thumbnailCallbacks, int[] size)
        {
            DocumentData = new DocumentData();
            var analyzer = DjRipAnalyzerHelper.Analyzer;
            analyzer.CreateAllDataElements();

            analyzer.CreateThumbnail(DocumentData, pageIndex, size, thumbnailCallbacks, true);
        }
    }
}
