/*
 * Selects how a thumbnail manager reads its data: as one multi-page TIFF path or as a list of TIFF
 * paths read at frame 0.
 */
namespace HostPreview.Rendering.Manager.Interfaces
{
    public enum TypesOfThumbnailManager
    {
        TIFFMultiPage = 0,
        ListOfTIFF,
    }
}
