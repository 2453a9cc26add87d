/*
 * Tells RenderizationCompleted handlers whether a render job produced pages.
 */
using System;

namespace HostPreview.Rendering.Events
{
    public class RenderizationEventArgs : EventArgs
    {
        public bool IsCompleted { get; set; }
    }
}
