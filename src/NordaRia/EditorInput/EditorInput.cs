using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections;
using NordaRia.ApplicationServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;
using NordaRia.Runtime;

namespace NordaRia.EditorInput
{
    public sealed class FenceSelectedObject : SelectedObject
    {
        #region Constructors
        public FenceSelectedObject(ObjectId id, SelectionMethod method, int gsMarker, PickPointDescriptor[] descriptors)
            : base(id, method, gsMarker)
        {
            // The caller's array reference is stored, not copied, so later writes to that array
            // show up through GetIntersectionPoints.
            mDescriptor = descriptors;
        }
        #endregion

        #region Methods
        public PickPointDescriptor[] GetIntersectionPoints()
        {
            return mDescriptor;
        }

        public sealed override string ToString()
        {
            return ToString(null);
        }

        public sealed override string ToString(IFormatProvider provider)
        {
            // Formatting an array with string.Format prints its type name, not its elements, so
            // the tail reads like "...PickPointDescriptor[]".
            return base.ToString(provider) +
                string.Format("{0}", mDescriptor);
        }
        #endregion

        #region Member variables
        private PickPointDescriptor[] mDescriptor;
        #endregion
    }
/// <summary>
/// A selected sub-entity with its selection method, graphics system marker and optional details.
/// </summary>
    public class SelectedSubObject
    {
        #region Constructors
        public SelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker)
        {
            mPath = path;
            mMethod = method;
            mGsMarker = gsMarker;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return ToString(null);
        }

        public virtual string ToString(IFormatProvider provider)
        {
            // Fields are joined in the order method, marker, details, path. OptionalDetails stays
            // null because no constructor assigns it.
            return string.Format("{0}, {1}, {2}, {3}", mMethod, mGsMarker,
                mDetails, mPath);
        }

        #endregion

        #region Properties
        public int GraphicsSystemMarker
        {
            get { return mGsMarker; }
        }

        public SelectionDetails OptionalDetails
        {
            get { return mDetails; }
        }

        public SelectionMethod SelectionMethod
        {
            get { return mMethod; }
        }

        public FullSubentityPath FullSubentityPath
        {
            get { return mPath; }
        }
        #endregion

        #region Member variables
        private FullSubentityPath mPath;
        private SelectionMethod mMethod;
        private SelectionDetails mDetails;
        private int mGsMarker;
        #endregion
    }

/// <summary>
/// A specialize sub entity extented property object with information about points picked
/// </summary>
    public sealed class PickPointSelectedSubObject: SelectedSubObject
    {
        #region Constructors
        public PickPointSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker, PickPointDescriptor descriptor)
        : base(path, method,gsMarker)
        {
            mDescriptor=descriptor;
        }
        #endregion

        #region Methods
        public sealed override string ToString()
        {
            return ToString(null);
        }

        public sealed override string ToString(IFormatProvider provider)
        {
            // The descriptor is appended directly after the base text with no separator between
            // them.
            return base.ToString(provider) +  string.Format("{0}", mDescriptor);
        }
        #endregion

        #region Properties
        public PickPointDescriptor PickPoint
        {
            get { return mDescriptor; }
        }
        #endregion

        #region Member variables
        private PickPointDescriptor mDescriptor;
        #endregion
    }

/// <summary>
/// A specialize sub entity extented property object with information about all points picked     
/// </summary>
    public sealed class CrossingOrWindowSelectedSubObject : SelectedSubObject
    {
        #region Constructors

        public CrossingOrWindowSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker)
            : base(path, method, gsMarker)
        {
        }
        #endregion

        #region Methods

        public PickPointDescriptor[] GetPickPoints()
        {
            return mDescriptor;
        }

        public sealed override string ToString()
        {
            return ToString(null);
        }

        public sealed override string ToString(IFormatProvider provider)
        {
            return base.ToString(provider) +
                string.Format("{0}", mDescriptor);
        }

        internal void SetPickPoints(PickPointDescriptor[] value) 
        {
            // The array reference is stored as given, and GetPickPoints returns null until this
            // has been called.
            mDescriptor = value;
        }

        #endregion

        #region Member variables
        private PickPointDescriptor[] mDescriptor;
        #endregion
    }

