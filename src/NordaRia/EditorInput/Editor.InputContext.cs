using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// This module's input context reactor: one native block per editor, registered with the host
    /// for the editor's document while any of the editor's input context events has a handler.
    /// The host calls it back through the Module1 On* functions, which find the editor through the
    /// handle slot. The mask holds the bits of the events that have handlers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct GcMgInputContextReactor
    {
        internal EditorHandle m_editor;
        internal long m_mask;
    }

    public sealed partial class Editor
    {
        /// <summary>
        /// The number of handlers added for each event bit.
        /// </summary>
        Dictionary<long, int> m_inputContextEvents = new Dictionary<long, int>();

        internal unsafe void addInputContextEvent(long bit)
        {
            int count;
            m_inputContextEvents.TryGetValue(bit, out count);
            m_inputContextEvents[bit] = count + 1;
            if (mpContextReactor == null)
            {
                // The first handler: the reactor is made, holding a handle to this editor, and
                // registered with the host.
                mpContextReactor = (GcMgInputContextReactor*)Module1.odrxAlloc((ulong)sizeof(GcMgInputContextReactor));
                *(nint*)&mpContextReactor->m_editor = (nint)GCHandle.Alloc(this);
                mpContextReactor->m_mask = 0;
                NativeMethods.gcedAddInputContextReactor(mpContextReactor, mApDoc.GetImpObj());
            }
            mpContextReactor->m_mask |= bit;
        }

        internal unsafe void removeInputContextEvent(long bit)
        {
            int count;
            if (mpContextReactor == null || !m_inputContextEvents.TryGetValue(bit, out count) || count == 0)
                return;
            m_inputContextEvents[bit] = --count;
            if (count == 0)
                mpContextReactor->m_mask &= ~bit;
            if (mpContextReactor->m_mask == 0)
            {
                // The last handler is gone: the reactor is unregistered and freed.
                NativeMethods.gcedRemoveInputContextReactor(mpContextReactor, mApDoc.GetImpObj());
                Module1.DestroyGcHandleSlot((GcHandleSlot*)&mpContextReactor->m_editor);
                Module1.odrxFree(mpContextReactor);
                mpContextReactor = null;
            }
        }
    }
}

internal partial class Module1
{
    internal static unsafe NordaRia.EditorInput.Editor GetInputContextEditor(NordaRia.EditorInput.GcMgInputContextReactor* a)
    {
        return GetEditorFromHandle(&a->m_editor);
    }

