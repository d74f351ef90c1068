using System;

namespace NordaRia.PlottingServices
{
	/// <summary>
	/// The native plot reactor that PlotReactorManager adds to the host's plot reactor manager. It
	/// holds no managed owner: the host calls Module1.RaiseBeginPlot and its kind with it, and those
	/// raise the manager's static handler lists.
	/// </summary>
	internal struct CPlotReactor
	{
		private long m_vtable;
	}

	public sealed partial class PlotReactorManager
	{
		/// <summary>
		/// The reactor is created and added only on the transition from 0 to 1, the mirror of
		/// DecrementHandlerCount.
		/// </summary>
		unsafe private void IncrementHandlerCount()
		{
			if (m_nHandlers++ == 0)
			{
				// The slot takes the new block and hands it straight on; the host's manager holds
				// it from here and releases it when it is removed.
				PlotReactorHandle reactorSlot;
				Module1.SetPlotReactorHandle(&reactorSlot, (CPlotReactor*)Module1.AllocRxBlock((ulong)sizeof(CPlotReactor)), new OdRxObjMod());
				m_pPlotReactor = Module1.TakePlotReactorHandle(&reactorSlot);
				NativeMethods.AddPlotReactor(NativeMethods.gcplPlotReactorMgrPtr(), (GcPlPlotReactor*)m_pPlotReactor);
			}
		}
	}
}
