// Stand-in for the RIP engine's interop (IXVEVO.Interop), which cannot be had here: the tickets,
// document data and reasons that the callbacks and the analyzer pass around.
namespace IXVEVO.Interop
{
    public interface IAnalysisTicketMN
    {
    }

    public class AnalysisTicket : IAnalysisTicketMN
    {
    }

    public interface IDocumentDataManaged
    {
    }

    public class DocumentData : IDocumentDataManaged
    {
    }

    public interface IPrintingJobTicket
    {
    }

    public enum AnalysisError
    {
        FileNotFound,
        NoPage,
    }

    public enum ThumbnailError
    {
        FileNotWritten,
    }

    public enum PageNotSupportedReason
    {
    }
}
