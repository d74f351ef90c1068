/*
 * The editor's PointFilter and PointMonitor are events backed by native blocks that are registered
 * with the host for the editor's document. Each block holds two GCHandle slots: one for the editor
 * and one whose target is the combined delegate of all current handlers. A block exists exactly
 * while that delegate is non-null. Add makes and registers the block on demand and stores
 * Delegate.Combine of the old list and the new handler; remove stores Delegate.Remove and tears
 * the block down when nothing is left.
 */
using System;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
    public sealed partial class Editor
    {
        /// <summary>
        /// The first handler registers a native point filter with the host for this editor's
        /// document; later ones only change the delegate its handle slot holds. After the last
        /// one is removed the filter is unregistered and freed.
        /// </summary>
        public unsafe event PointFilterEventHandler PointFilter
        {
            add
            {
                if (mpPointFilter == null)
                {
                    // The filter slot starts as a handle to null, so the read below gives null,
                    // and Combine of null with value gives value alone.
                    mpPointFilter = (GcMgPointFilter*)Module1.odrxAlloc((ulong)sizeof(GcMgPointFilter));
                    *(nint*)(&mpPointFilter->m_filter) = (nint)GCHandle.Alloc(null);
                    *(nint*)(&mpPointFilter->m_editor) = (nint)GCHandle.Alloc(this);
                    // Both slots are filled before registering, so the host gets a complete block.
                    NativeMethods.gcedRegisterPointFilter(mpPointFilter, mApDoc.GetImpObj());
                }
                // Example: for handler A and then handler B, the first add makes the block and
                // stores A; the second finds the block and stores A+B.
                Module1.SetPointFilterHandle(&mpPointFilter->m_filter, Delegate.Combine(Module1.GetPointFilterFromHandle(&mpPointFilter->m_filter), value) as PointFilterEventHandler);
            }
            remove
            {
                if (mpPointFilter == null)
                    return;
                // Removing a handler that was never added returns the list unchanged, so nothing
                // is freed while that list is non-null.
                PointFilterEventHandler rest = Delegate.Remove(Module1.GetPointFilterFromHandle(&mpPointFilter->m_filter), value) as PointFilterEventHandler;
                Module1.SetPointFilterHandle(&mpPointFilter->m_filter, rest);
                if (rest == null)
                {
                    // Unregistering comes before the slots are destroyed and the block is freed,
                    // and the field is nulled last so that a later add starts a new block.
                    NativeMethods.gcedRevokePointFilter(mpPointFilter, mApDoc.GetImpObj());
                    Module1.DestroyGcHandleSlot((GcHandleSlot*)&mpPointFilter->m_filter);
                    Module1.DestroyGcHandleSlot((GcHandleSlot*)&mpPointFilter->m_editor);
                    Module1.odrxFree(mpPointFilter);
                    mpPointFilter = null;
                }
            }
        }

        /// <summary>
        /// The same as PointFilter, with a native point monitor.
        /// </summary>
        public unsafe event PointMonitorEventHandler PointMonitor
        {
            add
            {
                if (mpPointMonitor == null)
                {
                    mpPointMonitor = (GcMgPointMonitor*)Module1.odrxAlloc((ulong)sizeof(GcMgPointMonitor));
                    *(nint*)(&mpPointMonitor->m_monitor) = (nint)GCHandle.Alloc(null);
                    *(nint*)(&mpPointMonitor->m_editor) = (nint)GCHandle.Alloc(this);
                    NativeMethods.gcedAddPointMonitor(mpPointMonitor, mApDoc.GetImpObj());
                }
                Module1.SetPointMonitorHandle(&mpPointMonitor->m_monitor, Delegate.Combine(Module1.GetPointMonitorFromHandle(&mpPointMonitor->m_monitor), value) as PointMonitorEventHandler);
            }
            remove
            {
                if (mpPointMonitor == null)
                    return;
                PointMonitorEventHandler rest = Delegate.Remove(Module1.GetPointMonitorFromHandle(&mpPointMonitor->m_monitor), value) as PointMonitorEventHandler;
                Module1.SetPointMonitorHandle(&mpPointMonitor->m_monitor, rest);
                // Example: with handlers A and B, removing A leaves B and keeps the monitor;
                // removing B then gives null, so the monitor is removed and freed.
                if (rest == null)
                {
                    NativeMethods.gcedRemovePointMonitor(mpPointMonitor, mApDoc.GetImpObj());
                    Module1.DestroyGcHandleSlot((GcHandleSlot*)&mpPointMonitor->m_monitor);
                    Module1.DestroyGcHandleSlot((GcHandleSlot*)&mpPointMonitor->m_editor);
                    Module1.odrxFree(mpPointMonitor);
                    mpPointMonitor = null;
                }
            }
        }
    }
}