/// <summary>
/// A specialize sub entity extented property object with information about all points intersected
/// </summary>    
    public sealed class FenceSelectedSubObject : SelectedSubObject
    {
        #region Constructors
        public FenceSelectedSubObject(FullSubentityPath path, SelectionMethod method, int gsMarker, PickPointDescriptor[] descriptors)
            : base(path, method, gsMarker)
        {
            // The caller's array reference is stored, not copied; later writes to it show up here.
            mDescriptor = descriptors;
        }
        #endregion

        #region Methods
        public PickPointDescriptor[] GetIntersectionPoints()
        {
            return mDescriptor;
        }

        public sealed override string ToString()
        {
            return ToString(null);
        }

        public sealed override string ToString(IFormatProvider provider)
        {
            return base.ToString(provider) +
                string.Format("{0}", mDescriptor);
        }
        #endregion

        #region Member variables
        private PickPointDescriptor[] mDescriptor;
        #endregion
    }

/// <summary>
/// A collection of selected objects arranged for collection iteration and enumeration,
/// a selection does not need to be sorted. This class is commonly used internally and the derived
/// SelectionSetFullyMarshalled is returned to managed code. The derived types are consider read-only collections.
/// </summary>
    public abstract class SelectionSet : ICollection
    {
        #region ICollection members
        void System.Collections.ICollection.CopyTo(Array a, int index) { }
        
        public void CopyTo(SelectedObject[] array, int index) { }
        #endregion

        #region Constructors
/// <summary>
/// Constructs a selection set from an existing array of object ids.
/// </summary>
        /// <param name="ids">An array of object ids</param>
        public static SelectionSet FromObjectIds(ObjectId[] ids) { return new SelectionSetFullyMarshalled(ids); }
        #endregion

        #region Object Methods
        public virtual ObjectId[] GetObjectIds() { return null; }

        public override string ToString() { return null; }

        public string ToString(IFormatProvider provider) { return null; }
        #endregion

        #region ICollection Methods
        public virtual System.Collections.IEnumerator GetEnumerator() { return null; }
        #endregion

        #region ICollection properties

        public virtual int Count { get { return 0; } }

        public virtual SelectedObject this[int index] { get { return null; } }

/// <summary>
/// is synchronized always returns false
/// </summary>
        public bool IsSynchronized
        {
            // The bool is marshalled as a single byte so that native callers read it as a one-byte
            // boolean.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return false; }
        }

        public object SyncRoot
        {
            get { return null; }
        }

        #endregion
    }
/// <summary>
/// A read-only selection set holding a copy of the selected object ids.
/// </summary>
    sealed partial class SelectionSetFullyMarshalled : SelectionSet
    {
        #region Methods

        public sealed override System.Collections.IEnumerator GetEnumerator()
        {
            // The set itself is handed out as its own enumerator, so every enumeration of one
            // instance shares a single position. Two loops over the same set at once interleave
            // rather than each seeing every item.
            return this;
        }

        public sealed override ObjectId[] GetObjectIds()
        {
            // A new array is built on every call, so callers may modify the result freely. Each
            // element is unboxed from the ArrayList, and an element that is not an ObjectId throws
            // InvalidCastException.
            ObjectId[] ids = new ObjectId[Count];
            for (int i = 0; i < Count; i++)
                ids[i] = (ObjectId)mImpl[i];

            return ids;
        }
        #endregion

        #region Properties
        public override SelectedObject this[int index]
        {
            get 
            {
                // A new SelectedObject is built on every read, so two reads of the same index give
                // distinct instances. An index outside 0..Count-1 throws
                // ArgumentOutOfRangeException from the ArrayList.
                return new SelectedObject((ObjectId)mImpl[index], null);
             }
        }

        public sealed override int Count
        {
            get { return mImpl.Count; }
        }
        #endregion

        #region Member variables
        private System.Collections.ArrayList mImpl;
        #endregion
    }

