/*
 * File prompts ask the host for a file name and return it, with the status, as a
 * PromptFileNameResult. The open and save subclasses differ only in the flags they pass: OpenFile
 * versus none.
 */
using System;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// A file name prompt: the host reads the name from its command line; an open prompt takes
    /// only a file that exists.
    /// </summary>
    public abstract class PromptFileOptions
    {
        private string mMessage;
        private PromptFileFlags mFlags;

        internal PromptFileOptions(string message, PromptFileFlags flags)
        {
            mMessage = message;
            mFlags = flags;
        }

        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        internal unsafe PromptFileNameResult DoIt()
        {
            // This is a fixed 512-character buffer on the stack. Its size is also passed to the
            // host as the limit, and its first character is cleared so it holds an empty string
            // until a name is written.
            char* name = stackalloc char[512];
            name[0] = '\0';
            int status;
            fixed (char* title = mMessage)
                status = NativeMethods.gcedGetFileName(title, (int)mFlags, name, 512);
            return new PromptFileNameResult((Oda.PromptStatus)status, name);
        }
    }

    public sealed class PromptOpenFileOptions : PromptFileOptions
    {
        public PromptOpenFileOptions(string message) : base(message, PromptFileFlags.OpenFile)
        {
        }
    }

    public sealed class PromptSaveFileOptions : PromptFileOptions
    {
        public PromptSaveFileOptions(string message) : base(message, 0)
        {
        }
    }
}
