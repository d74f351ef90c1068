/*
 * Declares a sealed disposable wrapper with no members of its own.
 */
using System.Security.Permissions;
using NordaRia.Runtime;

namespace NordaRia.PlottingServices
{
	public sealed class PreviewEndPlotInfo : DisposableWrapper
	{
	}
}