/// <summary>
/// A thread-unsafe delay marshalled selection set. It stores internal state of the selection
/// and does not marshal data until requested by the caller. This collection should used in an 
/// immediate context...i.e., the caller should not store a collection for later use.
/// </summary>
    sealed partial class SelectionSetDelayMarshalled : SelectionSet, IDisposable
    {
        #region Methods
        public sealed override System.Collections.IEnumerator GetEnumerator()
        {
            // The set itself is returned as the enumerator, so enumerations of one instance share
            // a position and must not run side by side.
            return this;
        }

        public sealed override ObjectId[] GetObjectIds()
        {
            // The stored array itself is returned, not a copy, so a caller that writes into it
            // changes what every later caller and Count see.
            return mIds;
        }
        #endregion

        #region Properties
        public sealed override int Count
        {
            // Count follows the length of the stored id array, so it throws NullReferenceException
            // while mIds is null.
            get { return mIds.Length; }
        }
        #endregion

        #region Member variables
        private unsafe GcEdSelectionSetService* mSelSetService;
        private ObjectId[] mIds;
        private bool mbIsSubSelectionIndex;
        #endregion

        #region IDisposable Members
        private void Cleanup(){ }
        /// <summary>
        /// see Section 4.9 Dispose Methods and Dispose() method of
        /// https://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed once Dispose has run, so cleanup is not repeated by the
            // finalizer.
            GC.SuppressFinalize(this);
        }
        #endregion
    }

