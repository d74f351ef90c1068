using System.Runtime.InteropServices;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// The native jig that the host drags: it holds its managed Jig through a GCHandle slot, made
    /// by AllocJigHandle when the drag starts and freed by FreeJigHandle when it ends.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GcMgJig
    {
        internal JigHandle m_jig;
    }

    /// <summary>
    /// The native drawable of a DrawJig: the host draws it after each update; it holds its
    /// DrawJig through a draw jig handle slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GcMgJigDrawable
    {
        internal DrawJigHandle m_drawJig;
    }
}

internal partial class Module1
{
    /// <summary>The host's sampler call for one cursor move: the jig's Sampler with the cursor's point.</summary>
    internal static unsafe int JigSampler(NordaRia.EditorInput.GcMgJig* a, OdGePoint3d* point)
    {
        return (int)GetJigFromHandle(&a->m_jig).RunSampler(new Point3d(point->x, point->y, point->z));
    }

    /// <summary>The host's update call after a sample that changed something; nonzero when updated.</summary>
    internal static unsafe int JigUpdate(NordaRia.EditorInput.GcMgJig* a)
    {
        return GetJigFromHandle(&a->m_jig).RunUpdate() ? 1 : 0;
    }

    /// <summary>The host draws the draw jig's drawable in its drawing context.</summary>
    internal static unsafe int JigWorldDraw(NordaRia.EditorInput.GcMgJigDrawable* a, void* drawContext)
    {
        ViewportDraw draw = (ViewportDraw)RXObject.Create((System.IntPtr)drawContext, false);
        return GetDrawJigFromHandle(&a->m_drawJig).RunWorldDraw(draw) ? 1 : 0;
    }
}
