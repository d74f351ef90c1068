/*
 * Thirteen publishing events share one handler count, and only that count decides whether a native
 * reactor exists. The first subscription to any event allocates the reactor block, points its
 * handle slot at this Publisher and registers it with the host. The last effective removal
 * unregisters the reactor and frees it. While the reactor is registered, the Module1 callbacks
 * resolve this Publisher through m_publisher and call the public raise_ methods.
 */
using System;
using System.Runtime.CompilerServices;

namespace NordaRia.Publishing
{
	/// <summary>
	/// The metadata reactor that a Publisher registers with the host while it has handlers. The
	/// host calls the Module1 publishing callbacks with it; they find the Publisher through the
	/// handle slot.
	/// </summary>
	internal struct MgDwfMetadataManagerReactor
	{
		/// <summary>
		/// IncrementHandlerCount allocates this slot to this Publisher, and DecrementHandlerCount
		/// frees it.
		/// </summary>
		internal PublisherHandle m_publisher;
	}

	/// <summary>
	/// One event per publishing delegate, in the style of PlotReactorManager: a field, add and
	/// remove that count the handlers, and a raise_ method.
	/// </summary>
	public sealed class Publisher
	{
		/// <summary>
		/// The field is null while the event has no handlers, which is what the raise_ method
		/// tests.
		/// </summary>
		private AboutToBeginBackgroundPublishingEventHandler m_AboutToBeginBackgroundPublishing;
		public event AboutToBeginBackgroundPublishingEventHandler AboutToBeginBackgroundPublishing
		{
			add
			{
				// Combine appends value to the invocation list. Combining with null leaves the
				// list unchanged, but the count below still goes up.
				m_AboutToBeginBackgroundPublishing = (AboutToBeginBackgroundPublishingEventHandler)System.Delegate.Combine(m_AboutToBeginBackgroundPublishing, value);
				IncrementHandlerCount();
			}
			remove
			{
				// The old list is kept so that a removal which changed nothing can be detected.
				AboutToBeginBackgroundPublishingEventHandler previous = m_AboutToBeginBackgroundPublishing;
				m_AboutToBeginBackgroundPublishing = (AboutToBeginBackgroundPublishingEventHandler)System.Delegate.Remove(m_AboutToBeginBackgroundPublishing, value);
				// The count drops only when Remove returned a different list. Example: adding h
				// twice gives a count of 2. Removing h once drops one occurrence, and the count
				// goes to 1. Removing a handler that was never added leaves the count unchanged.
				if (m_AboutToBeginBackgroundPublishing != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_AboutToBeginBackgroundPublishing(object sender, AboutToBeginBackgroundPublishingEventArgs arguments)
		{
			// With no handlers the raise does nothing, so the host callbacks may call it without
			// checking.
			if (m_AboutToBeginBackgroundPublishing != null)
				m_AboutToBeginBackgroundPublishing(sender, arguments);
		}

		/// <summary>
		/// This event is raised from OnAboutToBeginPublishing, whose args also carry the logger and
		/// the job info pointer.
		/// </summary>
		private AboutToBeginPublishingEventHandler m_AboutToBeginPublishing;
		public event AboutToBeginPublishingEventHandler AboutToBeginPublishing
		{
			add
			{
				m_AboutToBeginPublishing = (AboutToBeginPublishingEventHandler)System.Delegate.Combine(m_AboutToBeginPublishing, value);
				IncrementHandlerCount();
			}
			remove
			{
				AboutToBeginPublishingEventHandler previous = m_AboutToBeginPublishing;
				m_AboutToBeginPublishing = (AboutToBeginPublishingEventHandler)System.Delegate.Remove(m_AboutToBeginPublishing, value);
				if (m_AboutToBeginPublishing != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_AboutToBeginPublishing(object sender, AboutToBeginPublishingEventArgs arguments)
		{
			if (m_AboutToBeginPublishing != null)
				m_AboutToBeginPublishing(sender, arguments);
		}

		/// <summary>
		/// This event is raised from OnBeginPublishingSheet with the sheet's entry, its logger and
		/// its unique id.
		/// </summary>
		private BeginPublishingSheetEventHandler m_BeginPublishingSheet;
		public event BeginPublishingSheetEventHandler BeginPublishingSheet
		{
			add
			{
				m_BeginPublishingSheet = (BeginPublishingSheetEventHandler)System.Delegate.Combine(m_BeginPublishingSheet, value);
				IncrementHandlerCount();
			}
			remove
			{
				BeginPublishingSheetEventHandler previous = m_BeginPublishingSheet;
				m_BeginPublishingSheet = (BeginPublishingSheetEventHandler)System.Delegate.Remove(m_BeginPublishingSheet, value);
				if (m_BeginPublishingSheet != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_BeginPublishingSheet(object sender, BeginPublishingSheetEventArgs arguments)
		{
			if (m_BeginPublishingSheet != null)
				m_BeginPublishingSheet(sender, arguments);
		}

		private BeginSheetEventHandler m_BeginSheet;
		public event BeginSheetEventHandler BeginSheet
		{
			add
			{
				m_BeginSheet = (BeginSheetEventHandler)System.Delegate.Combine(m_BeginSheet, value);
				IncrementHandlerCount();
			}
			remove
			{
				BeginSheetEventHandler previous = m_BeginSheet;
				m_BeginSheet = (BeginSheetEventHandler)System.Delegate.Remove(m_BeginSheet, value);
				if (m_BeginSheet != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_BeginSheet(object sender, PublishSheetEventArgs arguments)
		{
			if (m_BeginSheet != null)
				m_BeginSheet(sender, arguments);
		}

		/// <summary>
		/// BeginEntity and EndEntity share PublishEntityEventArgs, whose GetImpObj returns the
		/// host's entity info pointer without a null check.
		/// </summary>
		private BeginEntityEventHandler m_BeginEntity;
		public event BeginEntityEventHandler BeginEntity
		{
			add
			{
				m_BeginEntity = (BeginEntityEventHandler)System.Delegate.Combine(m_BeginEntity, value);
				IncrementHandlerCount();
			}
			remove
			{
				BeginEntityEventHandler previous = m_BeginEntity;
				m_BeginEntity = (BeginEntityEventHandler)System.Delegate.Remove(m_BeginEntity, value);
				if (m_BeginEntity != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_BeginEntity(object sender, PublishEntityEventArgs arguments)
		{
			if (m_BeginEntity != null)
				m_BeginEntity(sender, arguments);
		}

		private EndEntityEventHandler m_EndEntity;
		public event EndEntityEventHandler EndEntity
		{
			add
			{
				m_EndEntity = (EndEntityEventHandler)System.Delegate.Combine(m_EndEntity, value);
				IncrementHandlerCount();
			}
			remove
			{
				EndEntityEventHandler previous = m_EndEntity;
				m_EndEntity = (EndEntityEventHandler)System.Delegate.Remove(m_EndEntity, value);
				if (m_EndEntity != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_EndEntity(object sender, PublishEntityEventArgs arguments)
		{
			if (m_EndEntity != null)
				m_EndEntity(sender, arguments);
		}

		/// <summary>
		/// BeginSheet and EndSheet share PublishSheetEventArgs, which hold the logger and the
		/// sheet's unique id.
		/// </summary>
		private EndSheetEventHandler m_EndSheet;
		public event EndSheetEventHandler EndSheet
		{
			add
			{
				m_EndSheet = (EndSheetEventHandler)System.Delegate.Combine(m_EndSheet, value);
				IncrementHandlerCount();
			}
			remove
			{
				EndSheetEventHandler previous = m_EndSheet;
				m_EndSheet = (EndSheetEventHandler)System.Delegate.Remove(m_EndSheet, value);
				if (m_EndSheet != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_EndSheet(object sender, PublishSheetEventArgs arguments)
		{
			if (m_EndSheet != null)
				m_EndSheet(sender, arguments);
		}

		/// <summary>
		/// This event is raised from OnBeginAggregation with the password and file name copied into
		/// managed strings.
		/// </summary>
		private BeginAggregationEventHandler m_BeginAggregation;
		public event BeginAggregationEventHandler BeginAggregation
		{
			add
			{
				m_BeginAggregation = (BeginAggregationEventHandler)System.Delegate.Combine(m_BeginAggregation, value);
				IncrementHandlerCount();
			}
			remove
			{
				BeginAggregationEventHandler previous = m_BeginAggregation;
				m_BeginAggregation = (BeginAggregationEventHandler)System.Delegate.Remove(m_BeginAggregation, value);
				if (m_BeginAggregation != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_BeginAggregation(object sender, BeginAggregationEventArgs arguments)
		{
			if (m_BeginAggregation != null)
				m_BeginAggregation(sender, arguments);
		}

		private AboutToMoveFileEventHandler m_AboutToMoveFile;
		public event AboutToMoveFileEventHandler AboutToMoveFile
		{
			add
			{
				m_AboutToMoveFile = (AboutToMoveFileEventHandler)System.Delegate.Combine(m_AboutToMoveFile, value);
				IncrementHandlerCount();
			}
			remove
			{
				AboutToMoveFileEventHandler previous = m_AboutToMoveFile;
				m_AboutToMoveFile = (AboutToMoveFileEventHandler)System.Delegate.Remove(m_AboutToMoveFile, value);
				if (m_AboutToMoveFile != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_AboutToMoveFile(object sender, PublishEventArgs arguments)
		{
			if (m_AboutToMoveFile != null)
				m_AboutToMoveFile(sender, arguments);
		}

		private AboutToEndPublishingEventHandler m_AboutToEndPublishing;
		public event AboutToEndPublishingEventHandler AboutToEndPublishing
		{
			add
			{
				m_AboutToEndPublishing = (AboutToEndPublishingEventHandler)System.Delegate.Combine(m_AboutToEndPublishing, value);
				IncrementHandlerCount();
			}
			remove
			{
				AboutToEndPublishingEventHandler previous = m_AboutToEndPublishing;
				m_AboutToEndPublishing = (AboutToEndPublishingEventHandler)System.Delegate.Remove(m_AboutToEndPublishing, value);
				if (m_AboutToEndPublishing != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_AboutToEndPublishing(object sender, PublishEventArgs arguments)
		{
			if (m_AboutToEndPublishing != null)
				m_AboutToEndPublishing(sender, arguments);
		}

		private EndPublishEventHandler m_EndPublish;
		public event EndPublishEventHandler EndPublish
		{
			add
			{
				m_EndPublish = (EndPublishEventHandler)System.Delegate.Combine(m_EndPublish, value);
				IncrementHandlerCount();
			}
			remove
			{
				EndPublishEventHandler previous = m_EndPublish;
				m_EndPublish = (EndPublishEventHandler)System.Delegate.Remove(m_EndPublish, value);
				if (m_EndPublish != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_EndPublish(object sender, PublishEventArgs arguments)
		{
			if (m_EndPublish != null)
				m_EndPublish(sender, arguments);
		}

		/// <summary>
		/// This event is raised from OnCancelledOrFailedPublishing, and it gets the same plain
		/// PublishEventArgs as EndPublish.
		/// </summary>
		private CancelledOrFailedPublishingEventHandler m_CancelledOrFailedPublishing;
		public event CancelledOrFailedPublishingEventHandler CancelledOrFailedPublishing
		{
			add
			{
				m_CancelledOrFailedPublishing = (CancelledOrFailedPublishingEventHandler)System.Delegate.Combine(m_CancelledOrFailedPublishing, value);
				IncrementHandlerCount();
			}
			remove
			{
				CancelledOrFailedPublishingEventHandler previous = m_CancelledOrFailedPublishing;
				m_CancelledOrFailedPublishing = (CancelledOrFailedPublishingEventHandler)System.Delegate.Remove(m_CancelledOrFailedPublishing, value);
				if (m_CancelledOrFailedPublishing != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_CancelledOrFailedPublishing(object sender, PublishEventArgs arguments)
		{
			if (m_CancelledOrFailedPublishing != null)
				m_CancelledOrFailedPublishing(sender, arguments);
		}

		/// <summary>
		/// This event is raised from OnInitPublishOptionsDialog, the only callback whose args hold
		/// the sheet list alone.
		/// </summary>
		private InitPublishOptionsDialogEventHandler m_InitPublishOptionsDialog;
		public event InitPublishOptionsDialogEventHandler InitPublishOptionsDialog
		{
			add
			{
				m_InitPublishOptionsDialog = (InitPublishOptionsDialogEventHandler)System.Delegate.Combine(m_InitPublishOptionsDialog, value);
				IncrementHandlerCount();
			}
			remove
			{
				InitPublishOptionsDialogEventHandler previous = m_InitPublishOptionsDialog;
				m_InitPublishOptionsDialog = (InitPublishOptionsDialogEventHandler)System.Delegate.Remove(m_InitPublishOptionsDialog, value);
				if (m_InitPublishOptionsDialog != previous)
					DecrementHandlerCount();
			}
		}
		[SpecialName]
		public void raise_InitPublishOptionsDialog(object sender, PublishUIEventArgs arguments)
		{
			if (m_InitPublishOptionsDialog != null)
				m_InitPublishOptionsDialog(sender, arguments);
		}

		/// <summary>
		/// Counts subscriptions across all the events together.
		/// </summary>
		private int m_nHandlers;
		/// <summary>
		/// This is null whenever m_nHandlers is 0, and points at the registered block whenever the
		/// count is above 0.
		/// </summary>
		unsafe private MgDwfMetadataManagerReactor* m_pReactor;

		/// <summary>
		/// The first handler creates the reactor, points its handle slot at this publisher and
		/// registers it with the host.
		/// </summary>
		unsafe private void IncrementHandlerCount()
		{
			// The post-increment compares the old value, so only the change from 0 to 1 builds a
			// reactor. With 3 handlers already, the count goes to 4 and nothing is allocated.
			if (m_nHandlers++ == 0)
			{
				// The temporary slot is filled with the new block and then emptied by
				// TakeMetadataReactorHandle, which hands the pointer over to m_pReactor.
				MetadataReactorHandle reactorSlot;
				Module1.SetMetadataReactorHandle(&reactorSlot, (MgDwfMetadataManagerReactor*)Module1.AllocMetadataBlock((ulong)sizeof(MgDwfMetadataManagerReactor)), new OdRxObjMod());
				m_pReactor = Module1.TakeMetadataReactorHandle(&reactorSlot);
				// The publisher handle is set before gcdmmAddReactor runs. Any callback the host
				// makes once the reactor is registered therefore already finds this Publisher.
				Module1.SetPublisherHandle(Module1.AllocPublisherHandle(&m_pReactor->m_publisher), this);
				NativeMethods.gcdmmAddReactor((GcDMMReactor*)m_pReactor);
			}
		}

		/// <summary>
		/// The last handler removed unregisters the reactor, frees its handle and its block.
		/// </summary>
		unsafe private void DecrementHandlerCount()
		{
			// The pre-decrement compares the new value, so only the change from 1 to 0 tears the
			// reactor down.
			if (--m_nHandlers == 0)
			{
				// The reactor is removed from the host first, so the host no longer holds it when
				// its handle and its memory are released.
				NativeMethods.gcdmmRemoveReactor((GcDMMReactor*)m_pReactor);
				Module1.FreePublisherHandle(&m_pReactor->m_publisher);
				Module1.FreeMetadataBlock(m_pReactor);
				// Clearing the pointer lets the next first subscription start from an empty
				// reactor.
				m_pReactor = null;
			}
		}
	}
}
