/*
 * Renders an XPS document to one multi-page TIFF. Each page is drawn to a bitmap at 96 DPI, and
 * all frames are saved to a fixed file in a Copies folder under the temp path.
 * RenderizationCompleted is then raised with a TIFFMultiPage manager over that file. Rendering
 * runs on the WPF application's dispatcher when an Application exists, and on the caller's thread
 * otherwise. The constructor deletes old .tif files from the folder, or creates the folder if it
 * is missing.
 */
using HostPreview.Rendering.Events;
using HostPreview.Rendering.Manager;
using HostPreview.Rendering.Manager.Interfaces;
using System;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
namespace HostPreview.Rendering.RenderMasks
{
    public class XPSRender : IRenderProcess
    {
        readonly string m_formatFile = "tif";
        /// <summary>
        /// Path.GetTempPath ends with a separator, so plain concatenation gives a subfolder path.
        /// </summary>
        readonly string m_copiesPath = $"{Path.GetTempPath()}Copies\\";

        public event OnRenderizationCompleted RenderizationCompleted;

        public XPSRender()
        {
            // Empty the copies temporal folder
            if (Directory.Exists(m_copiesPath))
            {
                var directory = new DirectoryInfo(m_copiesPath);
                foreach (var file in directory.EnumerateFiles($"*.{m_formatFile}"))
                {
                    file.Delete();
                }
            }
            else
            {
                Directory.CreateDirectory(m_copiesPath);
            }
        }

        public void Dispose()
        {
        }

        public void RenderProcess(string fileName)
        {
            // Dispatcher.Invoke blocks until the work is done, so the event has already been
            // raised when RenderProcess returns; the null check below handles hosts that have no
            // WPF Application.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                Render(fileName);
            });
            if (Application.Current == null)
            {
                Render(fileName);
            }
        }

        private void Render(string fileName)
        {
            string tiffFile = string.Empty;
            XpsDocument xpsConvertedFile = null;
            try
            {
                xpsConvertedFile = new XpsDocument(fileName, FileAccess.Read);
                FixedDocumentSequence fixedDocuments = xpsConvertedFile.GetFixedDocumentSequence();

                TiffBitmapEncoder tiffBitmapEncoder = new TiffBitmapEncoder();
                // The file name is fixed, so each render overwrites the previous job's file in the
                // folder.
                string tiffFileName = $"job00001.{m_formatFile}";
                for (int i = 0; i < fixedDocuments.DocumentPaginator.PageCount; i++)
                {
                    DocumentPage documentPage = fixedDocuments.DocumentPaginator.GetPage(i);

                    // Page sizes are in device-independent units, which equal pixels at 96 DPI; an
                    // 816x1056 page gives an 816x1056 bitmap, with any fractions truncated.
                    RenderTargetBitmap bitmap = new RenderTargetBitmap((int)documentPage.Size.Width,
                        (int)documentPage.Size.Height, 96, 96, System.Windows.Media.PixelFormats.Default);

                    bitmap.Render(documentPage.Visual);
                    tiffBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmap));
                }
                tiffFile = m_copiesPath + tiffFileName;

                using (FileStream fileStream = new FileStream(tiffFile, FileMode.Create))
                {
                    tiffBitmapEncoder.Save(fileStream);
                }
            }
            catch (Exception ex)
            {
                // A failure while opening, drawing or saving is rethrown as an ArgumentException,
                // and no completion event is raised.
                throw new ArgumentException("Generic exception", ex);
            }
            finally
            {
                // The package is closed whether or not rendering succeeded.
                xpsConvertedFile?.Close();
            }
            // Reached only after a successful save; the manager opens tiffFile only when pages are
            // requested, and it halves each frame.
            var thumbnailManager = new BaseThumbnailManager();
            thumbnailManager.SetData(tiffFile, TypesOfThumbnailManager.TIFFMultiPage);
            var args = new RenderizationEventArgs
            {
                IsCompleted = true
            };
            RenderizationCompleted?.Invoke(args, thumbnailManager);
        }
    }
}
