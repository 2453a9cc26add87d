// Stand-in for the RIP engine's interop (IXVEVO.Interop), which cannot be had here. It does not
// render: each /MediaBox in the file is taken as one page, and each page's thumbnails are blank.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;

namespace IXVEVO.Interop
{
    public interface IAnalyzerManaged
    {
        void Analyze(IAnalysisTicketMN ticket, AnalysisCallback callbacks, bool synchronous);
        void CreateAllDataElements();
        void CreateThumbnail(IDocumentDataManaged documentData, uint pageIndex, int[] size, ThumbnailCallback callbacks, bool synchronous);
    }

    public class Analyzer : IAnalyzerManaged
    {
        /// <summary>
        /// A PDF point is 1/72 inch, so 25400/72 microns.
        /// </summary>
        const double MicronsPerPoint = 25400.0 / 72.0;
        static readonly Regex m_mediaBox = new Regex(@"/MediaBox\s*\[\s*(-?[\d.]+)\s+(-?[\d.]+)\s+(-?[\d.]+)\s+(-?[\d.]+)\s*\]");

        internal string m_path;
        int m_pageCount;

        public void Analyze(IAnalysisTicketMN ticket, AnalysisCallback callbacks, bool synchronous)
        {
            if (!File.Exists(m_path))
            {
                callbacks.AnalysisError(AnalysisError.FileNotFound);
                return;
            }
            var boxes = m_mediaBox.Matches(File.ReadAllText(m_path));
            if (boxes.Count == 0)
            {
                callbacks.AnalysisError(AnalysisError.NoPage);
                return;
            }
            m_pageCount = boxes.Count;
            callbacks.SetPageCount(m_pageCount);
            for (int i = 0; i < m_pageCount; i++)
            {
                var box = boxes[i].Groups;
                var microns = new Rect(new Point(Microns(box[1]), Microns(box[2])), new Point(Microns(box[3]), Microns(box[4])));
                callbacks.PageEnd(i, microns, microns, microns, microns, microns, new string[0]);
            }
            callbacks.AnalysisComplete();
        }

        public void CreateAllDataElements()
        {
        }

        /// <summary>
        /// Writes the page's t0 and t1 thumbnails, blank and of the size asked (width, then height).
        /// </summary>
        public void CreateThumbnail(IDocumentDataManaged documentData, uint pageIndex, int[] size, ThumbnailCallback callbacks, bool synchronous)
        {
            var paths = new[] { "t0", "t1" };
            try
            {
                for (int i = 0; i < paths.Length; i++)
                {
                    paths[i] = Path.Combine(DesignJetCoreManager.TempPath, $"page{pageIndex}_{paths[i]}.tif");
                    WriteBlankTiff(paths[i], size[0], size[1]);
                }
            }
            catch (Exception)
            {
                callbacks.ThumbnailError(ThumbnailError.FileNotWritten);
                return;
            }
            var bounds = new Rect(0, 0, size[0], size[1]);
            callbacks.ThumbnailComplete((int)pageIndex, paths, bounds, bounds);
            callbacks.PageThumbnailsFinished((int)pageIndex, true, paths, bounds, bounds);
            if (pageIndex == m_pageCount - 1)
            {
                callbacks.ThumbnailCreationComplete();
            }
        }

        static double Microns(Group number)
        {
            return double.Parse(number.Value, CultureInfo.InvariantCulture) * MicronsPerPoint;
        }

        /// <summary>
        /// A baseline bilevel TIFF: little-endian, one uncompressed strip, WhiteIsZero, so the zero
        /// bytes are white. The eight directory entries end at byte 110, where the pixels start.
        /// </summary>
        static void WriteBlankTiff(string path, int width, int height)
        {
            int rowBytes = (width + 7) / 8;
            var entries = new[,] { { 256, 4, width }, { 257, 4, height }, { 258, 3, 1 }, { 259, 3, 1 }, { 262, 3, 0 },
                                   { 273, 4, 110 }, { 278, 4, height }, { 279, 4, rowBytes * height } };
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                writer.Write(8);
                writer.Write((short)entries.GetLength(0));
                for (int i = 0; i < entries.GetLength(0); i++)
                {
                    writer.Write((short)entries[i, 0]);
                    writer.Write((short)entries[i, 1]);
                    writer.Write(1);
                    writer.Write(entries[i, 2]);
                }
                writer.Write(0);
                writer.Write(new byte[rowBytes * height]);
            }
        }
    }
}
