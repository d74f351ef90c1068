using System;
using System.Collections;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    sealed partial class SelectionSetFullyMarshalled : IEnumerator
    {
        #region Constructors
        internal SelectionSetFullyMarshalled(ObjectId[] ids)
        {
            // The ids are copied, so later changes to the caller's array do not show here.
            mImpl = new ArrayList(ids);
            mPosition = -1;
        }
        #endregion

        #region IEnumerator Members
        public object Current
        {
            get { return this[mPosition]; }
        }

        public bool MoveNext()
        {
            // Past the last item the position goes back before the first, so the next foreach
            // over the set starts again.
            if (++mPosition < Count)
                return true;
            mPosition = -1;
            return false;
        }

        public void Reset()
        {
            mPosition = -1;
        }
        #endregion

        #region Member variables
        private int mPosition;
        #endregion
    }

    sealed partial class SelectionSetDelayMarshalled : IEnumerator
    {
        #region Constructors
        internal unsafe SelectionSetDelayMarshalled(NativeSelectionSet* selectionSet, GcEdSelectionSetService* service,
            [MarshalAs(UnmanagedType.U1)] bool isSubSelectionIndex)
        {
            // The ids are copied out of the host's set, which lives only while its event runs.
            mIds = Module1.CopyObjectIds(selectionSet);
            mSelSetService = service;
            mbIsSubSelectionIndex = isSubSelectionIndex;
            mPosition = -1;
        }
        #endregion

        #region Properties
        public override SelectedObject this[int index]
        {
            // An index outside the id array throws IndexOutOfRangeException from the array.
            get { return new SelectedObject(mIds[index], null); }
        }
        #endregion

        #region IEnumerator Members
        public object Current
        {
            get { return this[mPosition]; }
        }

        public bool MoveNext()
        {
            if (++mPosition < Count)
                return true;
            mPosition = -1;
            return false;
        }

        public void Reset()
        {
            mPosition = -1;
        }
        #endregion

        #region Member variables
        private int mPosition;
        #endregion
    }

    public sealed partial class SelectionTextInputEventArgs
    {
        /// <summary>
        /// The reply to the host: the error message as a string link, then the added ids, one
        /// entity name link each; null when the handlers set neither. The host frees the chain.
        /// </summary>
        internal unsafe resbuf* GetResbuf()
        {
            resbuf* head = null;
            for (int i = mIds == null ? -1 : mIds.Length - 1; i >= 0; i--)
            {
                resbuf* rb = NativeMethods.gcutNewRb(resbuf.RTENAME);
                rb->resval = mIds[i].OldIdPtr;
                rb->rbnext = head;
                head = rb;
            }
            if (mMsg != null)
            {
                resbuf* rb = NativeMethods.gcutNewRb(resbuf.RTSTR);
                char* text = (char*)Module1.odrxAlloc((ulong)(mMsg.Length + 1) * 2);
                for (int i = 0; i < mMsg.Length; i++)
                    text[i] = mMsg[i];
                text[mMsg.Length] = '\0';
                rb->resval = (IntPtr)text;
                rb->rbnext = head;
                head = rb;
            }
            return head;
        }
    }

    public sealed partial class PromptSelectionResult
    {
        #region Constructors
        internal PromptSelectionResult(PromptStatus status, SelectionSet value)
            : base(status, null)
        {
            mStatus = status;
            mValue = value;
        }
        #endregion
    }

    public sealed partial class PromptSelectionOptionsEventArgs
    {
        #region Constructors
        internal PromptSelectionOptionsEventArgs(PromptSelectionOptions options, Point3d[] points)
        {
            mOptions = options;
            mPoints = points;
        }
        #endregion
    }

    public sealed partial class PromptSelectionOptions
    {
        #region Methods
        /// <summary>
        /// Reads a selection from the command line. Each callback is handed over only while its
        /// event has a handler; the host hands a keyword of the list or other text to it.
        /// </summary>
        public unsafe PromptSelectionResult Select(SelectionFilter filter)
        {
            SSSetCallback keyword = mKeywordInputEvent == null ? null : new SSSetCallback(keywordCallback);
            SSSetCallback unknown = mUnknownInputEvent == null ? null : new SSSetCallback(unknownCallback);
            int ssgetFlags = (mbSingleOnly ? (int)SelectionFlags.SinglePick : 0) | (mbAllowDuplicates ? (int)SelectionFlags.Duplicates : 0);
            NativeSelectionSet ss;
            int status;
            fixed (char* list = mKeywords.GetKeywordList())
                NativeMethods.gcedInitGet(0, list);
            fixed (char* adding = mMsgAdding, removal = mMsgRemoval)
                status = NativeMethods.gcedSSGetPrompt(adding, removal, ssgetFlags, keyword, unknown, &ss);
            PromptSelectionResult result = Module1.ToSelectionResult(status, &ss);
            NativeMethods.gcedSSFree(&ss);
            return result;
        }
        #endregion
    }
}