/// <summary>
/// An event object that signifies user has selected or modified selection set.
/// </summary>
    public sealed class SelectionAddedEventArgs : EventArgs, IDisposable
    {
        #region Constructors
        internal unsafe SelectionAddedEventArgs(int ssgetFlags, GcEdSelectionSetService* service,
            NativeSelectionSet* selectionSet, NativeSelectionSet* subSelectionSet)
        {
            // The native flag bits are cast without validation, so bits with no named
            // SelectionFlags member pass through unchanged.
            mFlags = (SelectionFlags)ssgetFlags;
            // A null native set leaves Selection null, so handlers must test for null before use.
            if(selectionSet != null)
            {
                mSelection = new SelectionSetDelayMarshalled(selectionSet, service, false);
            }

            if(subSelectionSet != null)
            {
                // The true argument marks this wrapper as holding the sub-selection, while the
                // main selection above passes false.
                mAddedObjects = new SelectionSetDelayMarshalled(subSelectionSet, service, true);
            }
            // The native service pointer is kept as given, and Cleanup releases nothing, so this
            // object never frees it.
            mSelSetService = service;
        }
        #endregion
/// <summary>
/// does nothing...
/// </summary>
        public void AddSubEntity(SelectedSubObject value)
        {
        }
        #region Properties
        public SelectionSet AddedObjects
        {
            get { return mAddedObjects; }
        }

        public SelectionSet Selection
        {
            get { return mSelection; }
        }

        public SelectionFlags Flags
        {
            get { return mFlags; }
        }
        #endregion

        #region Member variables
        private SelectionFlags mFlags;
        private SelectionSetDelayMarshalled mAddedObjects;
        private SelectionSetDelayMarshalled mSelection;
        private unsafe GcEdSelectionSetService* mSelSetService;
        #endregion

        #region IDisposable Members
        private void Cleanup() { }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            // Finalization is suppressed after an explicit Dispose so cleanup does not run twice.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

/// <summary>
/// Event args when a selection has been removed
/// </summary>
    public sealed class SelectionRemovedEventArgs : EventArgs, IDisposable
    {
        #region Constructors
        internal unsafe SelectionRemovedEventArgs(int ssgetFlags, GcEdSelectionSetService* service,
            NativeSelectionSet* selectionSet, NativeSelectionSet* subSelectionSet, NativeIndexList* removeIndexes,NativeSubentIndexList* removeSubentIndexes)
        {
            mFlags = (SelectionFlags)ssgetFlags;
            if (selectionSet != null)
            {
                mSelection = new SelectionSetDelayMarshalled(selectionSet, service, false);
            }

            if (subSelectionSet != null)
            {
                mRemovedObjects = new SelectionSetDelayMarshalled(subSelectionSet, service, true);
            }

            // The native index lists are stored as raw pointers and are not read or freed anywhere
            // in this class.
            mpRemoveIndexes=removeIndexes;
            mpRemoveSubentIndexes=removeSubentIndexes;
            mSelSetService = service;
        }
        #endregion

        #region Properties
        public SelectionSet Selection
        {
            get { return mSelection; }
        }

        public SelectionSet RemovedObjects
        {
            get { return mRemovedObjects; }
        }

        public SelectionFlags Flags
        {
            get { return mFlags; }
        }
        #endregion

        #region Member variables
        private SelectionFlags mFlags;
        private SelectionSetDelayMarshalled mSelection;
        private SelectionSetDelayMarshalled mRemovedObjects;
        private unsafe NativeIndexList* mpRemoveIndexes;
        private unsafe NativeSubentIndexList* mpRemoveSubentIndexes;
        private unsafe GcEdSelectionSetService* mSelSetService;
        #endregion

        #region IDisposable Members

        private void Cleanup(){}
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {

            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
/// <summary>
/// Event arguements for a text input selection event, such as keyword input.
/// </summary>
    public sealed partial class SelectionTextInputEventArgs : EventArgs
    {
        #region Constructors

        internal unsafe SelectionTextInputEventArgs(char* input)
        {
 
                // new string(char*) reads up to the first null character, and a null pointer gives
                // an empty string rather than throwing.
                mInput = new string(input);

        }
        #endregion

        #region Object Methods
        public void SetErrorMessage(string errorMessage)
        {
            // Each call overwrites the previous message, so only the last one set is kept.
            mMsg = errorMessage;
        }

        public void AddObjects(ObjectId[] ids)
        {
            // Each call replaces the stored ids rather than adding to them, so only the last
            // call's array is kept.
            mIds = ids;
        }
        #endregion

        #region Properties
        public string Input
        {
            get { return mInput; }
        }
        #endregion

        #region Member variables
        private string mMsg;
        private string mInput;
        private ObjectId[] mIds;
        #endregion
    }

/// <summary>
/// Event arguments for a rollover event in which entities being hovered by the cursor are
/// have displayed glyphs for indication other than being transitionally highlighted.
/// </summary>
    public sealed class RolloverEventArgs : EventArgs
    {
        #region Constructors
        internal unsafe RolloverEventArgs(OdDbFullSubentPath* subEntityPath, OdDbFullSubentPath* highlightPath)
        {
            // Both native paths are copied into managed values at construction, so later native
            // changes are not seen here.
            mSubentPath = Marshaler.CopyToManagedFullSubentityPath(new IntPtr(subEntityPath));
            mHighlightPath = Marshaler.CopyToManagedFullSubentityPath(new IntPtr(highlightPath));
        }
        #endregion

        #region Properties
        public FullSubentityPath Picked
        {
            get { return mSubentPath; }
        }

        public FullSubentityPath Highlighted
        {
            // Setting Highlighted changes only the managed copy made in the constructor.
            set { mHighlightPath = value; }
            get { return mHighlightPath; }
        }
        #endregion

        #region Member variables
        private FullSubentityPath mSubentPath;
        private FullSubentityPath mHighlightPath;
        #endregion
    }

/// <summary>
/// Prompt options for selecting an array of objects, mixed with optional keyword inputs
/// </summary>
    public sealed partial class PromptSelectionOptions
    {
        #region Constructors
        public PromptSelectionOptions()
        {
            // A fresh empty collection makes Keywords usable before SetKeywords is ever called.
            mKeywords = new KeywordCollection();
        }
        #endregion

        #region Methods
        public void SetKeywords(string keywords, string globalKeywords)
        {
            PromptParser parser = new PromptParser();
            parser.Parse(keywords,globalKeywords);
            // The parsed keywords replace the whole collection, so keywords added earlier through
            // the Keywords property are discarded.
            mKeywords = parser.Keywords;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Rejects any selected viewport in paperspace
        /// </summary>
        public bool RejectPaperspaceViewport
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbRejectPaperspaceViewport; }
            // Marshalled as a single byte to match a one-byte native boolean.
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbRejectPaperspaceViewport = value; }
        }

        /// <summary>
        /// Rejects any selected objects in a non current space.
        /// </summary>
        public bool RejectObjectsFromNonCurrentSpace
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbRejectObjectInNonCurrentSpace; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbRejectObjectInNonCurrentSpace = value; }
        }

        public bool RejectObjectsOnLockedLayers
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbRejectObjectsOnLockedLayers; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbRejectObjectsOnLockedLayers = value; }
        }

        public bool ForceSubSelections
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbForceSubSelections; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbForceSubSelections = value; }
        }

        public bool AllowSubSelections
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbAllowSubSelections; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbAllowSubSelections = value; }
        }

