/*
 * Contract for a page server that can also request a thumbnail of one page at a given size.
 */
using IXVEVO.Interop;

namespace HostPreview.Rendering.Manager.Interfaces
{
    public interface IDjRipThumbnailManager : IThumbnailManager
    {
        void CreateThumbnails(uint pageIndex, ThumbnailCallback thumbnailCallbacks, int[] size);
    }
}
