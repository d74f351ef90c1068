using System;
using NordaRia.Geometry;
using NordaRia.GraphicsInterface;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// A drag that a plug-in drives: the host hands each cursor move to Sampler, and after a
    /// sample that changed something calls Update so the jig can change what it drags.
    /// </summary>
    public abstract class Jig
    {
        protected Jig()
        {
        }

        protected abstract SamplerStatus Sampler(Point3d current);

        protected abstract bool Update();

        internal SamplerStatus RunSampler(Point3d current)
        {
            return Sampler(current);
        }

        internal bool RunUpdate()
        {
            return Update();
        }

        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public CursorType Cursor
        {
            get { return mCursor; }
            set { mCursor = value; }
        }

        /// <summary>
        /// Runs the drag: the native jig (and a DrawJig's drawable) hold this jig through their
        /// handle slots while the host drags, and the slots are freed when the drag ends.
        /// </summary>
        internal unsafe PromptResult DoIt()
        {
            GcMgJig* jig = (GcMgJig*)Module1.odrxAlloc((ulong)sizeof(GcMgJig));
            Module1.AllocJigHandle(&jig->m_jig, this);
            GcMgJigDrawable* drawable = null;
            DrawJig drawJig = this as DrawJig;
            if (drawJig != null)
            {
                drawable = (GcMgJigDrawable*)Module1.odrxAlloc((ulong)sizeof(GcMgJigDrawable));
                Module1.AllocDrawJigHandle(&drawable->m_drawJig, drawJig);
            }
            int status;
            try
            {
                fixed (char* message = mMessage)
                {
                    status = NativeMethods.gcedDragJig(jig, drawable, message, (int)mCursor);
                }
            }
            finally
            {
                Module1.FreeJigHandle(&jig->m_jig);
                Module1.odrxFree(jig);
                if (drawable != null)
                {
                    Module1.FreeDrawJigHandle(&drawable->m_drawJig);
                    Module1.odrxFree(drawable);
                }
            }
            return new PromptResult(status, null);
        }

        private string mMessage;
        private CursorType mCursor;
    }

    /// <summary>
    /// A jig that draws what it drags itself: the host draws it through WorldDraw after each
    /// sample that changed something, so there is nothing else to update.
    /// </summary>
    public abstract class DrawJig : Jig
    {
        protected DrawJig()
        {
        }

        protected abstract bool WorldDraw(ViewportDraw draw);

        protected override bool Update()
        {
            return true;
        }

        internal bool RunWorldDraw(ViewportDraw draw)
        {
            return WorldDraw(draw);
        }
    }
}
