/*
 * Renders a file by copying everything from its first "MIME" marker onward into a temp file and
 * passing that file to the analyzer. Each time the analyzer reports the end of a page, a thumbnail
 * of that page is requested. m_tiffToFind is set to t0 or t1 from the page's orientation just
 * before each request. Completed thumbnail paths that contain that marker are collected in page
 * order. When thumbnail creation completes, the list becomes a ListOfTIFF source and is sent with
 * RenderizationCompleted. Setup, analysis and thumbnail errors raise the event with IsCompleted
 * false and a null manager.
 */
using IXVEVO.Interop;
using HostPreview.Rendering.Events;
using HostPreview.Rendering.Manager;
using HostPreview.Rendering.Manager.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace HostPreview.Rendering.RenderMasks
{
    public class PDFRender : IRenderProcess
    {
        /// <summary>
        /// This field is static, so every instance shares it; it holds the marker chosen for the
        /// most recently requested page.
        /// </summary>
        static string m_tiffToFind;

        /// <summary>
        /// The name is random for each instance, so one renderer reuses the same temp name across
        /// its jobs while other instances get different names.
        /// </summary>
        readonly string m_tempFileName = $"HP_PP_TMP_{Path.GetRandomFileName()}";
        readonly string m_tempFolder = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\Temp\\HP_PP\\PDF\\";
        readonly string t0string = "t0";
        readonly string t1string = "t1";
        readonly string mimeMark = "MIME";
        /// <summary>
        /// Scales crop box sizes in PageEndCallback; for example, a width of 210000 gives
        /// (int)793.70, which is 793.
        /// </summary>
        readonly float conversionMicronsToPixels = 3.7795275E-3f;

        IDjRipAnalyzerManager m_djRipAnalyzerManager;
        IDjRipThumbnailManager m_djRipThumbnailManager;
        List<string> m_thumbnailsPaths;

        public event OnRenderizationCompleted RenderizationCompleted;

        public PDFRender()
        {
            m_djRipAnalyzerManager = new DjRipAnalyzerManager();
            m_djRipThumbnailManager = new DjRipThumbnailManager();
            m_thumbnailsPaths = new List<string>();

            // Delete all temp files.
            if (Directory.Exists(m_tempFolder))
            {
                // The first failed deletion stops the loop, and the error is swallowed, so
                // construction goes on with any files that are left.
                try
                {
                    var files = new List<string>(Directory.GetFiles(m_tempFolder));
                    files.ForEach(item => File.Delete(item));
                }
                catch { }
            }
            else
            {
                Directory.CreateDirectory(m_tempFolder);
            }
        }

        /// <summary>
        /// Strips everything before the first line containing "MIME" into a temp file and passes
        /// that file to the analyzer. If there is no such line, no temp file is written, and the
        /// one from an earlier job on this instance is deleted first.
        /// </summary>
        public void RenderProcess(string fileName)
        {
            // Pages from the previous job are cleared here because ThumbnailCompleteCallback
            // appends only when the count equals the page index.
            m_thumbnailsPaths.Clear();
            StreamReader file = null;
            StreamWriter writer = null;
            try
            {
                string tempFile = Path.Combine(m_tempFolder, m_tempFileName);
                // File.Delete does not throw when the file is missing, so the first job also gets
                // past this line.
                File.Delete(tempFile);

                // The reader and the writer both use code page 1252, so the copied text is written
                // with the same encoding it was read with.
                file = new StreamReader(fileName, Encoding.GetEncoding(1252));
                string line = string.Empty;
                while (!file.EndOfStream)
                {
                    line = file.ReadLine();
                    var mimeIndex = line.IndexOf(mimeMark);
                    if (mimeIndex != -1)
                    {
                        // The text before the marker is dropped and the line ending that ReadLine
                        // removed is restored; for example, "abcMIME-Version: 1.0" is written as
                        // "MIME-Version: 1.0" plus a newline.
                        line = line.Substring(mimeIndex) + Environment.NewLine;
                        writer = new StreamWriter(tempFile, false, Encoding.GetEncoding(1252));
                        writer.Write(line);
                        // Everything after the marker line is copied as one block, and break then
                        // ends the scan.
                        writer.Write(file.ReadToEnd());
                        writer.Flush();
                        writer.Close();
                        writer.Dispose();
                        break;
                    }
                }
                file.Close();
                file.Dispose();

                // Only PageEndCallback and AnalysisErrorCallback do any work; the other analysis
                // callbacks are empty.
                var callbacks = new AnalysisCallback(SetDocumentInternalNameCallback,
                                                     SetDocumentFormatCallback,
                                                     SetPageCountCallback,
                                                     SetJobTicketCallback,
                                                     PageEndCallback,
                                                     AnalysisCompleteCallback,
                                                     AnalysisErrorCallback,
                                                     PageNotSupportedCallback);

                m_djRipAnalyzerManager.AnallyzeDoc(tempFile, callbacks);
            }
            catch (Exception ex)
            {
                // Listeners learn of the failure before the exception is rethrown as an
                // ArgumentException; the streams are disposed here because the normal path closes
                // them only when it runs to the end.
                var args = new RenderizationEventArgs
                {
                    IsCompleted = false
                };
                RenderizationCompleted?.Invoke(args, null);
                file?.Dispose();
                writer?.Dispose();
                throw new ArgumentException($"PDFRender exception: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Temp files stay on disk; the next PDFRender constructor deletes them from the folder.
        /// </summary>
        public void Dispose()
        {
            Directory.SetCurrentDirectory(".");
            GC.Collect();
        }

        #region AnalysisCallback

        void SetDocumentInternalNameCallback(string internalName)
        {
        }
        void SetDocumentFormatCallback(string sourceFormat)
        {
        }
        void SetPageCountCallback(int targetPageCount)
        {
        }
        void SetJobTicketCallback(IPrintingJobTicket jobTicket)
        {
        }

        #endregion

        #region ThumbnailCallback

        void ThumbnailSnapshot()
        {
        }

        /// <summary>
        /// The first path that contains the current marker is kept, and only when pageIndex equals
        /// the number of paths already stored. For example, with two paths stored, page 2 is added
        /// and a repeated page 1 is ignored.
        /// </summary>
        void ThumbnailCompleteCallback(int pageIndex, string[] thumbnailFilePaths, Rect boundingBox, Rect boundingBoxAccuracy)
        {
            var path = thumbnailFilePaths.FirstOrDefault(item => item.Contains(m_tiffToFind));
            if (m_thumbnailsPaths.Count == pageIndex && path != null)
            {
                m_thumbnailsPaths.Add(path);
            }
        }

        /// <summary>
        /// Reports failure with a null manager; paths collected so far stay in the list.
        /// </summary>
        void ThumbnailErrorCallback(ThumbnailError error)
        {
            var args = new RenderizationEventArgs
            {
                IsCompleted = false
            };
            RenderizationCompleted?.Invoke(args, null);
        }

        void PageThumbnailsFinishedCallback(int pageIndex, bool isGray, string[] thumbnailFilePaths, Rect boundingBox, Rect boundingBoxAccuracy)
        {
        }

        /// <summary>
        /// The list is passed by reference and SetData resets the page count. The next
        /// RenderProcess call clears this same list, which also empties the pages of the manager
        /// handed out here.
        /// </summary>
        void ThumbnailCreationCompleteCallback()
        {
            var args = new RenderizationEventArgs
            {
                IsCompleted = true
            };
            m_djRipThumbnailManager.SetData(m_thumbnailsPaths, TypesOfThumbnailManager.ListOfTIFF);
            RenderizationCompleted?.Invoke(args, m_djRipThumbnailManager);
        }

        #endregion

        #region AnalysisCallback

        /// <summary>
        /// Runs for each analyzed page and requests that page's thumbnail at the crop box size
        /// converted with conversionMicronsToPixels.
        /// </summary>
        void PageEndCallback(int pageIndex, Rect mediaBox, Rect cropBox, Rect bleedBox, Rect trimBox, Rect artBox, string[] thumbnailFilePaths)
        {
            var thumbnailsConfig = new ThumbnailCallback(ThumbnailSnapshot, ThumbnailCompleteCallback, ThumbnailErrorCallback, PageThumbnailsFinishedCallback, ThumbnailCreationCompleteCallback);
            /* The function expect this in pixel*/
            var size = new int[2] { (int)(cropBox.Width * conversionMicronsToPixels), (int)(cropBox.Height * conversionMicronsToPixels) };

            // A crop box narrower than it is tall selects t1, and any other shape, square
            // included, selects t0; for example, 210000x297000 selects t1.
            m_tiffToFind = cropBox.Width < cropBox.Height ? t1string : t0string;
            m_djRipThumbnailManager.CreateThumbnails((uint)pageIndex, thumbnailsConfig, size);
        }

        void AnalysisCompleteCallback()
        {
        }

        void AnalysisErrorCallback(AnalysisError analysisError)
        {
            var args = new RenderizationEventArgs
            {
                IsCompleted = false
            };
            RenderizationCompleted?.Invoke(args, null);
        }

        void PageNotSupportedCallback(PageNotSupportedReason reason, int pageIndex, string pageLabel)
        {
        }

        #endregion
    }
}