/// <summary>
/// No more than one selected object
/// </summary>
        public bool SingleOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbSingleOnly; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbSingleOnly = value; }
        }

        public bool PrepareOptionalDetails
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbPrepareOptionalDetails; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbPrepareOptionalDetails = value; }
        }

        public bool SelectEverythingInAperture
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbEverythingInAperture; }

            [param: MarshalAs(UnmanagedType.U1)]
            set { mbEverythingInAperture = value; }
        }

        /// <summary>
        /// Permits an object to be selected more than once.
        /// </summary>
        public bool AllowDuplicates
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbAllowDuplicates; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbAllowDuplicates = value; }
        }

        public bool SinglePickInSpace
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbSinglePickInSpace; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbSinglePickInSpace = value; }
        }

/// <summary>
/// A collection of all available keywords available for this prompt
/// also, see KeywordCollection type.
/// </summary>
        public KeywordCollection Keywords
        {
            get { return mKeywords; }
            set { mKeywords = value; }
        }

        public string MessageForAdding
        {
            get { return mMsgAdding; }
            set { mMsgAdding = value; }
        }

        public string MessageForRemoval
        {
            get { return mMsgRemoval; }
            set { mMsgRemoval = value; }
        }
        #endregion

        #region Events


/// <summary>
/// Fires when user input has matched one of the keywords
/// </summary>
        public event SelectionTextInputEventHandler KeywordInput
        {
            add { mKeywordInputEvent += value; }

            remove { mKeywordInputEvent -= value; }

        }

