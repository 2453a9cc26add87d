/*
 * Contract for starting analysis of a document file, with callbacks that receive the results.
 */
using IXVEVO.Interop;

namespace HostPreview.Rendering.Manager.Interfaces
{
    public interface IDjRipAnalyzerManager
    {
        void AnallyzeDoc(string path, AnalysisCallback callbacks);
    }
}
