using System;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// The options of one prompt: its message and keywords. DoIt hands them to the host
    /// (gcedInitGet, then the prompt's gcedGet* function) and builds the result from its answer.
    /// </summary>
    public abstract class PromptOptions
    {
        private string mMessage;
        private KeywordCollection mKeywords;

        protected PromptOptions(string message)
        {
            mMessage = message;
            mKeywords = new KeywordCollection();
        }

        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public KeywordCollection Keywords
        {
            get { return mKeywords; }
            set { mKeywords = value; }
        }

        internal abstract PromptResult DoIt();

        /// <summary>
        /// Hands the keywords to the host for the next prompt. No option of these prompts sets a
        /// control bit, so the bits are 0.
        /// </summary>
        internal unsafe void InitGet()
        {
            fixed (char* list = mKeywords.GetKeywordList())
                NativeMethods.gcedInitGet(0, list);
        }

        /// <summary>
        /// The global name of the keyword that was typed, when the status says so; null otherwise.
        /// </summary>
        internal static unsafe string KeywordInput(int status)
        {
            if (status != (int)Oda.PromptStatus.Keyword)
                return null;
            char* input = stackalloc char[512];
            NativeMethods.gcedGetInput(input, 512);
            return new string(input);
        }

        internal static PromptPointResult PointResult(int status, OdGePoint3d point)
        {
            PromptPointResult result = new PromptPointResult(status, KeywordInput(status));
            if (status == (int)Oda.PromptStatus.OK)
                result.SetValue(new Point3d(point.x, point.y, point.z));
            return result;
        }

        internal static PromptDoubleResult DoubleResult(int status, double value)
        {
            PromptDoubleResult result = new PromptDoubleResult(status, KeywordInput(status));
            if (status == (int)Oda.PromptStatus.OK)
                result.SetValue(value);
            return result;
        }

        /// <summary>
        /// A string or keyword prompt: the host writes the answer's text into the buffer.
        /// </summary>
        internal unsafe PromptResult TextResult(bool keywordsOnly)
        {
            InitGet();
            char* text = stackalloc char[512];
            text[0] = '\0';
            int status;
            fixed (char* prompt = Message)
                status = keywordsOnly ? NativeMethods.gcedGetKword(prompt, text, 512) : NativeMethods.gcedGetString(prompt, text, 512);
            return new PromptResult((Oda.PromptStatus)status, text);
        }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            OdGePoint3d point = new OdGePoint3d();
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetPoint(null, prompt, &point);
            return PointResult(status, point);
        }
    }

    /// <summary>
    /// A point prompt for the other corner of a rectangle whose first corner is the base point.
    /// </summary>
    public sealed class PromptCornerOptions : PromptPointOptions
    {
        private Point3d mBasePoint;

        public PromptCornerOptions(string message, Point3d basePoint) : base(message)
        {
            mBasePoint = basePoint;
        }

        public Point3d BasePoint
        {
            get { return mBasePoint; }
            set { mBasePoint = value; }
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            OdGePoint3d basePoint = new OdGePoint3d { x = mBasePoint.X, y = mBasePoint.Y, z = mBasePoint.Z };
            OdGePoint3d point = new OdGePoint3d();
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetCorner(&basePoint, prompt, &point);
            return PointResult(status, point);
        }
    }

    public sealed class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message)
        {
        }

        internal override PromptResult DoIt()
        {
            return TextResult(false);
        }
    }

    /// <summary>
    /// Only a keyword of the list is taken; it comes back with status OK and its global name.
    /// </summary>
    public sealed class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message)
        {
        }

        internal override PromptResult DoIt()
        {
            return TextResult(true);
        }
    }

    public sealed class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            int value = 0;
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetInt(prompt, &value);
            PromptIntegerResult result = new PromptIntegerResult(status, KeywordInput(status));
            if (status == (int)Oda.PromptStatus.OK)
                result.SetValue(value);
            return result;
        }
    }

    public sealed class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            double value = 0;
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetReal(prompt, &value);
            return DoubleResult(status, value);
        }
    }

    /// <summary>
    /// A distance: typed as a number, or as two points whose distance it is.
    /// </summary>
    public sealed class PromptDistanceOptions : PromptOptions
    {
        public PromptDistanceOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            double value = 0;
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetDist(prompt, &value);
            return DoubleResult(status, value);
        }
    }

    /// <summary>
    /// An angle in radians: typed as a number of degrees, or as two points (the angle from the
    /// first to the second).
    /// </summary>
    public sealed class PromptAngleOptions : PromptOptions
    {
        public PromptAngleOptions(string message) : base(message)
        {
        }

        internal override unsafe PromptResult DoIt()
        {
            InitGet();
            double value = 0;
            int status;
            fixed (char* prompt = Message)
                status = NativeMethods.gcedGetAngle(prompt, &value);
            return DoubleResult(status, value);
        }
    }
}
