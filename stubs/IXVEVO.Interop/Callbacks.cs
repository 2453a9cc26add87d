// Stand-in for the RIP engine's interop (IXVEVO.Interop), which cannot be had here: the sets of
// callbacks through which the analyzer reports back. It calls only those kept here.
using System;
using System.Windows;

namespace IXVEVO.Interop
{
    public class AnalysisCallback
    {
        public AnalysisCallback(Action<string> setDocumentInternalName, Action<string> setDocumentFormat, Action<int> setPageCount,
                                Action<IPrintingJobTicket> setJobTicket, Action<int, Rect, Rect, Rect, Rect, Rect, string[]> pageEnd,
                                Action analysisComplete, Action<AnalysisError> analysisError, Action<PageNotSupportedReason, int, string> pageNotSupported)
        {
            SetPageCount = setPageCount;
            PageEnd = pageEnd;
            AnalysisComplete = analysisComplete;
            AnalysisError = analysisError;
        }

        internal Action<int> SetPageCount { get; }
        internal Action<int, Rect, Rect, Rect, Rect, Rect, string[]> PageEnd { get; }
        internal Action AnalysisComplete { get; }
        internal Action<AnalysisError> AnalysisError { get; }
    }

    public class ThumbnailCallback
    {
        public ThumbnailCallback(Action snapshot, Action<int, string[], Rect, Rect> thumbnailComplete, Action<ThumbnailError> thumbnailError,
                                 Action<int, bool, string[], Rect, Rect> pageThumbnailsFinished, Action thumbnailCreationComplete)
        {
            ThumbnailComplete = thumbnailComplete;
            ThumbnailError = thumbnailError;
            PageThumbnailsFinished = pageThumbnailsFinished;
            ThumbnailCreationComplete = thumbnailCreationComplete;
        }

        internal Action<int, string[], Rect, Rect> ThumbnailComplete { get; }
        internal Action<ThumbnailError> ThumbnailError { get; }
        internal Action<int, bool, string[], Rect, Rect> PageThumbnailsFinished { get; }
        internal Action ThumbnailCreationComplete { get; }
    }
}
