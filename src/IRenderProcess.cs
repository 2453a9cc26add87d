/*
 * Contract for a renderer that converts a file and reports the result through
 * RenderizationCompleted rather than through a return value.
 */
using HostPreview.Rendering.Events;
using HostPreview.Rendering.Manager.Interfaces;
using System;

namespace HostPreview.Rendering
{
    public interface IRenderProcess : IDisposable
    {
        void RenderProcess(string fileName);

        event OnRenderizationCompleted RenderizationCompleted;
    }
}