/// <summary>
/// A catch-all event for "unknown" input,
/// user input does not match a keyword.   
/// </summary>
        public event SelectionTextInputEventHandler UnknownInput
        {
            add { mUnknownInputEvent += value; }

            remove { mUnknownInputEvent -= value; }
        }
        #endregion

        #region Event handling method
        private unsafe resbuf* keywordCallback(char* pszInput)
        {
            SelectionTextInputEventArgs args = new SelectionTextInputEventArgs(pszInput);
            // The delegate field is null while no handler is subscribed (the last one may have
            // removed itself during the prompt), and the reply is then built from untouched args.
            if (mKeywordInputEvent != null)
                mKeywordInputEvent(this, args);
            // The reply handed back to the native prompt is built from the args after every
            // handler has run, so changes made by handlers are included.
            return args.GetResbuf();
        }

        private unsafe resbuf* unknownCallback(char* pszInput)
        {
            SelectionTextInputEventArgs args = new SelectionTextInputEventArgs(pszInput);
            // With no subscriber left, the event is skipped, as for keywords.
            if (mUnknownInputEvent != null)
                mUnknownInputEvent(this, args);
            return args.GetResbuf();
        }
        #endregion

        #region Member variables
        private bool mbSinglePickInSpace;
        private bool mbAllowDuplicates;
        private bool mbEverythingInAperture;
        private bool mbPrepareOptionalDetails;
        private bool mbSingleOnly;
        private bool mbAllowSubSelections;
        private bool mbForceSubSelections;
        private bool mbRejectObjectsOnLockedLayers;
        private bool mbRejectObjectInNonCurrentSpace;
        private bool mbRejectPaperspaceViewport;
        private KeywordCollection mKeywords;
        private string mMsgAdding;
        private string mMsgRemoval;
        private SelectionTextInputEventHandler mUnknownInputEvent;
        private SelectionTextInputEventHandler mKeywordInputEvent;
        #endregion
    }

/// <summary>
/// Selection result object, to retrieve the user's selection call "Value" to get
/// set of objects and "Status" to get the user input result.
/// </summary>
    public sealed partial class PromptSelectionResult : PromptResult
    {
        #region Object Methods
        public sealed override string ToString()
        {
            return ToString(null);
        }

        public sealed override string ToString(IFormatProvider provider)
        {
            // The base class's status is formatted, not the private mStatus field, then the set.
            return string.Format("({0},{1})", Status, mValue);
        }
        #endregion

        #region Properties
        public SelectionSet Value
        {
            get { return mValue; }
        }
        #endregion

        #region Member variables
        private PromptStatus mStatus;
        private SelectionSet mValue;
        #endregion
    }

/// <summary>
/// Selection options event arguenments used while an input is taking place.
/// A caller can access the points the user has selected so far as well as the filter object.
/// </summary>
    public sealed partial class PromptSelectionOptionsEventArgs : EventArgs
    {
        #region Object Methods
/// <summary>
/// option points. these points change as input conditions change.
/// </summary>
        public Point3d[] GetPoints()
        {
            return mPoints;
        }

        #endregion

        #region Properties
        /// <summary>
        /// filter object used for selection
        /// </summary>
        public SelectionFilter Filter
        {
            get { return mFilter; }
        }

        /// <summary>
        /// Prompt options whose instance is marshaled.
        /// </summary>
        public PromptSelectionOptions Options
        {
            get { return mOptions; }
        }
        #endregion

        #region Member variables
        private PromptSelectionOptions mOptions;
        private SelectionFilter mFilter;
        private Point3d[] mPoints;
        #endregion
    }