    /// <summary>
    /// The host begins a prompt: raises its Prompting event with options made from the prompt's
    /// message and keyword list. The events of a kind have the bits 8 and 16 shifted by twice the
    /// kind's number (point 8/16, corner 32/64, ... angle 131072/262144).
    /// </summary>
    internal static unsafe void OnBeginGet(NordaRia.EditorInput.GcMgInputContextReactor* a, GcEdPromptKind kind, char* prompt, char* keywords, OdGePoint3d* basePoint)
    {
        if ((a->m_mask & (8L << 2 * (int)kind)) == 0)
            return;
        NordaRia.EditorInput.Editor editor = GetInputContextEditor(a);
        string message = new string(prompt);
        NordaRia.EditorInput.KeywordCollection list = NordaRia.EditorInput.KeywordCollection.FromKeywordList(keywords == null ? null : new string(keywords));
        switch (kind)
        {
            case GcEdPromptKind.Point:
                editor.FirePromptingForPoint(new NordaRia.EditorInput.PromptPointOptionsEventArgs(new NordaRia.EditorInput.PromptPointOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Corner:
                NordaRia.Geometry.Point3d from = new NordaRia.Geometry.Point3d(basePoint->x, basePoint->y, basePoint->z);
                editor.FirePromptingForCorner(new NordaRia.EditorInput.PromptPointOptionsEventArgs(new NordaRia.EditorInput.PromptCornerOptions(message, from) { Keywords = list }));
                break;
            case GcEdPromptKind.String:
                editor.FirePromptingForString(new NordaRia.EditorInput.PromptStringOptionsEventArgs(new NordaRia.EditorInput.PromptStringOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Keyword:
                editor.FirePromptingForKeyword(new NordaRia.EditorInput.PromptKeywordOptionsEventArgs(new NordaRia.EditorInput.PromptKeywordOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Integer:
                editor.FirePromptingForInteger(new NordaRia.EditorInput.PromptIntegerOptionsEventArgs(new NordaRia.EditorInput.PromptIntegerOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Real:
                editor.FirePromptingForDouble(new NordaRia.EditorInput.PromptDoubleOptionsEventArgs(new NordaRia.EditorInput.PromptDoubleOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Distance:
                editor.FirePromptingForDistance(new NordaRia.EditorInput.PromptDistanceOptionsEventArgs(new NordaRia.EditorInput.PromptDistanceOptions(message) { Keywords = list }));
                break;
            case GcEdPromptKind.Angle:
                editor.FirePromptingForAngle(new NordaRia.EditorInput.PromptAngleOptionsEventArgs(new NordaRia.EditorInput.PromptAngleOptions(message) { Keywords = list }));
                break;
        }
    }

    /// <summary>
    /// The host ends a prompt: raises its Prompted event with the result (the value is set only
    /// when the status is OK; the text is the keyword, or the string typed).
    /// </summary>
    internal static unsafe void OnEndGet(NordaRia.EditorInput.GcMgInputContextReactor* a, GcEdPromptKind kind, Oda.PromptStatus status, OdGePoint3d* point, double value, char* text)
    {
        if ((a->m_mask & (16L << 2 * (int)kind)) == 0)
            return;
        NordaRia.EditorInput.Editor editor = GetInputContextEditor(a);
        string s = text == null ? null : new string(text);
        bool ok = status == Oda.PromptStatus.OK;
        switch (kind)
        {
            case GcEdPromptKind.Point:
            case GcEdPromptKind.Corner:
                NordaRia.EditorInput.PromptPointResult p = new NordaRia.EditorInput.PromptPointResult((int)status, s);
                if (ok)
                    p.SetValue(new NordaRia.Geometry.Point3d(point->x, point->y, point->z));
                if (kind == GcEdPromptKind.Point)
                    editor.FirePromptedForPoint(new NordaRia.EditorInput.PromptPointResultEventArgs(p));
                else
                    editor.FirePromptedForCorner(new NordaRia.EditorInput.PromptPointResultEventArgs(p));
                break;
            case GcEdPromptKind.String:
                editor.FirePromptedForString(new NordaRia.EditorInput.PromptStringResultEventArgs(new NordaRia.EditorInput.PromptResult((int)status, s)));
                break;
            case GcEdPromptKind.Keyword:
                editor.FirePromptedForKeyword(new NordaRia.EditorInput.PromptStringResultEventArgs(new NordaRia.EditorInput.PromptResult((int)status, s)));
                break;
            case GcEdPromptKind.Integer:
                NordaRia.EditorInput.PromptIntegerResult i = new NordaRia.EditorInput.PromptIntegerResult((int)status, s);
                if (ok)
                    i.SetValue((int)value);
                editor.FirePromptedForInteger(new NordaRia.EditorInput.PromptIntegerResultEventArgs(i));
                break;
            default:
                NordaRia.EditorInput.PromptDoubleResult d = new NordaRia.EditorInput.PromptDoubleResult((int)status, s);
                if (ok)
                    d.SetValue(value);
                NordaRia.EditorInput.PromptDoubleResultEventArgs e = new NordaRia.EditorInput.PromptDoubleResultEventArgs(d);
                if (kind == GcEdPromptKind.Real)
                    editor.FirePromptedForDouble(e);
                else if (kind == GcEdPromptKind.Distance)
                    editor.FirePromptedForDistance(e);
                else
                    editor.FirePromptedForAngle(e);
                break;
        }
    }

    /// <summary>
    /// The host becomes idle (a command ended) or busy (a command starts).
    /// </summary>
    internal static unsafe void OnQuiescentState(NordaRia.EditorInput.GcMgInputContextReactor* a, bool entering)
    {
        NordaRia.EditorInput.Editor editor = GetInputContextEditor(a);
        if (entering)
            editor.FireEnteringQuiescentState(EventArgs.Empty);
        else
            editor.FireLeavingQuiescentState(EventArgs.Empty);
    }
}
