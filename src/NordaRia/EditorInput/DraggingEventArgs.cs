using System;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// Raised as a drag starts, with the drag's prompt.
    /// </summary>
    public sealed class DraggingEventArgs : EventArgs
    {
        internal DraggingEventArgs(string prompt)
        {
            mPrompt = prompt;
        }

        public string Prompt
        {
            get { return mPrompt; }
        }

        private string mPrompt;
    }

    /// <summary>
    /// Raised as a drag ends, with how it ended and the point it ended at.
    /// </summary>
    public sealed class DraggingEndedEventArgs : EventArgs
    {
        internal DraggingEndedEventArgs(PromptStatus status, Point3d pickPoint)
        {
            mStatus = status;
            mPickPoint = pickPoint;
        }

        public PromptStatus Status
        {
            get { return mStatus; }
        }

        public Point3d PickPoint
        {
            get { return mPickPoint; }
        }

        private PromptStatus mStatus;
        private Point3d mPickPoint;
    }
}

internal partial class Module1
{
    /// <summary>The host starts a drag: the input context reactor's editor raises Dragging.</summary>
    internal static unsafe void OnBeginDragSequence(NordaRia.EditorInput.GcMgInputContextReactor* a, char* prompt)
    {
        if ((a->m_mask & 524288) == 0)
            return;
        GetInputContextEditor(a).FireDragging(new NordaRia.EditorInput.DraggingEventArgs(new string(prompt)));
    }

    /// <summary>The host ends a drag: the input context reactor's editor raises DraggingEnded.</summary>
    internal static unsafe void OnEndDragSequence(NordaRia.EditorInput.GcMgInputContextReactor* a, int status, OdGePoint3d* pickPoint)
    {
        if ((a->m_mask & 1048576) == 0)
            return;
        NordaRia.Geometry.Point3d point = new NordaRia.Geometry.Point3d(pickPoint->x, pickPoint->y, pickPoint->z);
        GetInputContextEditor(a).FireDraggingEnded(new NordaRia.EditorInput.DraggingEndedEventArgs(NordaRia.EditorInput.EditorUtilities.translateReturnCode(status), point));
    }

    /// <summary>The host's call for one cursor move of a selection drag: the plug-in's DragCallback.</summary>
    internal static unsafe int DragSample(GcHandleSlot* a, OdGePoint3d* point, NordaRia.Geometry.Matrix3d* xform)
    {
        var value = new System.IntPtr(*(nint*)(&*a));
        var callback = (NordaRia.EditorInput.DragCallback)((System.Runtime.InteropServices.GCHandle)value).Target;
        return (int)callback(new NordaRia.Geometry.Point3d(point->x, point->y, point->z), ref *xform);
    }
}