/// <summary>
/// Event arguements fired when a prompt for selection has successfully completed.
/// </summary>
    public sealed class PromptSelectionResultEventArgs : EventArgs
    {
/// <summary>
/// Constructs event object from PromptSelectionResult
/// </summary>
        #region Constructors
        internal PromptSelectionResultEventArgs(PromptSelectionResult result)
        {
            mResult = result;
        }
        #endregion

        #region Properties
        public PromptSelectionResult Result
        {
            get { return mResult; }
        }
        #endregion

        #region Member variables
        private PromptSelectionResult mResult;
        #endregion
    }

    public sealed class PromptForSelectionEndingEventArgs : EventArgs, IDisposable
    {
/// <summary>
/// An event type fired when user completes prompt for selection.
/// </summary>
        #region Constructors
        internal unsafe PromptForSelectionEndingEventArgs(Oda.PromptStatus returnStatus,
            int ssgetFlags, GcEdSelectionSetService* service, NativeSelectionSet* selectionSet)
        {
            mFlags = (SelectionFlags)ssgetFlags;
            // The wrapper is built even when the native set pointer is null, unlike the added and
            // removed event args, and it is always flagged as a sub-selection.
            mpSelection = new SelectionSetDelayMarshalled(selectionSet, service, true);
            mpSelSetService = service;
        }
        #endregion

        #region Methods
/// <summary>
/// does nothing...
/// </summary>
        public void AddSubEntity(SelectedSubObject value)
        {
        }
        #endregion

        #region Properties
        public SelectionFlags Flags
        {
            get { return mFlags; }
        }

        /// <summary>
        /// Sub selections are not allowed for this event.
        /// </summary>
        public SelectionSet Selection
        {
            get { return mpSelection; }
        }
        #endregion

        #region Member variables
        private SelectionFlags mFlags;
        private SelectionSetDelayMarshalled mpSelection;
        private unsafe GcEdSelectionSetService* mpSelSetService;
        #endregion

        #region IDisposable Members

        private void Cleanup() { }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

/// <summary>
/// Input point context
/// </summary>
    public sealed partial class InputPointContext
    {
        #region Methods
        public CustomObjectSnapMode[] GetCustomObjectSnapModes()
        {
            return mCustomOsnapModes;
        }

        public CustomObjectSnapMode[] GetCustomObjectSnapOverrides()
        {
            return mCustomOsnapModeOverrides;
        }

        public FullSubentityPath[] GetPickedEntities()
        {
            return mPickedEntities;
        }

        public FullSubentityPath[] GetKeyPointEntities()
        {
            return mKeyEntities;
        }

        public Curve3d[] GetAlignmentPaths()
        {
            return mAlignmentPaths;
        }
        #endregion

        #region Properties

        public unsafe string ToolTipText
        {
            get
            {
                // The text is read from native memory on every access and copied up to its null
                // terminator. A null pointer yields an empty string.
                return new string(NativeMethods.GetInputPointToolTipText(mpImp));
            }
        }

        public unsafe ObjectSnapMasks ObjectSnapMask
        {
            // The native integer is cast straight to the flags enum, so unknown bits are kept as
            // they are.
            get { return (ObjectSnapMasks)NativeMethods.GetInputPointObjectSnapMask(mpImp); }
        }

        public unsafe ObjectSnapMasks ObjectSnapOverrides
        {
            get { return (ObjectSnapMasks)NativeMethods.GetInputPointObjectSnapOverrides(mpImp); }
        }

        public unsafe PointHistoryBits History
        {
            get { return (PointHistoryBits)NativeMethods.GetInputPointHistory(mpImp); }
        }

        public unsafe bool PointComputed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeMethods.IsInputPointComputed(mpImp); }
        }

        /// <summary>
        /// gets the drawing context for current mouse context
        /// </summary>
        public unsafe ViewportDraw DrawContext
        {
            get
            {
                // The created wrapper must be a ViewportDraw, otherwise the cast throws
                // InvalidCastException.
                return (ViewportDraw)RXObject.Create((IntPtr)NativeMethods.GetInputPointDrawContext(mpImp), false);
            }
        }

/// <summary>
/// Gets the document for the current input context...
/// </summary>
        public unsafe Document Document
        {
            get
            {
                // The document is found by its native pointer, so the answer depends on the
                // document manager knowing that pointer.
                return Application.DocumentManager.LookupDocument(NativeMethods.GetInputPointDocument(mpImp));
            }
        }
        #endregion

        #region Member variables
        private unsafe GcEdInputPoint* mpImp;
        private Curve3d[] mAlignmentPaths;
        private CustomObjectSnapMode[] mCustomOsnapModes;
        private CustomObjectSnapMode[] mCustomOsnapModeOverrides;
        private FullSubentityPath[] mPickedEntities;
        private FullSubentityPath[] mKeyEntities;
        #endregion
    }

