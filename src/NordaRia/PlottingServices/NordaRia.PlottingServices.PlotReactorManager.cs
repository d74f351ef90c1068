using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace NordaRia.PlottingServices
{
	public sealed partial class PlotReactorManager
	{
        /// <summary>
        /// Handler lists are static, so every instance shares them, with the reactor. m_nHandlers
        /// counts subscriptions across all eight events together.
        /// </summary>
        private static BeginPlotEventHandler m_BeginPlot;
        /// <summary>	
        /// <para>
        /// Raised to advise that a plot job has been initiated. 
        /// </para>
        /// </summary>
        public event BeginPlotEventHandler BeginPlot
        {
            // Each add is paired with one count change here and one DecrementHandlerCount call in
            // the remove that takes it out, so the shared count tracks subscriptions.
            add
            {
                // Delegate.Combine returns a new invocation list, so the field is reassigned
                // instead of changed in place.
                m_BeginPlot = (BeginPlotEventHandler)System.Delegate.Combine(m_BeginPlot, value);
                IncrementHandlerCount();
            }
            remove
            {
                BeginPlotEventHandler previous = m_BeginPlot;
                // Delegate.Remove returns null once the last handler is gone; the raise methods
                // rely on that null check. A handler that was never added leaves the list as it
                // was, and the count with it.
                m_BeginPlot = (BeginPlotEventHandler)System.Delegate.Remove(m_BeginPlot, value);
                if (m_BeginPlot != previous)
                    DecrementHandlerCount();
            }
        }
        /// <summary>
        /// The native reactor is detached only when the shared count across all events reaches
        /// exactly zero. One event losing its last handler is not enough.
        /// </summary>
        unsafe private void DecrementHandlerCount()
        {
            // Pre-decrement means the removal runs on the transition from 1 to 0. For example,
            // with 3 subscriptions, three removes bring the count to 0 and detach the reactor
            // once.
            if (--m_nHandlers == 0)
                unsafe
                {
                    // The reactor pointer is handed back to the native manager obtained from
                    // gcplPlotReactorMgrPtr.
                    NativeMethods.RemovePlotReactor(NativeMethods.gcplPlotReactorMgrPtr(), (GcPlPlotReactor*)m_pPlotReactor);
                }
        }
        /// <summary>
        /// SpecialName marks this as the event's raise accessor, in the form C++/CLI emits for
        /// events.
        /// </summary>
        [SpecialName]
        public void raise_BeginPlot(object sender, BeginPlotEventArgs arguments)
        {
            // With no subscribers the field is null, and raising is then a no-op.
            if (m_BeginPlot != null)
                m_BeginPlot(sender, arguments);
        }

        private static BeginDocumentEventHandler m_BeginDocument;
        /// <summary>	
        /// <para>
        /// Raised to advise that the plot device is starting a new document.
        /// </para>
        /// </summary>
        public event BeginDocumentEventHandler BeginDocument
        {
            add
            {
                m_BeginDocument = (BeginDocumentEventHandler)System.Delegate.Combine(m_BeginDocument, value);
                // Shares the same counter as BeginPlot; see DecrementHandlerCount.
                IncrementHandlerCount();
            }
            remove
            {
                BeginDocumentEventHandler previous = m_BeginDocument;
                m_BeginDocument = (BeginDocumentEventHandler)System.Delegate.Remove(m_BeginDocument, value);
                if (m_BeginDocument != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_BeginDocument(object sender, BeginDocumentEventArgs arguments)
        {
            if (m_BeginDocument != null)
                m_BeginDocument(sender, arguments);
        }

        private static BeginPageEventHandler m_BeginPage;
        /// <summary>	
        /// <para>
        /// Raised to advise that the plot device is starting a new page.
        /// </para>
        /// </summary>
        public event BeginPageEventHandler BeginPage
        {
            add
            {
                m_BeginPage = (BeginPageEventHandler)System.Delegate.Combine(m_BeginPage, value);
                IncrementHandlerCount();
            }
            remove
            {
                BeginPageEventHandler previous = m_BeginPage;
                m_BeginPage = (BeginPageEventHandler)System.Delegate.Remove(m_BeginPage, value);
                if (m_BeginPage != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_BeginPage(object sender, BeginPageEventArgs arguments)
        {
            if (m_BeginPage != null)
                m_BeginPage(sender, arguments);
        }

        private static EndPageEventHandler m_EndPage;
        /// <summary>	
        /// <para>
        /// Raised to advise that a plot device has completed a page.
        /// </para>
        /// </summary>
        public event EndPageEventHandler EndPage
        {
            add
            {
                m_EndPage = (EndPageEventHandler)System.Delegate.Combine(m_EndPage, value);
                IncrementHandlerCount();
            }
            remove
            {
                EndPageEventHandler previous = m_EndPage;
                m_EndPage = (EndPageEventHandler)System.Delegate.Remove(m_EndPage, value);
                if (m_EndPage != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_EndPage(object sender, EndPageEventArgs arguments)
        {
            if (m_EndPage != null)
                m_EndPage(sender, arguments);
        }

        private static EndDocumentEventHandler m_EndDocument;
        /// <summary>	
        /// <para>
        /// Raised to advise that a plot device has completed a document.
        /// </para>
        /// </summary>
        public event EndDocumentEventHandler EndDocument
        {
            add
            {
                m_EndDocument = (EndDocumentEventHandler)System.Delegate.Combine(m_EndDocument, value);
                IncrementHandlerCount();
            }
            remove
            {
                EndDocumentEventHandler previous = m_EndDocument;
                m_EndDocument = (EndDocumentEventHandler)System.Delegate.Remove(m_EndDocument, value);
                if (m_EndDocument != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_EndDocument(object sender, EndDocumentEventArgs arguments)
        {
            if (m_EndDocument != null)
                m_EndDocument(sender, arguments);
        }

        private static EndPlotEventHandler m_EndPlot;
        /// <summary>	
        /// <para>
        /// Raised to advise that a plot job has finished. 
        /// </para>
        /// </summary>
        public event EndPlotEventHandler EndPlot
        {
            add
            {
                m_EndPlot = (EndPlotEventHandler)System.Delegate.Combine(m_EndPlot, value);
                IncrementHandlerCount();
            }
            remove
            {
                EndPlotEventHandler previous = m_EndPlot;
                m_EndPlot = (EndPlotEventHandler)System.Delegate.Remove(m_EndPlot, value);
                if (m_EndPlot != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_EndPlot(object sender, EndPlotEventArgs arguments)
        {
            if (m_EndPlot != null)
                m_EndPlot(sender, arguments);
        }

        private static PlotCancelledEventHandler m_PlotCancelled;
        /// <summary>	
        /// <para>
        /// Raised to advise that a plot job has been cancelled. 
        /// </para>
        /// </summary>
        public event PlotCancelledEventHandler PlotCancelled
        {
            add
            {
                m_PlotCancelled = (PlotCancelledEventHandler)System.Delegate.Combine(m_PlotCancelled, value);
                IncrementHandlerCount();
            }
            remove
            {
                PlotCancelledEventHandler previous = m_PlotCancelled;
                m_PlotCancelled = (PlotCancelledEventHandler)System.Delegate.Remove(m_PlotCancelled, value);
                if (m_PlotCancelled != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_PlotCancelled(object sender, EventArgs arguments)
        {
            if (m_PlotCancelled != null)
                m_PlotCancelled(sender, arguments);
        }

        private static PageCancelledEventHandler m_PageCancelled;
        /// <summary>	
        /// <para>
        /// Raised to advise that the plotting of a page has been cancelled. 
        /// </para>
        /// </summary>
        public event PageCancelledEventHandler PageCancelled
        {
            add
            {
                m_PageCancelled = (PageCancelledEventHandler)System.Delegate.Combine(m_PageCancelled, value);
                IncrementHandlerCount();
            }
            remove
            {
                PageCancelledEventHandler previous = m_PageCancelled;
                m_PageCancelled = (PageCancelledEventHandler)System.Delegate.Remove(m_PageCancelled, value);
                if (m_PageCancelled != previous)
                    DecrementHandlerCount();
            }
        }
        [SpecialName]
        public void raise_PageCancelled(object sender, EventArgs arguments)
        {
            if (m_PageCancelled != null)
                m_PageCancelled(sender, arguments);
        }

        /// <summary>
        /// Starts at zero, so the first subscription to any event is the first count change.
        /// </summary>
        private static int m_nHandlers = 0;
        /// <summary>
        /// This is a raw native pointer that the garbage collector does not track; its lifetime is
        /// managed by the native side.
        /// </summary>
        unsafe private static CPlotReactor* m_pPlotReactor;
    }
}
