// Stand-in for the RIP engine's interop (IXVEVO.Interop), which cannot be had here: the engine
// set-up keeps only the temp folder, where the thumbnails are written.
namespace IXVEVO.Interop
{
    public static class DesignJetCoreManager
    {
        internal static string TempPath { get; private set; }

        public static void Init(string applicationName, string version, string installPath, string dataPath, string tempPath, string unused1, string unused2, string guid, int percent)
        {
            TempPath = tempPath;
        }
    }

    public static class AnalysisManager
    {
        public static void InitAnalysisManager()
        {
        }

        /// <summary>
        /// Points the analyzer at the file it analyses.
        /// </summary>
        public static void CreateAnalyzer(IAnalyzerManaged analyzer, string path)
        {
            ((Analyzer)analyzer).m_path = path;
        }
    }
}
