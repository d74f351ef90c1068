// Host stand-in: the host's input context reactors. The host keeps, per document, the reactors that
// this module registers, and calls them back through Module1's On* functions: before and after each
// prompt (Host.Prompts.cs), and as a command starts (the host becomes busy) and ends (idle).
using System;
using System.Collections.Generic;

/// <summary>The kinds of the host's prompts, as it tells its input context reactors.</summary>
internal enum GcEdPromptKind { Point, Corner, String, Keyword, Integer, Real, Distance, Angle }

internal static partial class NativeMethods
{
    internal static unsafe void gcedAddInputContextReactor(NordaRia.EditorInput.GcMgInputContextReactor* reactor, GcApDocument* doc)
        => Host.DocumentOf(new IntPtr(doc)).ContextReactors.Add(new IntPtr(reactor));

    internal static unsafe void gcedRemoveInputContextReactor(NordaRia.EditorInput.GcMgInputContextReactor* reactor, GcApDocument* doc)
        => Host.DocumentOf(new IntPtr(doc)).ContextReactors.Remove(new IntPtr(reactor));
}

internal static partial class Host
{
    public sealed partial class HostDocument
    {
        public readonly List<IntPtr> ContextReactors = new List<IntPtr>();
    }

    /// <summary>The input context reactors registered for a document (a copy: a callback may unregister).</summary>
    public static IntPtr[] InputContextReactors(HostDocument doc) => doc == null ? new IntPtr[0] : doc.ContextReactors.ToArray();

    /// <summary>A command starts in a document: the host leaves its quiescent state.</summary>
    public static unsafe void BeginCommand(HostDocument doc, string name)
    {
        foreach (IntPtr r in InputContextReactors(doc))
            Module1.OnQuiescentState((NordaRia.EditorInput.GcMgInputContextReactor*)r, false);
        CommandStarting(doc, name);
    }

    /// <summary>A command ends in a document: the host enters its quiescent state.</summary>
    public static unsafe void EndCommand(HostDocument doc, string name)
    {
        CommandFinished(doc, name);
        foreach (IntPtr r in InputContextReactors(doc))
            Module1.OnQuiescentState((NordaRia.EditorInput.GcMgInputContextReactor*)r, true);
    }

    /// <summary>Hooks for the document's own command events (the documents stand-in implements them).</summary>
    static partial void CommandStarting(HostDocument doc, string name);
    static partial void CommandFinished(HostDocument doc, string name);
}
