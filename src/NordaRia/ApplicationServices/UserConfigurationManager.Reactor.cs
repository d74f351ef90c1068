using System;
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// The profile manager reactor this module registers with the host: a slot with the GCHandle of
	/// the managed manager, and the number of subscriptions that keep it registered.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct CProfileMgrReactorImpl
	{
		internal GcHandleSlot m_manager;

		internal int m_refCount;
	}

	public sealed partial class UserConfigurationManager
	{
		internal static UserConfigurationManager Create()
		{
			return new UserConfigurationManager();
		}

		/// <summary>
		/// The first subscription makes the reactor and registers it with the host. Each event
		/// passes its own bit, but two handlers of one event share it, so the reactor counts
		/// subscriptions rather than bits.
		/// </summary>
		private unsafe void reactorAddRef(long eventBit)
		{
			if (m_profileMgrReactor == null)
			{
				CProfileMgrReactorImpl* reactor = (CProfileMgrReactorImpl*)Module1.odrxAlloc((ulong)sizeof(CProfileMgrReactorImpl));
				*(IntPtr*)(&reactor->m_manager) = GCHandle.ToIntPtr(GCHandle.Alloc(this));
				reactor->m_refCount = 0;
				NativeMethods.gcProfileManagerAddReactor(reactor);
				m_profileMgrReactor = reactor;
			}
			m_profileMgrReactor->m_refCount++;
		}

		/// <summary>
		/// After the last subscription is gone the reactor is removed from the host and freed.
		/// </summary>
		private unsafe void reactorRelease(long eventBit)
		{
			CProfileMgrReactorImpl* reactor = m_profileMgrReactor;
			if (reactor != null && --reactor->m_refCount <= 0)
			{
				m_profileMgrReactor = null;
				NativeMethods.gcProfileManagerRemoveReactor(reactor);
				GcHandleSlot.ReleaseHandle(&reactor->m_manager);
				Module1.odrxFree(reactor);
			}
		}

		/// <summary>
		/// A writable section over the current profile's key, which the host names under
		/// HKEY_CURRENT_USER; the key is made if the profile has none yet.
		/// </summary>
		public unsafe IConfigurationSection OpenCurrentProfile()
		{
			HKEY__* hKey = null;
			int result = Module1.RegCreateKey(Module1.HKEY_CURRENT_USER, NativeMethods.gcProfileManagerCurrentProfileKey(), &hKey);
			if (result != 0)
			{
				throw new System.ComponentModel.Win32Exception(result);
			}
			return new ConfigurationSectionOnRegistry(hKey, false);
		}
	}
}
