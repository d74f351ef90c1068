/*
 * Event argument classes for the point, string, keyword, integer, double, distance and angle
 * prompts, each wrapping one options or result object. Each class stores the object given to its
 * internal constructor and exposes it through a read-only property. The reference cannot be
 * swapped after the args are built, though an options object itself stays mutable through its
 * settable Message and Keywords.
 */
using System;

namespace NordaRia.EditorInput
{
    // The args of the prompts' Prompting* events (the options the prompt was made with) and
    // Prompted* events (its result).

    public sealed class PromptPointOptionsEventArgs : EventArgs
    {
        private PromptPointOptions mOptions;

        internal PromptPointOptionsEventArgs(PromptPointOptions options)
        {
            mOptions = options;
        }

        public PromptPointOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptPointResultEventArgs : EventArgs
    {
        /// <summary>
        /// The wrapped point result has a meaningful Value only when its status is OK; PointResult
        /// sets the value in no other case.
        /// </summary>
        private PromptPointResult mResult;

        internal PromptPointResultEventArgs(PromptPointResult result)
        {
            mResult = result;
        }

        public PromptPointResult Result
        {
            get { return mResult; }
        }
    }

    public sealed class PromptStringOptionsEventArgs : EventArgs
    {
        private PromptStringOptions mOptions;

        internal PromptStringOptionsEventArgs(PromptStringOptions options)
        {
            mOptions = options;
        }

        public PromptStringOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptStringResultEventArgs : EventArgs
    {
        /// <summary>
        /// This is typed as the base PromptResult because string and keyword prompts (TextResult)
        /// build a plain PromptResult, not a subclass with a Value.
        /// </summary>
        private PromptResult mResult;

        internal PromptStringResultEventArgs(PromptResult result)
        {
            mResult = result;
        }

        public PromptResult Result
        {
            get { return mResult; }
        }
    }

    public sealed class PromptKeywordOptionsEventArgs : EventArgs
    {
        private PromptKeywordOptions mOptions;

        internal PromptKeywordOptionsEventArgs(PromptKeywordOptions options)
        {
            mOptions = options;
        }

        public PromptKeywordOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptIntegerOptionsEventArgs : EventArgs
    {
        private PromptIntegerOptions mOptions;

        /// <summary>
        /// These are the options of an integer prompt, whose DoIt reads the value with gcedGetInt
        /// into an int that starts at 0.
        /// </summary>
        internal PromptIntegerOptionsEventArgs(PromptIntegerOptions options)
        {
            mOptions = options;
        }

        public PromptIntegerOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptIntegerResultEventArgs : EventArgs
    {
        /// <summary>
        /// As with points, Value is set only for status OK; a keyword answer leaves it at 0 and
        /// puts the keyword in the string result.
        /// </summary>
        private PromptIntegerResult mResult;

        internal PromptIntegerResultEventArgs(PromptIntegerResult result)
        {
            mResult = result;
        }

        public PromptIntegerResult Result
        {
            get { return mResult; }
        }
    }

    public sealed class PromptDoubleOptionsEventArgs : EventArgs
    {
        private PromptDoubleOptions mOptions;

        internal PromptDoubleOptionsEventArgs(PromptDoubleOptions options)
        {
            mOptions = options;
        }

        public PromptDoubleOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptDoubleResultEventArgs : EventArgs
    {
        /// <summary>
        /// Distance and angle prompts also build their result with DoubleResult, so a
        /// PromptDoubleResult may hold a value read by gcedGetReal, gcedGetDist or gcedGetAngle.
        /// </summary>
        private PromptDoubleResult mResult;

        internal PromptDoubleResultEventArgs(PromptDoubleResult result)
        {
            mResult = result;
        }

        public PromptDoubleResult Result
        {
            get { return mResult; }
        }
    }

    public sealed class PromptDistanceOptionsEventArgs : EventArgs
    {
        private PromptDistanceOptions mOptions;

        internal PromptDistanceOptionsEventArgs(PromptDistanceOptions options)
        {
            mOptions = options;
        }

        public PromptDistanceOptions Options
        {
            get { return mOptions; }
        }
    }

    public sealed class PromptAngleOptionsEventArgs : EventArgs
    {
        private PromptAngleOptions mOptions;

        internal PromptAngleOptionsEventArgs(PromptAngleOptions options)
        {
            mOptions = options;
        }

        public PromptAngleOptions Options
        {
            get { return mOptions; }
        }
    }
}
