// Host stand-in: the host's publisher: its metadata reactor manager (the reactors that modules
// register) and a publish run of a list of sheets (a document's layouts) to a DWF file, which calls
// every registered reactor through the module's Module1 publishing and metadata callbacks.
using System;
using System.Collections.Generic;

internal partial struct GcPlDSDData { }
internal partial struct GcPlPlotLogger { }

/// <summary>The sheet the metadata manager is publishing.</summary>
internal unsafe partial struct GcDMMSheetReactorInfo
{
    internal char* m_uniqueSheetId;
    internal GcPlPlotLogger* m_plotLogger;
}

/// <summary>The entity the metadata manager is publishing.</summary>
internal unsafe partial struct GcDMMEntityReactorInfo
{
    internal OdDbEntity* m_entity;
    internal OdDbObjectId m_effectiveBlockLayerId;
    internal char* m_uniqueEntityId;
    internal GcPlPlotLogger* m_plotLogger;
    internal byte m_isCancelled;
}

internal static partial class NativeMethods
{
    internal static unsafe void gcdmmAddReactor(GcDMMReactor* reactor) => Host.PublishReactors.Add(new IntPtr(reactor));
    internal static unsafe void gcdmmRemoveReactor(GcDMMReactor* reactor) => Host.PublishReactors.Remove(new IntPtr(reactor));
}

internal static partial class Host
{
    /// <summary>The metadata reactors that modules registered, in the order they were registered.</summary>
    public static readonly List<IntPtr> PublishReactors = new List<IntPtr>();

    private static void EachPublishReactor(Action<IntPtr> call)
    {
        foreach (var reactor in PublishReactors.ToArray())
            call(reactor);
    }

    /// <summary>
    /// Publishes the named layouts of a document, one sheet each, every sheet with the drawing's
    /// lines, into a DWF file. A layout the document lacks fails the job at that sheet.
    /// </summary>
    public static unsafe void Publish(HostDocument doc, IList<string> sheets, string dwfFile, bool background = false)
    {
        var blocks = new List<IntPtr>();
        IntPtr Keep(IntPtr p) { blocks.Add(p); return p; }
        var dsd = (GcPlDSDData*)Keep(New(sheets));
        var job = (void*)Keep(New(doc));
        var logger = (GcPlPlotLogger*)Keep(New(doc));
        var file = (char*)Keep((IntPtr)NewString(dwfFile));

        EachPublishReactor(r => Module1.OnInitPublishOptionsDialog((GcDMMReactor*)r, dsd));
        EachPublishReactor(r => Module1.OnAboutToBeginBackgroundPublishing((GcDMMReactor*)r, dsd, job, background));
        EachPublishReactor(r => Module1.OnAboutToBeginPublishing((GcDMMReactor*)r, dsd, job, logger, background));
        foreach (var layout in sheets)
        {
            if (!doc.Layouts.Contains(layout))
            {
                EachPublishReactor(r => Module1.OnCancelledOrFailedPublishing((GcDMMReactor*)r, logger));
                blocks.ForEach(Free);
                return;
            }
            var entry = (GcPlDSDEntry*)Keep(New(layout));
            var sheet = (GcDMMSheetReactorInfo*)Keep(Alloc(sizeof(GcDMMSheetReactorInfo)));
            sheet->m_uniqueSheetId = (char*)Keep((IntPtr)NewString(doc.Name + "|" + layout));
            sheet->m_plotLogger = logger;
            EachPublishReactor(r => Module1.OnBeginPublishingSheet((GcDMMReactor*)r, logger, entry, sheet->m_uniqueSheetId));
            EachPublishReactor(r => Module1.OnSheetBegin((GcDMMReactor*)r, sheet));
            foreach (var line in doc.Entities)
            {
                // The host's lines lie in no block, so their effective block layer stays null.
                var entity = (GcDMMEntityReactorInfo*)Keep(Alloc(sizeof(GcDMMEntityReactorInfo)));
                entity->m_entity = (OdDbEntity*)line.Id.OldIdPtr;
                entity->m_uniqueEntityId = (char*)Keep((IntPtr)NewString(line.Number.ToString()));
                entity->m_plotLogger = logger;
                EachPublishReactor(r => Module1.OnEntityBegin((GcDMMReactor*)r, entity));
                EachPublishReactor(r => Module1.OnEntityEnd((GcDMMReactor*)r, entity));
            }
            EachPublishReactor(r => Module1.OnSheetEnd((GcDMMReactor*)r, sheet));
        }
        EachPublishReactor(r => Module1.OnBeginAggregation((GcDMMReactor*)r, job, null, file, logger));
        EachPublishReactor(r => Module1.OnAboutToMoveFile((GcDMMReactor*)r, logger));
        EachPublishReactor(r => Module1.OnAboutToEndPublishing((GcDMMReactor*)r, logger));
        EachPublishReactor(r => Module1.OnEndPublish((GcDMMReactor*)r, logger));
        blocks.ForEach(Free);
    }
}
