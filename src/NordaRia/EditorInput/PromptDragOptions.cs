using System;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// Drags a selection: the host hands each cursor move to the callback and moves the
    /// selection's images by the transform that it sets. The result is the accepted point.
    /// </summary>
    public sealed class PromptDragOptions : PromptOptions
    {
        public PromptDragOptions(SelectionSet selection, string message, DragCallback callback) : base(message)
        {
            mSelection = selection;
            mCallback = callback;
        }

        public DragCursor Cursor
        {
            get { return mCursor; }
            set { mCursor = value; }
        }

        internal override unsafe PromptResult DoIt()
        {
            ObjectId[] ids = mSelection.GetObjectIds();
            OdDbObjectId* idArray = stackalloc OdDbObjectId[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                *(nint*)&idArray[i] = (nint)ids[i].OldIdPtr;
            // The host calls the callback through this slot while the drag runs.
            GcHandleSlot callback;
            *(nint*)&callback = (nint)GCHandle.Alloc(mCallback);
            OdGePoint3d point;
            int status;
            try
            {
                fixed (char* message = Message)
                {
                    status = NativeMethods.gcedDragGen(idArray, ids.Length, message, (int)mCursor, &callback, &point);
                }
            }
            finally
            {
                Module1.DestroyGcHandleSlot(&callback);
            }
            PromptPointResult result = new PromptPointResult(status, null);
            if (result.Status == PromptStatus.OK)
                result.SetValue(new Point3d(point.x, point.y, point.z));
            return result;
        }

        private SelectionSet mSelection;
        private DragCallback mCallback;
        private DragCursor mCursor;
    }
}
