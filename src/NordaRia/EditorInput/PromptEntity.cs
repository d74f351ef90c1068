/*
 * Entity prompts call the host's entity-pick functions and pack the picked id, the picked point
 * and any typed keyword into a result; the remaining classes only carry an options or result
 * object for events. Each DoIt first calls InitGet so the keyword list reaches the host before the
 * pick. It then passes the message as a pinned character pointer and reads back the id and point
 * the host writes. The nested variant differs only in calling gcedNEntSel and returning the nested
 * result type.
 */
using System;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// Picks one entity: the host answers with its id and the point it was picked at.
    /// </summary>
    public sealed class PromptEntityOptions : PromptOptions
    {
        public PromptEntityOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            // InitGet must run before gcedEntSel, since it hands this prompt's keywords to the
            // host for the next input request.
            InitGet();
            // The id and point are zero-initialized so that, if the host writes neither, the
            // result still carries defined values; both are passed on whatever the status.
            OdDbObjectId id = new OdDbObjectId();
            OdGePoint3d point = new OdGePoint3d();
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedEntSel(prompt, &id, &point);
            // The native id's bytes are read as an IntPtr to build the managed ObjectId.
            // KeywordInput returns the typed keyword's global name only when the status is
            // Keyword, otherwise null.
            return new PromptEntityResult(status, KeywordInput(status), new ObjectId(*(IntPtr*)&id), new Point3d(point.x, point.y, point.z));
        }
    }

    /// <summary>
    /// Picks one entity, which may lie inside a block.
    /// </summary>
    public sealed class PromptNestedEntityOptions : PromptOptions
    {
        public PromptNestedEntityOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            OdDbObjectId id = new OdDbObjectId();
            OdGePoint3d point = new OdGePoint3d();
            int status;
            // This is the same sequence as PromptEntityOptions.DoIt, but the host's nested pick
            // function fills the id and point.
            fixed (char* prompt = Message)
                status = NativeMethods.gcedNEntSel(prompt, &id, &point);
            return new PromptNestedEntityResult(status, KeywordInput(status), new ObjectId(*(IntPtr*)&id), new Point3d(point.x, point.y, point.z));
        }
    }

    /// <summary>
    /// The picked entity and point; a typed keyword is the StringResult.
    /// </summary>
    public class PromptEntityResult : PromptResult
    {
        private ObjectId mObjectId;
        private Point3d mPickedPoint;

        /// <summary>
        /// The status and keyword text go to PromptResult; the id and point are stored as given,
        /// even when the status is not OK.
        /// </summary>
        internal PromptEntityResult(int retcode, string stringResult, ObjectId id, Point3d pickedPoint) : base(retcode, stringResult)
        {
            mObjectId = id;
            mPickedPoint = pickedPoint;
        }

        public ObjectId ObjectId
        {
            get { return mObjectId; }
        }

        public Point3d PickedPoint
        {
            get { return mPickedPoint; }
        }
    }

    /// <summary>
    /// This class adds nothing to its base; the distinct type lets nested results be told apart,
    /// and lets PromptNestedEntityResultEventArgs require one.
    /// </summary>
    public sealed class PromptNestedEntityResult : PromptEntityResult
    {
        internal PromptNestedEntityResult(int retcode, string stringResult, ObjectId id, Point3d pickedPoint)
            : base(retcode, stringResult, id, pickedPoint)
        {
        }
    }

    public sealed class PromptEntityOptionsEventArgs : EventArgs
    {
        private PromptEntityOptions mOptions;

        internal PromptEntityOptionsEventArgs(PromptEntityOptions options)
        {
            mOptions = options;
        }

        public PromptEntityOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptEntityResultEventArgs : EventArgs
    {
        private PromptEntityResult mResult;

        internal PromptEntityResultEventArgs(PromptEntityResult result)
        {
            mResult = result;
        }

        public PromptEntityResult Result
        {
            get { return mResult; }
        }
    }

    public sealed class PromptNestedEntityOptionsEventArgs : EventArgs
    {
        private PromptNestedEntityOptions mOptions;

        internal PromptNestedEntityOptionsEventArgs(PromptNestedEntityOptions options)
        {
            mOptions = options;
        }

        public PromptNestedEntityOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptNestedEntityResultEventArgs : EventArgs
    {
        private PromptNestedEntityResult mResult;

        internal PromptNestedEntityResultEventArgs(PromptNestedEntityResult result)
        {
            mResult = result;
        }

        public PromptNestedEntityResult Result
        {
            get { return mResult; }
        }
    }

    /// <summary>
    /// Raised as an entity prompt ends, with the result it is about to return.
    /// </summary>
    public sealed class PromptForEntityEndingEventArgs : EventArgs
    {
        private PromptEntityResult mResult;

        internal PromptForEntityEndingEventArgs(PromptEntityResult result)
        {
            mResult = result;
        }

        public PromptEntityResult Result
        {
            get { return mResult; }
        }
    }
}
