/*
 * Exposes a document editor's interactive input: typed prompt methods, drag, file-name and
 * selection helpers, a few view and space switches passed straight to native Module1 calls, and
 * thirty-one events. Each Get method builds or takes an options object, lets that object's DoIt or
 * Select do the prompting, and casts the shared PromptResult to the specific result type. Each
 * event stores its handlers in a private delegate field. Subscribing combines the delegate and
 * passes that event's own bit to addInputContextEvent, and unsubscribing passes the same bit to
 * removeInputContextEvent only when the handler list really changed. The internal Fire methods
 * raise the events by calling the stored handlers with this editor as sender, and do nothing when
 * no handler is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using NordaRia.Runtime;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.DatabaseServices;
using NordaRia.ApplicationServices;

namespace NordaRia.EditorInput
{
    [Wrapper("OdEditor")]
    public sealed partial class Editor : MarshalByRefObject
    {
        //internal/////////////////////////////////////////////
        internal void FireEnteringQuiescentState(EventArgs a)
        {
            // Every Fire method follows this pattern: a null field means no handler is attached,
            // so the call is skipped and no NullReferenceException is thrown; otherwise each
            // handler in the invocation list runs in order with this editor as sender.
            if (m_pEnteringQuiescentStateEvent != null)
                m_pEnteringQuiescentStateEvent(this, a);
        }
        /// <summary>
        /// Raises LeavingQuiescentState, the handlers that were attached with bit 4 through the
        /// event's add accessor below.
        /// </summary>
        internal void FireLeavingQuiescentState(EventArgs a)
        {
            if (m_pLeavingQuiescentStateEvent != null)
                m_pLeavingQuiescentStateEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForPoint, the handlers attached with bit 8, and hands them the options
        /// event args.
        /// </summary>
        internal void FirePromptingForPoint(PromptPointOptionsEventArgs a)
        {
            if (m_pPromptingForPointEvent != null)
                m_pPromptingForPointEvent(this, a);
        }
        /// <summary>
        /// Raises PromptedForPoint, the handlers attached with bit 16, and hands them the result
        /// event args.
        /// </summary>
        internal void FirePromptedForPoint(PromptPointResultEventArgs a)
        {
            if (m_pPromptedForPointEvent != null)
                m_pPromptedForPointEvent(this, a);
        }
        /// <summary>
        /// The corner pair reuses the point event-args types, PromptPointOptionsEventArgs and
        /// PromptPointResultEventArgs, but keeps its own fields and bits, 32 and 64, so corner
        /// subscribers never see point prompts.
        /// </summary>
        internal void FirePromptingForCorner(PromptPointOptionsEventArgs a)
        {
            if (m_pPromptingForCornerEvent != null)
                m_pPromptingForCornerEvent(this, a);
        }
        internal void FirePromptedForCorner(PromptPointResultEventArgs a)
        {
            if (m_pPromptedForCornerEvent != null)
                m_pPromptedForCornerEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForString, the handlers attached with bit 128.
        /// </summary>
        internal void FirePromptingForString(PromptStringOptionsEventArgs a)
        {
            if (m_pPromptingForStringEvent != null)
                m_pPromptingForStringEvent(this, a);
        }
        internal void FirePromptedForString(PromptStringResultEventArgs a)
        {
            if (m_pPromptedForStringEvent != null)
                m_pPromptedForStringEvent(this, a);
        }
        internal void FirePromptingForKeyword(PromptKeywordOptionsEventArgs a)
        {
            if (m_pPromptingForKeywordEvent != null)
                m_pPromptingForKeywordEvent(this, a);
        }
        /// <summary>
        /// Keyword results reuse PromptStringResultEventArgs, the same args type as the string
        /// result, but they go only to the PromptedForKeyword handlers, attached with bit 1024, and
        /// not to PromptedForString.
        /// </summary>
        internal void FirePromptedForKeyword(PromptStringResultEventArgs a)
        {
            if (m_pPromptedForKeywordEvent != null)
                m_pPromptedForKeywordEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForInteger, the handlers attached with bit 2048.
        /// </summary>
        internal void FirePromptingForInteger(PromptIntegerOptionsEventArgs a)
        {
            if (m_pPromptingForIntegerEvent != null)
                m_pPromptingForIntegerEvent(this, a);
        }
        internal void FirePromptedForInteger(PromptIntegerResultEventArgs a)
        {
            if (m_pPromptedForIntegerEvent != null)
                m_pPromptedForIntegerEvent(this, a);
        }
        internal void FirePromptingForDouble(PromptDoubleOptionsEventArgs a)
        {
            if (m_pPromptingForDoubleEvent != null)
                m_pPromptingForDoubleEvent(this, a);
        }
        /// <summary>
        /// Double, distance and angle results all use PromptDoubleResultEventArgs. Each still has
        /// its own field and bit, 16384, 65536 and 262144, so a handler attached to one kind is
        /// never called for another.
        /// </summary>
        internal void FirePromptedForDouble(PromptDoubleResultEventArgs a)
        {
            if (m_pPromptedForDoubleEvent != null)
                m_pPromptedForDoubleEvent(this, a);
        }
        internal void FirePromptingForDistance(PromptDistanceOptionsEventArgs a)
        {
            if (m_pPromptingForDistanceEvent != null)
                m_pPromptingForDistanceEvent(this, a);
        }
        internal void FirePromptedForDistance(PromptDoubleResultEventArgs a)
        {
            if (m_pPromptedForDistanceEvent != null)
                m_pPromptedForDistanceEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForAngle, the handlers attached with bit 131072.
        /// </summary>
        internal void FirePromptingForAngle(PromptAngleOptionsEventArgs a)
        {
            if (m_pPromptingForAngleEvent != null)
                m_pPromptingForAngleEvent(this, a);
        }
        internal void FirePromptedForAngle(PromptDoubleResultEventArgs a)
        {
            if (m_pPromptedForAngleEvent != null)
                m_pPromptedForAngleEvent(this, a);
        }
        /// <summary>
        /// Raised as a drag starts. It has the same null guard as the other Fire methods.
        /// </summary>
        internal void FireDragging(DraggingEventArgs a)
        {
            if (m_pDraggingEvent != null)
                m_pDraggingEvent(this, a);
        }
        /// <summary>
        /// Raises DraggingEnded, the handlers attached with bit 1048576, kept apart from the
        /// Dragging handlers of FireDragging.
        /// </summary>
        internal void FireDraggingEnded(DraggingEndedEventArgs a)
        {
            if (m_pDraggingEndedEvent != null)
                m_pDraggingEndedEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForEntity, the handlers attached with bit 2097152.
        /// </summary>
        internal void FirePromptingForEntity(PromptEntityOptionsEventArgs a)
        {
            if (m_pPromptingForEntityEvent != null)
                m_pPromptingForEntityEvent(this, a);
        }
        internal void FirePromptedForEntity(PromptEntityResultEventArgs a)
        {
            if (m_pPromptedForEntityEvent != null)
                m_pPromptedForEntityEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForNestedEntity, the handlers attached with bit 8388608, kept apart from
        /// the plain entity pair.
        /// </summary>
        internal void FirePromptingForNestedEntity(PromptNestedEntityOptionsEventArgs a)
        {
            if (m_pPromptingForNestedEntityEvent != null)
                m_pPromptingForNestedEntityEvent(this, a);
        }
        internal void FirePromptedForNestedEntity(PromptNestedEntityResultEventArgs a)
        {
            if (m_pPromptedForNestedEntityEvent != null)
                m_pPromptedForNestedEntityEvent(this, a);
        }
        /// <summary>
        /// Raises PromptForEntityEnding, the handlers attached with bit 33554432.
        /// </summary>
        internal void FirePromptForEntityEnding(PromptForEntityEndingEventArgs a)
        {
            if (m_pPromptForEntityEndingEvent != null)
                m_pPromptForEntityEndingEvent(this, a);
        }
        /// <summary>
        /// Raises PromptingForSelection, the handlers attached with bit 67108864.
        /// </summary>
        internal void FirePromptingForSelection(PromptSelectionOptionsEventArgs a)
        {
            if (m_pPromptingForSelectionEvent != null)
                m_pPromptingForSelectionEvent(this, a);
        }
        internal void FirePromptedForSelection(PromptSelectionResultEventArgs a)
        {
            if (m_pPromptedForSelectionEvent != null)
                m_pPromptedForSelectionEvent(this, a);
        }
        /// <summary>
        /// Raises PromptForSelectionEnding, the handlers attached with bit 268435456.
        /// </summary>
        internal void FirePromptForSelectionEnding(PromptForSelectionEndingEventArgs a)
        {
            if (m_pPromptForSelectionEndingEvent != null)
                m_pPromptForSelectionEndingEvent(this, a);
        }
        /// <summary>
        /// Raises SelectionAdded, the handlers attached with bit 536870912.
        /// </summary>
        internal void FireSelectionAdded(SelectionAddedEventArgs a)
        {
            if (m_pSelectionAddedEvent != null)
                m_pSelectionAddedEvent(this, a);
        }
        /// <summary>
        /// Raises SelectionRemoved, the handlers attached with bit 1073741824.
        /// </summary>
        internal void FireSelectionRemoved(SelectionRemovedEventArgs a)
        {
            if (m_pSelectionRemovedEvent != null)
                m_pSelectionRemovedEvent(this, a);
        }
        /// <summary>
        /// Raises Rollover, the handlers attached with the highest bit, 0x80000000.
        /// </summary>
        internal void FireRollover(RolloverEventArgs a)
        {
            if (m_pRolloverEvent != null)
                m_pRolloverEvent(this, a);
        }

        /// <summary>
        /// Each field below holds the invocation list for one public event further down. The
        /// events' add and remove accessors are the only code here that writes these fields, and
        /// the Fire methods are the only code here that reads them. Null means no handler is
        /// attached.
        /// </summary>
        EventHandler m_pEnteringQuiescentStateEvent;
        EventHandler m_pLeavingQuiescentStateEvent;
        PromptPointOptionsEventHandler m_pPromptingForPointEvent;
        PromptPointResultEventHandler m_pPromptedForPointEvent;
        /// <summary>
        /// The corner fields share their handler types with the point fields, so a single method
        /// can be attached to both PromptingForPoint and PromptingForCorner.
        /// </summary>
        PromptPointOptionsEventHandler m_pPromptingForCornerEvent;
        PromptPointResultEventHandler m_pPromptedForCornerEvent;
        PromptStringOptionsEventHandler m_pPromptingForStringEvent;
        PromptStringResultEventHandler m_pPromptedForStringEvent;
        PromptKeywordOptionsEventHandler m_pPromptingForKeywordEvent;
        /// <summary>
        /// The keyword result field uses the string result handler type, so a single method can
        /// serve PromptedForString and PromptedForKeyword.
        /// </summary>
        PromptStringResultEventHandler m_pPromptedForKeywordEvent;
        PromptIntegerOptionsEventHandler m_pPromptingForIntegerEvent;
        PromptIntegerResultEventHandler m_pPromptedForIntegerEvent;
        PromptDoubleOptionsEventHandler m_pPromptingForDoubleEvent;
        PromptDoubleResultEventHandler m_pPromptedForDoubleEvent;
        PromptDistanceOptionsEventHandler m_pPromptingForDistanceEvent;
        /// <summary>
        /// The distance and angle result fields share PromptDoubleResultEventHandler with the
        /// double result field.
        /// </summary>
        PromptDoubleResultEventHandler m_pPromptedForDistanceEvent;
        PromptAngleOptionsEventHandler m_pPromptingForAngleEvent;
        PromptDoubleResultEventHandler m_pPromptedForAngleEvent;
        /// <summary>
        /// The drag fields are the only two here whose handler types are not shared with any other
        /// event.
        /// </summary>
        DraggingEventHandler m_pDraggingEvent;
        DraggingEndedEventHandler m_pDraggingEndedEvent;
        PromptEntityOptionsEventHandler m_pPromptingForEntityEvent;
        PromptEntityResultEventHandler m_pPromptedForEntityEvent;
        PromptNestedEntityOptionsEventHandler m_pPromptingForNestedEntityEvent;
        PromptNestedEntityResultEventHandler m_pPromptedForNestedEntityEvent;
        PromptForEntityEndingEventHandler m_pPromptForEntityEndingEvent;
        PromptSelectionOptionsEventHandler m_pPromptingForSelectionEvent;
        PromptSelectionResultEventHandler m_pPromptedForSelectionEvent;
        PromptForSelectionEndingEventHandler m_pPromptForSelectionEndingEvent;
        SelectionAddedEventHandler m_pSelectionAddedEvent;
        SelectionRemovedEventHandler m_pSelectionRemovedEvent;
        RolloverEventHandler m_pRolloverEvent;
        //internal/////////////////////////////////////////////

        Document mApDoc;

        /// <summary>
        /// The constructor is marked unsafe because it assigns the three pointer fields declared at
        /// the end of the class. It stores the document and starts all three pointers at null.
        /// </summary>
        internal unsafe Editor(Document doc)
        {
            // This is the only assignment of mApDoc, so the Document property always returns the
            // document that was passed in here.
            mApDoc = doc;
            // The three pointer fields are set to null explicitly, so each one starts in a known
            // empty state.
            mpPointFilter = null;
            mpPointMonitor = null;
            mpContextReactor = null;
        }

        // Return the number of viewports, the mouse (or other
        // tracking device) is in
        public int GetViewportNumber(Point point)
        {
            // Passes the X and Y ints of a System.Drawing.Point straight to Module1.gcedGetWinNum
            // and returns its result unchanged. No range check or conversion is done here.
            return Module1.gcedGetWinNum(point.X, point.Y);
        }

        public void SwitchToModelSpace()
        {
            // Takes no arguments and returns nothing. Any failure of the native call is not
            // reported to the caller through this method.
            Module1.gcedMspace();
        }
        public void SwitchToPaperSpace()
        {
            Module1.gcedPspace();
        }

        // Set the current view in the current viewport
        public unsafe void SetCurrentView(ViewTableRecord value)
        {
            // UnmanagedObject is turned into a raw pointer and reinterpreted as an
            // OdDbViewTableRecord pointer. A null value throws NullReferenceException before the
            // native call. The second argument is always 0.
            Module1.gcedSetCurrentView((OdDbViewTableRecord*)value.UnmanagedObject.ToPointer(), 0);
        }
        // Regenerate the graphics
        public void Regen()
        {
            // Forwards to Module1.gcedPostRegenAll and discards nothing, since the call returns no
            // value that is used here.
            Module1.gcedPostRegenAll();
        }
        // Update the current viewport in the graphics
        public unsafe void UpdateScreen()
        {
            // Always passes the fixed pair 0, 1. The method has no parameters, so callers cannot
            // vary them.
            Module1.gcedRedraw(0, 1);
        }
        // Set the command version number
        public int InitCommandVersion(int nVersion)
        {
            // The explicit byte cast keeps only the low 8 bits in an unchecked context. For
            // example, 300 becomes 44 and 256 becomes 0, and a negative value such as -1 becomes
            // 255 before it reaches the native call.
            return Module1.gcedInitCommandVersion((byte)nVersion);
        }
        // Get the command version number
        public int GetCommandVersion()
        {
            // Returns the native value as is. The version number is not cached in this class.
            return Module1.gcedGetCommandVersion();
        }
        ///////////////////////////////////////////////////////
        //PromptForInput//////////////////////////////////////
        public PromptResult DoPrompt(PromptOptions opt)
        {
            // Every typed prompt method funnels through here. The prompting work and the concrete
            // result type both come from the options object's DoIt override, and a null opt throws
            // NullReferenceException.
            return opt.DoIt();
        }
        // Wrappers around the template function.
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            // The cast throws InvalidCastException if DoIt returns a PromptResult that is not a
            // PromptPointResult, so the options type and the result type must match.
            return (PromptPointResult)DoPrompt(options);
        }
        public PromptPointResult GetPoint(string message)
        {
            // The message-only overload builds options from the message and calls the options
            // overload, so both paths share the same cast.
            return GetPoint(new PromptPointOptions(message));
        }
        public PromptPointResult GetCorner(PromptCornerOptions options)
        {
            // Corner prompts take PromptCornerOptions but return the same PromptPointResult type
            // as GetPoint.
            return (PromptPointResult)DoPrompt(options);
        }
        public PromptPointResult GetCorner(string message, Point3d basePoint)
        {
            // The base point is given to the PromptCornerOptions constructor together with the
            // message, and nothing else is set here.
            return GetCorner(new PromptCornerOptions(message, basePoint));
        }
        public PromptResult GetString(PromptStringOptions options)
        {
            // String input is returned as the base PromptResult with no cast, unlike the number
            // and point prompts.
            return DoPrompt(options);
        }
        public PromptResult GetString(string message)
        {
            return GetString(new PromptStringOptions(message));
        }
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            return DoPrompt(options);
        }
        public PromptResult GetKeywords(string message, string[] globalKeywords)
        {
            // Builds one options object and fills its keyword collection before prompting.
            PromptKeywordOptions options = new PromptKeywordOptions(message);
            // A null globalKeywords array throws NullReferenceException in the foreach. An empty
            // array prompts with no keywords added.
            foreach (string keyword in globalKeywords)
                options.Keywords.Add(keyword, keyword, keyword, true, true);
            return GetKeywords(options);
        }
        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            // The cast requires PromptIntegerOptions.DoIt to return a PromptIntegerResult,
            // otherwise InvalidCastException is thrown.
            return (PromptIntegerResult)DoPrompt(options);
        }
        public PromptIntegerResult GetInteger(string message)
        {
            return GetInteger(new PromptIntegerOptions(message));
        }
        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            // The cast requires PromptDoubleOptions.DoIt to return a PromptDoubleResult.
            return (PromptDoubleResult)DoPrompt(options);
        }
        public PromptDoubleResult GetDouble(string message)
        {
            return GetDouble(new PromptDoubleOptions(message));
        }
        public PromptDoubleResult GetDistance(PromptDistanceOptions options)
        {
            // Distance prompts return PromptDoubleResult, the same result type as GetDouble.
            return (PromptDoubleResult)DoPrompt(options);
        }
        public PromptDoubleResult GetDistance(string message)
        {
            return GetDistance(new PromptDistanceOptions(message));
        }
        public PromptDoubleResult GetAngle(PromptAngleOptions options)
        {
            // Angle prompts also return PromptDoubleResult, so callers read the angle the same way
            // they read a double.
            return (PromptDoubleResult)DoPrompt(options);
        }
        public PromptDoubleResult GetAngle(string message)
        {
            return GetAngle(new PromptAngleOptions(message));
        }
        ///////////////////////////////////////////////////////
        //Drag////////////////////////////////////////////////
        public PromptResult Drag(Jig jig)
        {
            // The jig's own DoIt returns the base PromptResult, and no cast is made.
            return jig.DoIt();
        }
        public PromptPointResult Drag(SelectionSet selection, string message, DragCallback callback)
        {
            // The selection, message and callback are bundled into PromptDragOptions without
            // checks.
            PromptDragOptions opt = new PromptDragOptions(selection, message, callback);
            // Because opt is typed PromptDragOptions, overload resolution picks
            // Drag(PromptDragOptions) and not Drag(Jig), so the point cast below applies.
            return Drag(opt);
        }
        public PromptPointResult Drag(PromptDragOptions options)
        {
            // The cast throws InvalidCastException if the drag options return anything other than
            // a PromptPointResult.
            return (PromptPointResult)options.DoIt();
        }
        ///////////////////////////////////////////////////////
        //FileInput//////////////////////////////////////////
        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
        {
            // DoIt on open-file options already returns PromptFileNameResult, so no cast is
            // needed.
            return options.DoIt();
        }
        public PromptFileNameResult GetFileNameForOpen(string message)
        {
            // Options are built from the message alone and then go through the options overload.
            PromptOpenFileOptions options = new PromptOpenFileOptions(message);
            return GetFileNameForOpen(options);
        }
        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
        {
            // DoIt on save-file options returns PromptFileNameResult directly.
            return options.DoIt();
        }
        public PromptFileNameResult GetFileNameForSave(string message)
        {
            PromptSaveFileOptions options = new PromptSaveFileOptions(message);
            return GetFileNameForSave(options);
        }
        ///////////////////////////////////////////////////////
        //SelectionInput//////////////////////////////////////
        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            // Converts the id array with SelectionSet.FromObjectIds and calls the
            // SetImpliedSelection overload that takes a SelectionSet.
            SelectionSet ss = SelectionSet.FromObjectIds(selectedObjects);
            SetImpliedSelection(ss);
        }
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            // The cast requires the entity options' DoIt to return a PromptEntityResult.
            return (PromptEntityResult)options.DoIt();
        }
        public PromptEntityResult GetEntity(string message)
        {
            PromptEntityOptions options = new PromptEntityOptions(message);
            return GetEntity(options);
        }
        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
        {
            // The cast requires the nested-entity options' DoIt to return a
            // PromptNestedEntityResult.
            return (PromptNestedEntityResult)options.DoIt();
        }
        public PromptNestedEntityResult GetNestedEntity(string message)
        {
            PromptNestedEntityOptions options = new PromptNestedEntityOptions(message);
            return GetNestedEntity(options);
        }
        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            // Each call creates a fresh PromptSelectionOptions, so no settings carry over from an
            // earlier selection.
            return (new PromptSelectionOptions()).Select(filter);
        }
        public PromptSelectionResult GetSelection()
        {
            // Passes a null filter to Select, the same as GetSelection(options) does with caller
            // options.
            return (new PromptSelectionOptions()).Select(null);
        }
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            // All four GetSelection overloads end in PromptSelectionOptions.Select, and these two
            // differ only in whether the caller supplies the options.
            return options.Select(filter);
        }
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            // A null options argument throws NullReferenceException here.
            return options.Select(null);
        }
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            // Passes false as the fourth argument and adds nothing else.
            return SelectCrossingWindow(pt1, pt2, filter, false);
        }
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2)
        {
            // Goes through two overloads. It passes a null filter to the three-argument form,
            // which then adds false, so it ends in SelectCrossingWindow(pt1, pt2, null, false).
            return SelectCrossingWindow(pt1, pt2, null);
        }
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon)
        {
            // Each geometric select overload without a filter passes null as the filter to the
            // two-argument form.
            return SelectCrossingPolygon(polygon, null);
        }
        public PromptSelectionResult SelectFence(Point3dCollection fence)
        {
            // The fence points are passed on unchanged with a null filter.
            return SelectFence(fence, null);
        }
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2)
        {
            // Passes a null filter, unlike the crossing-window chain, which also adds a false
            // argument.
            return SelectWindow(pt1, pt2, null);
        }
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon)
        {
            // The polygon is passed on unchanged with a null filter.
            return SelectWindowPolygon(polygon, null);
        }
        ///////////////////////////////////////////////////////
        public bool MouseHasMoved
        {
            get
            {
                return false;
            }
        }
        public bool IsDragging
        {
            get
            {
                // The native result is an integer, and any nonzero value counts as dragging.
                return Module1.gcedIsDragging() != 0;
            }
        }
        public Document Document
        {
            get
            {
                // Returns the document that was stored by the constructor, and it is never
                // replaced afterwards.
                return mApDoc;
            }
        }



        public event EventHandler EnteringQuiescentState
        {
            add
            {
                // Delegate.Combine appends the new handler. Combining with a null value returns
                // the existing list, yet addInputContextEvent below still runs with the bit.
                m_pEnteringQuiescentStateEvent = Delegate.Combine(m_pEnteringQuiescentStateEvent, value) as EventHandler;
                // Bit 2, or 1 << 1. Every event has its own power of two from 1 << 1 up to 1 <<
                // 31, so the bits never overlap.
                addInputContextEvent(2L);
            }
            remove
            {
                // The delegate is removed before the bit is withdrawn, mirroring the add path,
                // which combines first and registers after. A handler that is not in the list
                // leaves it unchanged, and the bit is not withdrawn for it.
                EventHandler previous = m_pEnteringQuiescentStateEvent;
                m_pEnteringQuiescentStateEvent = Delegate.Remove(m_pEnteringQuiescentStateEvent, value) as EventHandler;
                // The != test compares the invocation lists by value, so it is true only when
                // Delegate.Remove really dropped an entry.
                if (m_pEnteringQuiescentStateEvent != previous)
                    removeInputContextEvent(2L);
            }
        }
        public event EventHandler LeavingQuiescentState
        {
            add
            {
                m_pLeavingQuiescentStateEvent = Delegate.Combine(m_pLeavingQuiescentStateEvent, value) as EventHandler;
                // Bit 4, or 1 << 2. Like bit 2 it is written as a long literal.
                addInputContextEvent(4L);
            }
            remove
            {
                EventHandler previous = m_pLeavingQuiescentStateEvent;
                // Worked example: a handler added twice gives two entries and two calls to
                // addInputContextEvent(4L). One remove drops the last entry, the list changes, and
                // removeInputContextEvent(4L) runs once, so each add that matched is paired with
                // one remove.
                m_pLeavingQuiescentStateEvent = Delegate.Remove(m_pLeavingQuiescentStateEvent, value) as EventHandler;
                if (m_pLeavingQuiescentStateEvent != previous)
                    removeInputContextEvent(4L);
            }
        }
        public event PromptPointOptionsEventHandler PromptingForPoint
        {
            add
            {
                m_pPromptingForPointEvent = Delegate.Combine(m_pPromptingForPointEvent, value) as PromptPointOptionsEventHandler;
                // Bit 8, or 1 << 3. It is added after the handler is combined, in the same order
                // as every other event.
                addInputContextEvent(8);
            }
            remove
            {
                PromptPointOptionsEventHandler previous = m_pPromptingForPointEvent;
                m_pPromptingForPointEvent = Delegate.Remove(m_pPromptingForPointEvent, value) as PromptPointOptionsEventHandler;
                // When the last handler goes, Delegate.Remove returns null, the field becomes
                // null, and FirePromptingForPoint then skips the call.
                if (m_pPromptingForPointEvent != previous)
                    removeInputContextEvent(8);
            }
        }
        public event PromptPointResultEventHandler PromptedForPoint
        {
            add
            {
                m_pPromptedForPointEvent = Delegate.Combine(m_pPromptedForPointEvent, value) as PromptPointResultEventHandler;
                // Bit 16, or 1 << 4.
                addInputContextEvent(16);
            }
            remove
            {
                PromptPointResultEventHandler previous = m_pPromptedForPointEvent;
                m_pPromptedForPointEvent = Delegate.Remove(m_pPromptedForPointEvent, value) as PromptPointResultEventHandler;
                if (m_pPromptedForPointEvent != previous)
                    removeInputContextEvent(16);
            }
        }
        public event PromptPointOptionsEventHandler PromptingForCorner
        {
            add
            {
                m_pPromptingForCornerEvent = Delegate.Combine(m_pPromptingForCornerEvent, value) as PromptPointOptionsEventHandler;
                // Bit 32, or 1 << 5. It is separate from the point bits, even though the handler
                // types are shared.
                addInputContextEvent(32);
            }
            remove
            {
                PromptPointOptionsEventHandler previous = m_pPromptingForCornerEvent;
                m_pPromptingForCornerEvent = Delegate.Remove(m_pPromptingForCornerEvent, value) as PromptPointOptionsEventHandler;
                if (m_pPromptingForCornerEvent != previous)
                    removeInputContextEvent(32);
            }
        }
        public event PromptPointResultEventHandler PromptedForCorner
        {
            add
            {
                m_pPromptedForCornerEvent = Delegate.Combine(m_pPromptedForCornerEvent, value) as PromptPointResultEventHandler;
                // Bit 64, or 1 << 6.
                addInputContextEvent(64);
            }
            remove
            {
                PromptPointResultEventHandler previous = m_pPromptedForCornerEvent;
                m_pPromptedForCornerEvent = Delegate.Remove(m_pPromptedForCornerEvent, value) as PromptPointResultEventHandler;
                if (m_pPromptedForCornerEvent != previous)
                    removeInputContextEvent(64);
            }
        }
        public event PromptStringOptionsEventHandler PromptingForString
        {
            add
            {
                m_pPromptingForStringEvent = Delegate.Combine(m_pPromptingForStringEvent, value) as PromptStringOptionsEventHandler;
                // Bit 128, or 1 << 7.
                addInputContextEvent(128);
            }
            remove
            {
                PromptStringOptionsEventHandler previous = m_pPromptingForStringEvent;
                m_pPromptingForStringEvent = Delegate.Remove(m_pPromptingForStringEvent, value) as PromptStringOptionsEventHandler;
                if (m_pPromptingForStringEvent != previous)
                    removeInputContextEvent(128);
            }
        }
        public event PromptStringResultEventHandler PromptedForString
        {
            add
            {
                m_pPromptedForStringEvent = Delegate.Combine(m_pPromptedForStringEvent, value) as PromptStringResultEventHandler;
                // Bit 256, or 1 << 8.
                addInputContextEvent(256);
            }
            remove
            {
                PromptStringResultEventHandler previous = m_pPromptedForStringEvent;
                m_pPromptedForStringEvent = Delegate.Remove(m_pPromptedForStringEvent, value) as PromptStringResultEventHandler;
                if (m_pPromptedForStringEvent != previous)
                    removeInputContextEvent(256);
            }
        }
        public event PromptKeywordOptionsEventHandler PromptingForKeyword
        {
            add
            {
                m_pPromptingForKeywordEvent = Delegate.Combine(m_pPromptingForKeywordEvent, value) as PromptKeywordOptionsEventHandler;
                // Bit 512, or 1 << 9.
                addInputContextEvent(512);
            }
            remove
            {
                PromptKeywordOptionsEventHandler previous = m_pPromptingForKeywordEvent;
                m_pPromptingForKeywordEvent = Delegate.Remove(m_pPromptingForKeywordEvent, value) as PromptKeywordOptionsEventHandler;
                if (m_pPromptingForKeywordEvent != previous)
                    removeInputContextEvent(512);
            }
        }
        public event PromptStringResultEventHandler PromptedForKeyword
        {
            add
            {
                m_pPromptedForKeywordEvent = Delegate.Combine(m_pPromptedForKeywordEvent, value) as PromptStringResultEventHandler;
                // Bit 1024, or 1 << 10. It is distinct from PromptedForString's 256, although both
                // events use the same handler type.
                addInputContextEvent(1024);
            }
            remove
            {
                PromptStringResultEventHandler previous = m_pPromptedForKeywordEvent;
                m_pPromptedForKeywordEvent = Delegate.Remove(m_pPromptedForKeywordEvent, value) as PromptStringResultEventHandler;
                if (m_pPromptedForKeywordEvent != previous)
                    removeInputContextEvent(1024);
            }
        }
        public event PromptIntegerOptionsEventHandler PromptingForInteger
        {
            add
            {
                m_pPromptingForIntegerEvent = Delegate.Combine(m_pPromptingForIntegerEvent, value) as PromptIntegerOptionsEventHandler;
                // Bit 2048, or 1 << 11.
                addInputContextEvent(2048);
            }
            remove
            {
                PromptIntegerOptionsEventHandler previous = m_pPromptingForIntegerEvent;
                m_pPromptingForIntegerEvent = Delegate.Remove(m_pPromptingForIntegerEvent, value) as PromptIntegerOptionsEventHandler;
                if (m_pPromptingForIntegerEvent != previous)
                    removeInputContextEvent(2048);
            }
        }
        public event PromptIntegerResultEventHandler PromptedForInteger
        {
            add
            {
                m_pPromptedForIntegerEvent = Delegate.Combine(m_pPromptedForIntegerEvent, value) as PromptIntegerResultEventHandler;
                // Bit 4096, or 1 << 12.
                addInputContextEvent(4096);
            }
            remove
            {
                PromptIntegerResultEventHandler previous = m_pPromptedForIntegerEvent;
                m_pPromptedForIntegerEvent = Delegate.Remove(m_pPromptedForIntegerEvent, value) as PromptIntegerResultEventHandler;
                if (m_pPromptedForIntegerEvent != previous)
                    removeInputContextEvent(4096);
            }
        }
        public event PromptDoubleOptionsEventHandler PromptingForDouble
        {
            add
            {
                m_pPromptingForDoubleEvent = Delegate.Combine(m_pPromptingForDoubleEvent, value) as PromptDoubleOptionsEventHandler;
                // Bit 8192, or 1 << 13.
                addInputContextEvent(8192);
            }
            remove
            {
                PromptDoubleOptionsEventHandler previous = m_pPromptingForDoubleEvent;
                m_pPromptingForDoubleEvent = Delegate.Remove(m_pPromptingForDoubleEvent, value) as PromptDoubleOptionsEventHandler;
                if (m_pPromptingForDoubleEvent != previous)
                    removeInputContextEvent(8192);
            }
        }
        public event PromptDoubleResultEventHandler PromptedForDouble
        {
            add
            {
                m_pPromptedForDoubleEvent = Delegate.Combine(m_pPromptedForDoubleEvent, value) as PromptDoubleResultEventHandler;
                // Bit 16384, or 1 << 14.
                addInputContextEvent(16384);
            }
            remove
            {
                PromptDoubleResultEventHandler previous = m_pPromptedForDoubleEvent;
                m_pPromptedForDoubleEvent = Delegate.Remove(m_pPromptedForDoubleEvent, value) as PromptDoubleResultEventHandler;
                if (m_pPromptedForDoubleEvent != previous)
                    removeInputContextEvent(16384);
            }
        }
        public event PromptDistanceOptionsEventHandler PromptingForDistance
        {
            add
            {
                m_pPromptingForDistanceEvent = Delegate.Combine(m_pPromptingForDistanceEvent, value) as PromptDistanceOptionsEventHandler;
                // Bit 32768, or 1 << 15.
                addInputContextEvent(32768);
            }
            remove
            {
                PromptDistanceOptionsEventHandler previous = m_pPromptingForDistanceEvent;
                m_pPromptingForDistanceEvent = Delegate.Remove(m_pPromptingForDistanceEvent, value) as PromptDistanceOptionsEventHandler;
                if (m_pPromptingForDistanceEvent != previous)
                    removeInputContextEvent(32768);
            }
        }
        public event PromptDoubleResultEventHandler PromptedForDistance
        {
            add
            {
                m_pPromptedForDistanceEvent = Delegate.Combine(m_pPromptedForDistanceEvent, value) as PromptDoubleResultEventHandler;
                // Bit 65536, or 1 << 16.
                addInputContextEvent(65536);
            }
            remove
            {
                PromptDoubleResultEventHandler previous = m_pPromptedForDistanceEvent;
                m_pPromptedForDistanceEvent = Delegate.Remove(m_pPromptedForDistanceEvent, value) as PromptDoubleResultEventHandler;
                if (m_pPromptedForDistanceEvent != previous)
                    removeInputContextEvent(65536);
            }
        }
        public event PromptAngleOptionsEventHandler PromptingForAngle
        {
            add
            {
                m_pPromptingForAngleEvent = Delegate.Combine(m_pPromptingForAngleEvent, value) as PromptAngleOptionsEventHandler;
                // Bit 131072, or 1 << 17.
                addInputContextEvent(131072);
            }
            remove
            {
                PromptAngleOptionsEventHandler previous = m_pPromptingForAngleEvent;
                m_pPromptingForAngleEvent = Delegate.Remove(m_pPromptingForAngleEvent, value) as PromptAngleOptionsEventHandler;
                if (m_pPromptingForAngleEvent != previous)
                    removeInputContextEvent(131072);
            }
        }
        public event PromptDoubleResultEventHandler PromptedForAngle
        {
            add
            {
                m_pPromptedForAngleEvent = Delegate.Combine(m_pPromptedForAngleEvent, value) as PromptDoubleResultEventHandler;
                // Bit 262144, or 1 << 18.
                addInputContextEvent(262144);
            }
            remove
            {
                PromptDoubleResultEventHandler previous = m_pPromptedForAngleEvent;
                m_pPromptedForAngleEvent = Delegate.Remove(m_pPromptedForAngleEvent, value) as PromptDoubleResultEventHandler;
                if (m_pPromptedForAngleEvent != previous)
                    removeInputContextEvent(262144);
            }
        }
        public event DraggingEventHandler Dragging
        {
            add
            {
                m_pDraggingEvent = Delegate.Combine(m_pDraggingEvent, value) as DraggingEventHandler;
                // Bit 524288, or 1 << 19.
                addInputContextEvent(524288);
            }
            remove
            {
                DraggingEventHandler previous = m_pDraggingEvent;
                m_pDraggingEvent = Delegate.Remove(m_pDraggingEvent, value) as DraggingEventHandler;
                // A remove with a null or unknown handler returns the same list, so the bit is not
                // withdrawn.
                if (m_pDraggingEvent != previous)
                    removeInputContextEvent(524288);
            }
        }
        public event DraggingEndedEventHandler DraggingEnded
        {
            add
            {
                m_pDraggingEndedEvent = Delegate.Combine(m_pDraggingEndedEvent, value) as DraggingEndedEventHandler;
                // Bit 1048576, or 1 << 20.
                addInputContextEvent(1048576);
            }
            remove
            {
                DraggingEndedEventHandler previous = m_pDraggingEndedEvent;
                m_pDraggingEndedEvent = Delegate.Remove(m_pDraggingEndedEvent, value) as DraggingEndedEventHandler;
                if (m_pDraggingEndedEvent != previous)
                    removeInputContextEvent(1048576);
            }
        }
        public event PromptEntityOptionsEventHandler PromptingForEntity
        {
            add
            {
                m_pPromptingForEntityEvent = Delegate.Combine(m_pPromptingForEntityEvent, value) as PromptEntityOptionsEventHandler;
                // Bit 2097152, or 1 << 21.
                addInputContextEvent(2097152);
            }
            remove
            {
                PromptEntityOptionsEventHandler previous = m_pPromptingForEntityEvent;
                m_pPromptingForEntityEvent = Delegate.Remove(m_pPromptingForEntityEvent, value) as PromptEntityOptionsEventHandler;
                if (m_pPromptingForEntityEvent != previous)
                    removeInputContextEvent(2097152);
            }
        }
        public event PromptEntityResultEventHandler PromptedForEntity
        {
            add
            {
                m_pPromptedForEntityEvent = Delegate.Combine(m_pPromptedForEntityEvent, value) as PromptEntityResultEventHandler;
                // Bit 4194304, or 1 << 22.
                addInputContextEvent(4194304);
            }
            remove
            {
                PromptEntityResultEventHandler previous = m_pPromptedForEntityEvent;
                m_pPromptedForEntityEvent = Delegate.Remove(m_pPromptedForEntityEvent, value) as PromptEntityResultEventHandler;
                if (m_pPromptedForEntityEvent != previous)
                    removeInputContextEvent(4194304);
            }
        }
        public event PromptNestedEntityOptionsEventHandler PromptingForNestedEntity
        {
            add
            {
                m_pPromptingForNestedEntityEvent = Delegate.Combine(m_pPromptingForNestedEntityEvent, value) as PromptNestedEntityOptionsEventHandler;
                // Bit 8388608, or 1 << 23.
                addInputContextEvent(8388608);
            }
            remove
            {
                PromptNestedEntityOptionsEventHandler previous = m_pPromptingForNestedEntityEvent;
                m_pPromptingForNestedEntityEvent = Delegate.Remove(m_pPromptingForNestedEntityEvent, value) as PromptNestedEntityOptionsEventHandler;
                if (m_pPromptingForNestedEntityEvent != previous)
                    removeInputContextEvent(8388608);
            }
        }
        public event PromptNestedEntityResultEventHandler PromptedForNestedEntity
        {
            add
            {
                m_pPromptedForNestedEntityEvent = Delegate.Combine(m_pPromptedForNestedEntityEvent, value) as PromptNestedEntityResultEventHandler;
                // Bit 16777216, or 1 << 24.
                addInputContextEvent(16777216);
            }
            remove
            {
                PromptNestedEntityResultEventHandler previous = m_pPromptedForNestedEntityEvent;
                m_pPromptedForNestedEntityEvent = Delegate.Remove(m_pPromptedForNestedEntityEvent, value) as PromptNestedEntityResultEventHandler;
                if (m_pPromptedForNestedEntityEvent != previous)
                    removeInputContextEvent(16777216);
            }
        }
        public event PromptForEntityEndingEventHandler PromptForEntityEnding
        {
            add
            {
                m_pPromptForEntityEndingEvent = Delegate.Combine(m_pPromptForEntityEndingEvent, value) as PromptForEntityEndingEventHandler;
                // Bit 33554432, or 1 << 25.
                addInputContextEvent(33554432);
            }
            remove
            {
                PromptForEntityEndingEventHandler previous = m_pPromptForEntityEndingEvent;
                m_pPromptForEntityEndingEvent = Delegate.Remove(m_pPromptForEntityEndingEvent, value) as PromptForEntityEndingEventHandler;
                if (m_pPromptForEntityEndingEvent != previous)
                    removeInputContextEvent(33554432);
            }
        }
        public event PromptSelectionOptionsEventHandler PromptingForSelection
        {
            add
            {
                m_pPromptingForSelectionEvent = Delegate.Combine(m_pPromptingForSelectionEvent, value) as PromptSelectionOptionsEventHandler;
                // Bit 67108864, or 1 << 26.
                addInputContextEvent(67108864);
            }
            remove
            {
                PromptSelectionOptionsEventHandler previous = m_pPromptingForSelectionEvent;
                m_pPromptingForSelectionEvent = Delegate.Remove(m_pPromptingForSelectionEvent, value) as PromptSelectionOptionsEventHandler;
                if (m_pPromptingForSelectionEvent != previous)
                    removeInputContextEvent(67108864);
            }
        }
        public event PromptSelectionResultEventHandler PromptedForSelection
        {
            add
            {
                m_pPromptedForSelectionEvent = Delegate.Combine(m_pPromptedForSelectionEvent, value) as PromptSelectionResultEventHandler;
                // Bit 134217728, or 1 << 27.
                addInputContextEvent(134217728);
            }
            remove
            {
                PromptSelectionResultEventHandler previous = m_pPromptedForSelectionEvent;
                m_pPromptedForSelectionEvent = Delegate.Remove(m_pPromptedForSelectionEvent, value) as PromptSelectionResultEventHandler;
                if (m_pPromptedForSelectionEvent != previous)
                    removeInputContextEvent(134217728);
            }
        }
        public event PromptForSelectionEndingEventHandler PromptForSelectionEnding
        {
            add
            {
                m_pPromptForSelectionEndingEvent = Delegate.Combine(m_pPromptForSelectionEndingEvent, value) as PromptForSelectionEndingEventHandler;
                // Bit 268435456, or 1 << 28.
                addInputContextEvent(268435456);
            }
            remove
            {
                PromptForSelectionEndingEventHandler previous = m_pPromptForSelectionEndingEvent;
                m_pPromptForSelectionEndingEvent = Delegate.Remove(m_pPromptForSelectionEndingEvent, value) as PromptForSelectionEndingEventHandler;
                if (m_pPromptForSelectionEndingEvent != previous)
                    removeInputContextEvent(268435456);
            }
        }
        public event SelectionAddedEventHandler SelectionAdded
        {
            add
            {
                m_pSelectionAddedEvent = Delegate.Combine(m_pSelectionAddedEvent, value) as SelectionAddedEventHandler;
                // Bit 536870912, or 1 << 29.
                addInputContextEvent(536870912);
            }
            remove
            {
                SelectionAddedEventHandler previous = m_pSelectionAddedEvent;
                m_pSelectionAddedEvent = Delegate.Remove(m_pSelectionAddedEvent, value) as SelectionAddedEventHandler;
                if (m_pSelectionAddedEvent != previous)
                    removeInputContextEvent(536870912);
            }
        }
        public event SelectionRemovedEventHandler SelectionRemoved
        {
            add
            {
                m_pSelectionRemovedEvent = Delegate.Combine(m_pSelectionRemovedEvent, value) as SelectionRemovedEventHandler;
                // Bit 1073741824, or 1 << 30. It is the largest bit that still fits in a positive
                // int literal.
                addInputContextEvent(1073741824);
            }
            remove
            {
                SelectionRemovedEventHandler previous = m_pSelectionRemovedEvent;
                m_pSelectionRemovedEvent = Delegate.Remove(m_pSelectionRemovedEvent, value) as SelectionRemovedEventHandler;
                if (m_pSelectionRemovedEvent != previous)
                    removeInputContextEvent(1073741824);
            }
        }
        public event RolloverEventHandler Rollover
        {
            add
            {
                m_pRolloverEvent = Delegate.Combine(m_pRolloverEvent, value) as RolloverEventHandler;
                // Bit 1 << 31, which is 2147483648. The L suffix keeps it a positive long, since
                // the value lies beyond int's range, and the int form of 1 << 31 would be
                // negative.
                addInputContextEvent(0x80000000L);
            }
            remove
            {
                RolloverEventHandler previous = m_pRolloverEvent;
                m_pRolloverEvent = Delegate.Remove(m_pRolloverEvent, value) as RolloverEventHandler;
                // The same long literal is used here as in add, so the bit that is withdrawn
                // matches the bit that was registered.
                if (m_pRolloverEvent != previous)
                    removeInputContextEvent(0x80000000L);
            }
        }

        /// <summary>
        /// The constructor sets this and the two pointers below to null. The Editor code here does
        /// not read them otherwise.
        /// </summary>
        unsafe GcMgPointFilter* mpPointFilter;
        unsafe GcMgPointMonitor* mpPointMonitor;
        unsafe GcMgInputContextReactor* mpContextReactor;
    }
}
