/*
 * Serves the pages of a render result as frozen bitmaps. The source is either every frame of one
 * multi-page TIFF or frame 0 of each file in a list of TIFF paths. SetData chooses the source and
 * resets the cached page count to -1. Only the first GetPage call that reaches a file fills in the
 * count, so GetNumberOfPages returns -1 until then.
 */
using HostPreview.Rendering.Manager.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace HostPreview.Rendering.Manager
{
    public class BaseThumbnailManager : IThumbnailManager
    {
        /// <summary>
        /// -1 means unknown until the first GetPage call after SetData. The count is then cached.
        /// </summary>
        private int m_totalPages = -1;
        private TypesOfThumbnailManager m_types;
        private object m_data;

        public BitmapSource GetPage(int pageNumber)
        {
            BitmapSource currentPage = null;
            // Before SetData the type defaults to TIFFMultiPage (0) and the data is null, so
            // File.Exists fails and the result is null.
            switch (m_types)
            {
                case TypesOfThumbnailManager.TIFFMultiPage:
                    currentPage = GetPage((string)m_data, pageNumber);
                    break;
                case TypesOfThumbnailManager.ListOfTIFF:
                    currentPage = GetPage((List<string>)m_data, pageNumber);
                    break;
            }
            return currentPage;
        }

        public int GetNumberOfPages()
        {
            return m_totalPages;
        }

        public void SetData(object data, TypesOfThumbnailManager types)
        {
            m_types = types;
            m_data = data;
            m_totalPages = -1;
        }

        private BitmapSource GetPage(string img, int page)
        {
            if (!File.Exists(img))
            {
                return null;
            }
            // OnLoad decodes the whole file at once, so the frames stay usable after the file is
            // released.
            var decoder = new TiffBitmapDecoder(new Uri(img), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            // Only the first decode stores the count; for a path list the list length is stored
            // first and is kept here.
            m_totalPages = m_totalPages != -1 ? m_totalPages : decoder.Frames.Count;
            if (page < decoder.Frames.Count && page >= 0)
            {
                BitmapSource frame;
                // Frames from one multi-page file are halved, so a 1700x2200 frame becomes
                // 850x1100; files from a list keep their full size.
                if (m_types == TypesOfThumbnailManager.TIFFMultiPage)
                {
                    frame = new TransformedBitmap(decoder.Frames[page], new ScaleTransform(0.5, 0.5));
                }
                else
                {
                    frame = decoder.Frames[page];
                }
                // A frozen bitmap is read-only and can be used on threads other than the one that
                // created it.
                frame.Freeze();
                return frame;
            }
            return null;
        }

        private BitmapSource GetPage(List<string> paths, int page)
        {
            if (page < 0 || page >= paths.Count)
            {
                return null;
            }
            m_totalPages = m_totalPages != -1 ? m_totalPages : paths.Count;
            // Each file holds one page, so frame 0 is always read.
            return GetPage(paths[page], 0);
        }
    }
}
