/*
 * Defines the handler for a finished render, passing the outcome and the manager that serves the
 * rendered pages (null on failure).
 */
using HostPreview.Rendering.Manager.Interfaces;

namespace HostPreview.Rendering.Events
{
    public delegate void OnRenderizationCompleted(RenderizationEventArgs args, IThumbnailManager thumbnailManager);
}
