/*
 * Hands out one analyzer that is shared by every caller and created on first use.
 * DJRipConfigHelper.Instance is read first, so the native core is started before any analyzer
 * exists.
 */
using IXVEVO.Interop;

namespace HostPreview.Rendering.Helper
{
    public class DjRipAnalyzerHelper
    {
        static IAnalyzerManaged m_analyzer;

        /// <summary>
        /// Expose Analyzer
        /// </summary>
        public static IAnalyzerManaged Analyzer
        {
			get
            {
                _ = DJRipConfigHelper.Instance;
                m_analyzer = m_analyzer ?? new Analyzer();
                return m_analyzer;
            }
        }
    }
}
