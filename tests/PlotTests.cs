/*
 * Plots a document with an added layout through the host and checks the order and data of the
 * events PlotReactorManager raises. Each test binds Recorder handlers to events by name through
 * reflection, calls Host.Plot with copies, a cancelled page, a cancelled job or a file name, and
 * compares the recorded strings. Dispose removes every handler before the base class resets the
 * host's streams. Other tests check that the host's single plot reactor lasts until the last
 * handler, across managers, is removed.
 */
using System;
using System.Collections.Generic;
using NordaRia.PlottingServices;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class PlotTests : HostTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own manager;
        /// m_unsubscribe holds one remover for each handler added.
        /// </summary>
        private readonly PlotReactorManager m_manager = new PlotReactorManager();
        private readonly List<string> m_seen = new List<string>();
        private readonly List<Action> m_unsubscribe = new List<Action>();

        /// <summary>One handler for one event of the manager: it writes the event's name and data.</summary>
        private sealed class Recorder
        {
            public string Name;
            public List<string> Seen;
            /// <summary>
            /// The EventArgs parameter lets this one method be bound to every plot event's handler
            /// type through Delegate.CreateDelegate.
            /// </summary>
            public void On(object sender, EventArgs e) => Seen.Add(Name + Detail(e));

            /// <summary>
            /// Turns the args into the compared text; for example, BeginDocument with two copies
            /// and no file gives " plot.dwg 2 False ''". Args not matched here add nothing.
            /// </summary>
            private static string Detail(EventArgs e)
            {
                switch (e)
                {
                    case BeginPlotEventArgs a: return " " + a.PlotType;
                    case BeginDocumentEventArgs a: return $" {a.DocumentName} {a.Copies} {a.PlotToFile} '{a.FileName}'";
                    case BeginPageEventArgs a: return " last=" + a.LastPage;
                    case EndPageEventArgs a: return " " + a.Status;
                    case EndDocumentEventArgs a: return " " + a.Status;
                    case EndPlotEventArgs a: return " " + a.Status;
                    default: return "";
                }
            }
        }

        private void Subscribe(params string[] names)
        {
            foreach (var name in names)
            {
                // GetEvent returns null for an unknown name, so a misspelled name fails on the
                // next line.
                var evt = typeof(PlotReactorManager).GetEvent(name);
                var handler = Delegate.CreateDelegate(evt.EventHandlerType, new Recorder { Name = name, Seen = m_seen }, typeof(Recorder).GetMethod("On"));
                evt.AddEventHandler(m_manager, handler);
                // The remover captures this exact delegate, because an event removes only the same
                // delegate that was added.
                m_unsubscribe.Add(() => evt.RemoveEventHandler(m_manager, handler));
            }
        }

        private void SubscribeAll()
        {
            // PlotCancelled and PageCancelled carry no detail through Recorder, so they are logged
            // by name alone.
            Subscribe("BeginPlot", "BeginDocument", "BeginPage", "EndPage", "EndDocument", "EndPlot", "PlotCancelled", "PageCancelled");
        }

        private void UnsubscribeAll()
        {
            // The list is cleared after the removers run, so when Dispose calls this again after a
            // test already unsubscribed, no handler is removed twice.
            m_unsubscribe.ForEach(a => a());
            m_unsubscribe.Clear();
        }

        public override void Dispose()
        {
            UnsubscribeAll();
            base.Dispose();
        }

        private static Host.HostDocument TwoLayoutDocument()
        {
            var doc = Host.OpenDocument("plot.dwg");
            doc.Layouts.Add("Layout1");
            return doc;
        }

        [Fact]
        public void TwoPagePlotReachesTheHandlersInOrder()
        {
            var doc = TwoLayoutDocument();
            SubscribeAll();

            // With Layout1 added, the plot has two pages: the first reports last=False, the second
            // last=True.
            Host.Plot(doc, copies: 2);

            Assert.Equal(new[] { "BeginPlot Plot", "BeginDocument plot.dwg 2 False ''",
                "BeginPage last=False", "EndPage Continue", "BeginPage last=True", "EndPage Continue",
                "EndDocument Continue", "EndPlot Continue" }, m_seen);
        }

        [Fact]
        public void CancelledPageEndsWithItsStatusAndTheNextPageIsPlotted()
        {
            var doc = TwoLayoutDocument();
            SubscribeAll();

            Host.Plot(doc, cancelPage: 1);

            // GetRange(2, 7) skips the BeginPlot and BeginDocument entries. Cancelling page 1
            // raises PageCancelled before that page's EndPage, and plotting goes on to page 2.
            Assert.Equal(new[] { "BeginPage last=False", "PageCancelled", "EndPage CanceledByCancelButton",
                "BeginPage last=True", "EndPage Continue", "EndDocument Continue", "EndPlot Continue" }, m_seen.GetRange(2, 7));
        }

        [Fact]
        public void CancelledJobStopsAtItsPageWithTheCancelAllStatus()
        {
            var doc = TwoLayoutDocument();
            SubscribeAll();

            Host.Plot(doc, cancelPage: 1, cancelJob: true);

            // Cancelling the job at page 1 raises PlotCancelled, no second page follows, and the
            // cancel-all status reaches EndPage, EndDocument and EndPlot.
            Assert.Equal(new[] { "BeginPage last=False", "PlotCancelled", "EndPage CanceledByCancelAllButton",
                "EndDocument CanceledByCancelAllButton", "EndPlot CanceledByCancelAllButton" }, m_seen.GetRange(2, 5));
        }

        [Fact]
        public void ReactorIsRemovedAfterTheLastHandler()
        {
            var doc = TwoLayoutDocument();
            SubscribeAll();
            // Eight handlers on one manager still make a single host reactor.
            Assert.Single(Host.PlotReactors);

            UnsubscribeAll();
            Host.Plot(doc);

            // Once every handler is removed, the reactor is gone and the later plot reaches no
            // handler.
            Assert.Empty(Host.PlotReactors);
            Assert.Empty(m_seen);
        }

        [Fact]
        public void HandlersCountAcrossManagersAndAStrayRemoveKeepsTheReactor()
        {
            var doc = TwoLayoutDocument();
            var other = new PlotReactorManager();
            EndPlotEventHandler stray = (s, e) => { };
            Subscribe("EndPlot");
            // Removing a never-added handler from another manager must keep the reactor that this
            // manager's EndPlot handler needs, as the plot below shows.
            other.EndPlot -= stray;
            Host.Plot(doc);
            Assert.Equal(new[] { "EndPlot Continue" }, m_seen);

            other.EndPlot += stray;
            UnsubscribeAll();
            other.EndPlot -= stray;
            // The reactor goes only after the last handler on either manager is removed.
            Assert.Empty(Host.PlotReactors);
        }

        [Fact]
        public void PlotToFileCarriesTheFileName()
        {
            var doc = TwoLayoutDocument();
            Subscribe("BeginDocument");

            // A file name sets PlotToFile to True; copies default to 1 here.
            Host.Plot(doc, fileName: "plot.plt");

            Assert.Equal(new[] { "BeginDocument plot.dwg 1 True 'plot.plt'" }, m_seen);
        }
    }
}
