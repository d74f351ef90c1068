using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// The native point filter that an Editor registers with the host: it holds the Editor's
    /// PointFilter handlers and the Editor (the sender) through GCHandle slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GcMgPointFilter
    {
        internal PointFilterHandle m_filter;
        internal EditorHandle m_editor;
    }

    /// <summary>
    /// The native point monitor that an Editor registers with the host: it holds the Editor's
    /// PointMonitor handlers and the Editor (the sender) through GCHandle slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GcMgPointMonitor
    {
        internal PointMonitorHandle m_monitor;
        internal EditorHandle m_editor;
    }
}

internal partial class Module1
{
    /// <summary>The host filters an input point: the Editor's PointFilter handlers run.</summary>
    internal static unsafe void ProcessInputPointFilter(NordaRia.EditorInput.GcMgPointFilter* a, GcEdInputPoint* input, GcEdInputPointFilterResult* result)
    {
        NordaRia.EditorInput.PointFilterEventHandler handler = GetPointFilterFromHandle(&a->m_filter);
        if (handler != null)
            handler(GetEditorFromHandle(&a->m_editor), new NordaRia.EditorInput.PointFilterEventArgs(input, result, a));
    }

    /// <summary>The host shows an input point to its monitors: the Editor's PointMonitor handlers run.</summary>
    internal static unsafe void ProcessInputPointMonitor(NordaRia.EditorInput.GcMgPointMonitor* a, GcEdInputPoint* input, GcEdInputPointMonitorResult* result)
    {
        NordaRia.EditorInput.PointMonitorEventHandler handler = GetPointMonitorFromHandle(&a->m_monitor);
        if (handler != null)
            handler(GetEditorFromHandle(&a->m_editor), new NordaRia.EditorInput.PointMonitorEventArgs(input, result, a));
    }
}
