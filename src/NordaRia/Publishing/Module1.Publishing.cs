/*
 * Host pointers are wrapped with autoDelete false, so disposing a wrapper never deletes the host's
 * object, and each callback builds fresh wrappers. Every callback passes the Publisher as the
 * sender of the event it raises. The helpers above the callbacks share the work of resolving the
 * Publisher, wrapping the logger and building entity or sheet args.
 */
using System;
using NordaRia.PlottingServices;
using NordaRia.Publishing;

/// <summary>
/// The publishing callbacks that the host calls on a registered metadata reactor; each finds the
/// reactor's Publisher through its handle slot and raises the event with the host's data.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// The GcDMMReactor pointer is cast to MgDwfMetadataManagerReactor. It must therefore be the
    /// block that Publisher.IncrementHandlerCount allocated, whose m_publisher slot already points
    /// at the publisher.
    /// </summary>
    private static unsafe Publisher PublisherOf(GcDMMReactor* a)
    {
        return GetPublisherFromHandle(&((MgDwfMetadataManagerReactor*)a)->m_publisher);
    }

    /// <summary>
    /// Each call makes a new non-owning wrapper, so two events of one job get different PlotLogger
    /// objects for the same host logger.
    /// </summary>
    private static unsafe PlotLogger LoggerOf(GcPlPlotLogger* logger)
    {
        return new PlotLogger(new IntPtr(logger), false);
    }

    private static unsafe PublishEntityEventArgs EntityEventArgs(GcDMMEntityReactorInfo* pInfo)
    {
        // The entity is the host's object as it is being published; the layer id is null for an
        // entity that lies in no block.
        var entity = new NordaRia.DatabaseServices.Entity(new IntPtr(pInfo->m_entity), false);
        // The first pointer-sized value of the effective block layer id is reinterpreted as the
        // ObjectId's IntPtr.
        var layerId = new NordaRia.DatabaseServices.ObjectId(new IntPtr(*(nint*)&pInfo->m_effectiveBlockLayerId));
        // A nonzero m_isCancelled becomes true. The unique entity id is copied into a managed
        // string, so it outlives the host buffer.
        return new PublishEntityEventArgs(new IntPtr(pInfo), entity, LoggerOf(pInfo->m_plotLogger), pInfo->m_isCancelled != 0, new string(pInfo->m_uniqueEntityId), layerId);
    }

    private static unsafe PublishSheetEventArgs SheetEventArgs(GcDMMSheetReactorInfo* pInfo)
    {
        return new PublishSheetEventArgs(LoggerOf(pInfo->m_plotLogger), new string(pInfo->m_uniqueSheetId));
    }

    internal static unsafe void OnInitPublishOptionsDialog(GcDMMReactor* a, GcPlDSDData* dsd)
    {
        var publisher = PublisherOf(a);
        // The sheet list is wrapped without ownership, so it is valid only as long as the host
        // keeps it alive.
        publisher.raise_InitPublishOptionsDialog(publisher, new PublishUIEventArgs(new DsdData(new IntPtr(dsd), false)));
    }

    internal static unsafe void OnAboutToBeginBackgroundPublishing(GcDMMReactor* a, GcPlDSDData* dsd, void* pJobInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bBackground)
    {
        var publisher = PublisherOf(a);
        // pJobInfo is handed on as a raw IntPtr and is not converted.
        publisher.raise_AboutToBeginBackgroundPublishing(publisher, new AboutToBeginBackgroundPublishingEventArgs(new DsdData(new IntPtr(dsd), false), new IntPtr(pJobInfo), bBackground));
    }

    internal static unsafe void OnAboutToBeginPublishing(GcDMMReactor* a, GcPlDSDData* dsd, void* pJobInfo, GcPlPlotLogger* logger, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bBackground)
    {
        var publisher = PublisherOf(a);
        publisher.raise_AboutToBeginPublishing(publisher, new AboutToBeginPublishingEventArgs(new DsdData(new IntPtr(dsd), false), new IntPtr(pJobInfo), LoggerOf(logger), bBackground));
    }

    internal static unsafe void OnBeginPublishingSheet(GcDMMReactor* a, GcPlPlotLogger* logger, GcPlDSDEntry* entry, char* pUniqueId)
    {
        var publisher = PublisherOf(a);
        publisher.raise_BeginPublishingSheet(publisher, new BeginPublishingSheetEventArgs(LoggerOf(logger), new DsdEntry(new IntPtr(entry), false), new string(pUniqueId)));
    }

    internal static unsafe void OnBeginAggregation(GcDMMReactor* a, void* pInfo, char* pPassword, char* pFileName, GcPlPlotLogger* logger)
    {
        // A null password arrives as an empty string, as new string(char*) makes it.
        var publisher = PublisherOf(a);
        // The file name is copied the same way as the password, so a null pointer there also
        // becomes an empty string.
        publisher.raise_BeginAggregation(publisher, new BeginAggregationEventArgs(new IntPtr(pInfo), new string(pPassword), new string(pFileName), LoggerOf(logger)));
    }

    internal static unsafe void OnAboutToMoveFile(GcDMMReactor* a, GcPlPlotLogger* logger)
    {
        var publisher = PublisherOf(a);
        // AboutToMoveFile, AboutToEndPublishing, EndPublish and CancelledOrFailedPublishing all
        // carry plain PublishEventArgs, which hold only the job's logger.
        publisher.raise_AboutToMoveFile(publisher, new PublishEventArgs(LoggerOf(logger)));
    }

    internal static unsafe void OnAboutToEndPublishing(GcDMMReactor* a, GcPlPlotLogger* logger)
    {
        var publisher = PublisherOf(a);
        publisher.raise_AboutToEndPublishing(publisher, new PublishEventArgs(LoggerOf(logger)));
    }

    internal static unsafe void OnEndPublish(GcDMMReactor* a, GcPlPlotLogger* logger)
    {
        var publisher = PublisherOf(a);
        publisher.raise_EndPublish(publisher, new PublishEventArgs(LoggerOf(logger)));
    }

    internal static unsafe void OnCancelledOrFailedPublishing(GcDMMReactor* a, GcPlPlotLogger* logger)
    {
        var publisher = PublisherOf(a);
        publisher.raise_CancelledOrFailedPublishing(publisher, new PublishEventArgs(LoggerOf(logger)));
    }
}
