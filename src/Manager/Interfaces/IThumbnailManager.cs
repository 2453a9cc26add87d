/*
 * Contract for serving rendered pages as bitmaps once SetData has chosen a source.
 */
using System.Windows.Media.Imaging;

namespace HostPreview.Rendering.Manager.Interfaces
{
    public interface IThumbnailManager
    {
        void SetData(object data, TypesOfThumbnailManager types);
        BitmapSource GetPage(int pageNumber);
        int GetNumberOfPages();
    }
}
