/*
 * Starts analysis of a file on the shared analyzer, using a fresh ticket that stays readable
 * through AnalysisTicket. Results arrive through the supplied callbacks.
 */
using IXVEVO.Interop;
using HostPreview.Rendering.Helper;
using HostPreview.Rendering.Manager.Interfaces;

namespace HostPreview.Rendering.Manager
{
    public class DjRipAnalyzerManager : IDjRipAnalyzerManager
    {
        public IAnalysisTicketMN AnalysisTicket { get; private set; }

        public void AnallyzeDoc(string path, AnalysisCallback callbacks)
        {
            var analyzer = DjRipAnalyzerHelper.Analyzer;
            AnalysisTicket = new AnalysisTicket();

            AnalysisManager.CreateAnalyzer(analyzer, path);

            analyzer.Analyze(AnalysisTicket, callbacks, true);
        }
    }
}
