using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using NordaRia.Runtime;
using Exception = NordaRia.Runtime.Exception;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// Configuration section over an open registry key handle; the section owns the handle and
	/// closes it on Close, Dispose or finalization.
	/// </summary>
	internal class ConfigurationSectionOnRegistry : IConfigurationSection, IDisposable
	{
		private unsafe HKEY__* m_hKey;

		private bool m_readOnly;

		public virtual bool IsReadOnly => m_readOnly;

		private void throwIfReadOnly()
		{
			if (m_readOnly)
			{
				throw new Exception((ErrorStatus)59);
			}
		}

		private unsafe void closeKeyOnDispose()
		{
			if (m_hKey != null)
			{
				Module1.RegCloseKey(m_hKey);
			}
		}

		private unsafe void closeKeyOnFinalize()
		{
			if (m_hKey != null)
			{
				Module1.RegCloseKey(m_hKey);
			}
		}

		/// <summary>
		/// Takes ownership of hKey; readOnly decides whether throwIfReadOnly throws.
		/// </summary>
		public unsafe ConfigurationSectionOnRegistry(HKEY__* hKey, bool readOnly)
		{
			m_hKey = hKey;
			m_readOnly = readOnly;
		}

		~ConfigurationSectionOnRegistry()
		{
			Dispose(false);
		}

		/// <summary>
		/// Nulls the handle after closing so a later Dispose or the finalizer does not close it a
		/// second time.
		/// </summary>
		public virtual unsafe void Close()
		{
			if (m_hKey != null)
			{
				Module1.RegCloseKey(m_hKey);
			}
			m_hKey = null;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				closeKeyOnDispose();
				return;
			}
			closeKeyOnFinalize();
		}

		/// <summary>
		/// Suppressing finalization after the dispose path keeps the finalizer from running on a
		/// handle already released.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
