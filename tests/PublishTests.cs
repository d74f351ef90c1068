/*
 * Runs host publishes of a drawing with one line and an added layout, and checks the Publisher
 * events they raise and the EPlot metadata classes a handler can build. SubscribeAll binds a
 * Recorder to each public Publisher event by reflection and stores a remover for each one, and
 * Dispose runs those removers. The tests cover the event order of a two-sheet publish, metadata
 * built inside a BeginSheet handler, the failure path for a missing layout, and the collection
 * indexers' range checks.
 */
using System;
using System.Collections.Generic;
using NordaRia.ApplicationServices;
using NordaRia.Geometry;
using NordaRia.Publishing;
using Xunit;

namespace NordaRia.Tests
{
    public sealed class PublishTests : HostTest
    {
        /// <summary>
        /// Each entry is an event name followed by the detail its args give.
        /// </summary>
        private readonly List<string> m_seen = new List<string>();
        private readonly List<Action> m_unsubscribe = new List<Action>();

        /// <summary>One handler for one event of the publisher: it writes the event's name and data.</summary>
        private sealed class Recorder
        {
            public string Name;
            public List<string> Seen;
            /// <summary>
            /// The EventArgs parameter lets this one method be bound to every Publisher event's
            /// handler type.
            /// </summary>
            public void On(object sender, EventArgs e) => Seen.Add(Name + Detail(e));

            private static string Detail(EventArgs e)
            {
                switch (e)
                {
                    // Sheet events add an id such as pub.dwg|Model, entity events add the entity
                    // id, and aggregation adds the DWF file name.
                    case AboutToBeginBackgroundPublishingEventArgs a: return " " + a.JobWillPublishInBackground;
                    case BeginPublishingSheetEventArgs a: return " " + a.UniqueId;
                    case PublishSheetEventArgs a: return " " + a.UniqueSheetId;
                    case PublishEntityEventArgs a: return " " + a.UniqueEntityId;
                    case BeginAggregationEventArgs a: return " " + a.DwfFileName;
                    default: return "";
                }
            }
        }

        private void SubscribeAll()
        {
            // Every public event gets its own Recorder named after it, so the log order is the
            // order in which the host raises the events.
            foreach (var evt in typeof(Publisher).GetEvents())
            {
                var handler = Delegate.CreateDelegate(evt.EventHandlerType, new Recorder { Name = evt.Name, Seen = m_seen }, typeof(Recorder).GetMethod("On"));
                evt.AddEventHandler(Application.Publisher, handler);
                m_unsubscribe.Add(() => evt.RemoveEventHandler(Application.Publisher, handler));
            }
        }

        public override void Dispose()
        {
            // The removers run here without clearing; a test that already ran and cleared them
            // leaves an empty list.
            m_unsubscribe.ForEach(a => a());
            base.Dispose();
        }

        private static Host.HostDocument Drawing()
        {
            var doc = Host.OpenDocument("pub.dwg");
            doc.Layouts.Add("Layout1");
            // With one line, each sheet publishes one entity, which appears as 1 in the expected
            // events.
            Host.AddLine(doc, new Point3d(0, 0, 0), new Point3d(1, 1, 0));
            return doc;
        }

        [Fact]
        public void TwoSheetPublishReachesTheHandlersInOrder()
        {
            var doc = Drawing();
            SubscribeAll();

            Host.Publish(doc, new[] { "Model", "Layout1" }, "pub.dwf");

            // Each sheet gives BeginPublishingSheet, BeginSheet, one entity and EndSheet; after
            // both sheets, the file is aggregated and moved before publishing ends.
            Assert.Equal(new[] { "InitPublishOptionsDialog", "AboutToBeginBackgroundPublishing False", "AboutToBeginPublishing",
                "BeginPublishingSheet pub.dwg|Model", "BeginSheet pub.dwg|Model", "BeginEntity 1", "EndEntity 1", "EndSheet pub.dwg|Model",
                "BeginPublishingSheet pub.dwg|Layout1", "BeginSheet pub.dwg|Layout1", "BeginEntity 1", "EndEntity 1", "EndSheet pub.dwg|Layout1",
                "BeginAggregation pub.dwf", "AboutToMoveFile", "AboutToEndPublishing", "EndPublish" }, m_seen);
            m_unsubscribe.ForEach(a => a());
            m_unsubscribe.Clear();
            // With every handler removed, the host keeps no publish reactor.
            Assert.Empty(Host.PublishReactors);
        }

        [Fact]
        public void HandlerBuildsSheetMetadataWithTheEPlotClasses()
        {
            var doc = Drawing();
            var bags = new List<EPlotPropertyBag>();
            BeginSheetEventHandler handler = (s, e) =>
            {
                var bag = new EPlotPropertyBag(e.UniqueSheetId, "urn:pub", "pub.xsd");
                var property = new EPlotProperty("Sheet", e.UniqueSheetId);
                property.Attributes.Add(new EPlotAttribute("p", "urn:pub", "kind", "layout"));
                bag.Properties.Add(property);
                // The node id is the number of bags built so far plus one, so the second sheet's
                // bag holds 2.
                bag.Properties.Add(new EPlotProperty("Node", new DwfNode { NodeId = bags.Count + 1 }.NodeId.ToString()));
                bags.Add(bag);
            };
            Application.Publisher.BeginSheet += handler;
            m_unsubscribe.Add(() => Application.Publisher.BeginSheet -= handler);
            // Removing a lambda that was never added must leave handler in place.
            Application.Publisher.BeginSheet -= (s, e) => { };

            Host.Publish(doc, new[] { "Model", "Layout1" }, "pub.dwf");

            var values = new List<string>();
            foreach (EPlotProperty property in bags[1].Properties)
                values.Add(property.Value);
            Assert.Equal(new[] { "pub.dwg|Layout1", "2" }, values);
            var copy = new EPlotProperty[2];
            // CopyTo is checked on both collections: the first bag's two properties, then the
            // Sheet property's single attribute.
            bags[0].Properties.CopyTo(copy, 0);
            var attributes = new EPlotAttribute[1];
            copy[0].Attributes.CopyTo(attributes, 0);
            Assert.Equal(new[] { "pub.dwg|Model", "1", "layout" }, new[] { copy[0].Value, copy[1].Value, attributes[0].Value });
        }

        [Fact]
        public void SheetWithAMissingLayoutFailsThePublish()
        {
            var doc = Drawing();
            SubscribeAll();

            // Layout9 does not exist, so after the Model sheet ends the publish reports cancelled
            // or failed and EndPublish never comes.
            Host.Publish(doc, new[] { "Model", "Layout9" }, "pub.dwf");

            Assert.Equal(new[] { "EndSheet pub.dwg|Model", "CancelledOrFailedPublishing" }, m_seen.GetRange(m_seen.Count - 2, 2));
            Assert.DoesNotContain("EndPublish", m_seen);
        }

        [Fact]
        public void IndexersRefuseAnIndexOutOfRange()
        {
            var bag = new EPlotPropertyBag();
            var property = new EPlotProperty("a", "b");
            bag.Properties.Add(property);

            // Index 1 is past the single property, the new property has no attributes, and a new
            // node collection is empty, so each indexer throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => bag.Properties[1] = property);
            Assert.Throws<ArgumentOutOfRangeException>(() => property.Attributes[0]);
            Assert.Throws<ArgumentOutOfRangeException>(() => new Dwf3dNavigationTreeNodeCollection()[0]);
        }
    }
}