/// <summary>
/// expose partial filter result ref params that can be changed within the filter
/// callbacks.
/// </summary>
    public sealed class PointFilterResult
    {
        #region Constructors
        internal unsafe PointFilterResult(GcEdInputPointFilterResult* @params, GcMgPointFilter* pFilter)
        {
            mpImp = @params;
            // The filter pointer is kept alongside the result but is not used by any member.
            mpFilter = pFilter;
        }
        #endregion

        #region Properties
/// <summary>
/// Tooltip text of the filter result.
/// </summary>
        public unsafe string ToolTipText
        {
            get { return new string(NativeMethods.GetFilterResultToolTipText(mpImp)); }
        }

        public unsafe bool DisplayObjectSnapGlyph
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { NativeMethods.SetFilterResultDisplayObjectSnapGlyph(mpImp, value); }
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeMethods.GetFilterResultDisplayObjectSnapGlyph(mpImp); }  
        }

/// <summary>
/// Indicates if the input point should retry.
/// </summary>
        public unsafe bool Retry
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { NativeMethods.SetFilterResultRetry(mpImp, value); }
            [return: MarshalAs(UnmanagedType.U1)]
            get { return NativeMethods.GetFilterResultRetry(mpImp); }
        }
        #endregion

        #region Member variables
        private unsafe GcEdInputPointFilterResult* mpImp;
        private unsafe GcMgPointFilter* mpFilter;
        #endregion
    }

/// <summary>
/// Monitor event option object, gives the input point context of the monitor callback.
/// </summary>
    public sealed class PointMonitorEventArgs :EventArgs
    {
        #region Constructors
        internal unsafe PointMonitorEventArgs(GcEdInputPoint* pInputParams, GcEdInputPointMonitorResult* pResultParams, GcMgPointMonitor* pMonitor)
        {
            // The monitor and result pointers are stored but not exposed; only Context is
            // reachable from outside.
            mpMonitor = pMonitor;
            mpInputParams = pInputParams;
            mpResultParams = pResultParams;
            // The context wraps the same native input pointer rather than a copy, and its scalar
            // properties query native code on each read.
            mpContext = new InputPointContext(mpInputParams);
        }
        #endregion

        #region Properties
        public InputPointContext Context
        {
            get { return mpContext; }
        }
        #endregion

        #region Member variables
        private InputPointContext mpContext;
        private unsafe GcMgPointMonitor* mpMonitor;
        private unsafe GcEdInputPoint* mpInputParams;
        private unsafe GcEdInputPointMonitorResult* mpResultParams;
        #endregion
    }

/// <summary>
/// Options object for fine-tunning a point filter event
/// </summary>
    public sealed class PointFilterEventArgs : EventArgs
    {
        #region Constructors
        internal unsafe PointFilterEventArgs(GcEdInputPoint* pInputParams, GcEdInputPointFilterResult* pResultParams, GcMgPointFilter* pFilter)
        {
            mpFilter = pFilter;
            mpInputParams = pInputParams;
            mpResultParams = pResultParams;
            mpContext = new InputPointContext(mpInputParams);
            // The result object shares the native result pointer, so setting its properties writes
            // straight into the native structure.
            mpResult = new PointFilterResult(mpResultParams, mpFilter);
        }
        #endregion

        #region Properties
        /// <summary>
        /// CallNext starts as false because it is an unset bool field.
        /// </summary>
        public bool CallNext
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set { mbCallNext = value; }
            // Reads the managed field only, unlike Result, which reads through to native memory.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return mbCallNext; }
        }
/// <summary>
/// result values of the filter event
/// </summary>
        public PointFilterResult Result
        {
            get { return mpResult; }
        }

        public InputPointContext Context
        {
            get { return mpContext; }
        }
        #endregion

        #region Member variables
        private bool mbCallNext;
        private InputPointContext mpContext;
        private PointFilterResult mpResult;
        private unsafe GcMgPointFilter* mpFilter;
        private unsafe GcEdInputPoint* mpInputParams;
        private unsafe GcEdInputPointFilterResult* mpResultParams;
        #endregion

    }
}
