/*
 * Typed prompt results: each subclass keeps its Value in a field written only through its SetValue
 * override. The prompt code calls SetValue only when the status is OK, so otherwise Value keeps
 * its default, such as 0 or the default Point3d.
 */
using System;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    public sealed class PromptPointResult : PromptResult
    {
        private Point3d mValue;

        internal PromptPointResult(int retcode, string stringResult) : base(retcode, stringResult)
        {
        }

        internal PromptPointResult(PromptStatus status, string result) : base(status, result)
        {
        }

        public Point3d Value
        {
            get { return mValue; }
        }

        internal override void SetValue(object val)
        {
            mValue = (Point3d)val;
        }
    }

    public sealed class PromptIntegerResult : PromptResult
    {
        private int mValue;

        internal PromptIntegerResult(int retcode, string stringResult) : base(retcode, stringResult)
        {
        }

        public int Value
        {
            get { return mValue; }
        }

        internal override void SetValue(object val)
        {
            mValue = (int)val;
        }
    }

    public sealed class PromptDoubleResult : PromptResult
    {
        private double mValue;

        internal PromptDoubleResult(int retcode, string stringResult) : base(retcode, stringResult)
        {
        }

        public double Value
        {
            get { return mValue; }
        }

        /// <summary>
        /// SetValue unboxes with an exact cast: a boxed double works, but a boxed int such as
        /// (object)5 throws InvalidCastException rather than converting to 5.0.
        /// </summary>
        internal override void SetValue(object val)
        {
            mValue = (double)val;
        }
    }

    /// <summary>
    /// The chosen file name is the StringResult.
    /// </summary>
    public sealed class PromptFileNameResult : PromptResult
    {
        /// <summary>
        /// This class has no Value of its own: the name buffer goes straight to the PromptResult
        /// constructor that takes a character pointer.
        /// </summary>
        internal unsafe PromptFileNameResult(Oda.PromptStatus retcode, char* name) : base(retcode, name)
        {
        }
    }
}
