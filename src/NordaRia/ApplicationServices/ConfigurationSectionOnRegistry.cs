using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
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
				throw new Exception(ErrorStatus.NotOpenForWrite);
			}
		}

		/// <summary>
		/// A registry call answers with a Win32 error code; anything but 0 is thrown as that error.
		/// </summary>
		private static void checkResult(int result)
		{
			if (result != 0)
			{
				throw new Win32Exception(result);
			}
		}

		private unsafe void closeKeyOnDispose()
		{
			if (m_hKey != null)
			{
				Module1.RegCloseKey(m_hKey);
			}
			m_hKey = null;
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

		/// <summary>
		/// Subsections are subkeys. A new one is writable; an opened one is as read-only as this
		/// section, its key opened for reading (0x20019, KEY_READ) or for all access (0xF003F).
		/// </summary>
		public virtual unsafe IConfigurationSection CreateSubsection(string name)
		{
			throwIfReadOnly();
			HKEY__* hKey = null;
			fixed (char* pName = name)
			{
				checkResult(Module1.RegCreateKey(m_hKey, pName, &hKey));
			}
			return new ConfigurationSectionOnRegistry(hKey, false);
		}

		public virtual unsafe IConfigurationSection OpenSubsection(string name)
		{
			HKEY__* hKey = null;
			fixed (char* pName = name)
			{
				checkResult(Module1.RegOpenKeyEx(m_hKey, pName, 0, m_readOnly ? 0x20019u : 0xF003Fu, &hKey));
			}
			return new ConfigurationSectionOnRegistry(hKey, m_readOnly);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool ContainsSubsection(string name)
		{
			HKEY__* hKey = null;
			fixed (char* pName = name)
			{
				if (Module1.RegOpenKeyEx(m_hKey, pName, 0, 0x20019u, &hKey) != 0)
				{
					return false;
				}
			}
			Module1.RegCloseKey(hKey);
			return true;
		}

		/// <summary>
		/// Deletes the subsection with all it holds.
		/// </summary>
		public virtual unsafe void DeleteSubsection(string name)
		{
			throwIfReadOnly();
			fixed (char* pName = name)
			{
				checkResult(Module1.RegDeleteTree(m_hKey, pName));
			}
		}

		/// <summary>
		/// The first query asks only for the size. A DWORD (type 4) reads as an int and a string
		/// as its text, converted to the type of defaultValue when that is another convertible
		/// type; a missing property reads as defaultValue.
		/// </summary>
		public virtual unsafe object ReadProperty(string name, object defaultValue)
		{
			uint type = 0;
			uint size = 0;
			byte[] data;
			fixed (char* pName = name)
			{
				if (Module1.RegQueryValueEx(m_hKey, pName, null, &type, null, &size) != 0)
				{
					return defaultValue;
				}
				data = new byte[size];
				fixed (byte* pData = data)
				{
					checkResult(Module1.RegQueryValueEx(m_hKey, pName, null, &type, pData, &size));
				}
			}
			object value = (type == 4) ? ((object)BitConverter.ToInt32(data, 0)) : Encoding.Unicode.GetString(data).TrimEnd('\0');
			if (defaultValue is IConvertible && defaultValue.GetType() != value.GetType())
			{
				return Convert.ChangeType(value, defaultValue.GetType(), CultureInfo.InvariantCulture);
			}
			return value;
		}

		/// <summary>
		/// An int is written as a DWORD (type 4); any other value as its invariant text, a
		/// zero-terminated string (type 1).
		/// </summary>
		public virtual unsafe void WriteProperty(string name, object value)
		{
			throwIfReadOnly();
			byte[] data = (value is int) ? BitConverter.GetBytes((int)value) : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture) + "\0");
			fixed (char* pName = name)
			{
				fixed (byte* pData = data)
				{
					checkResult(Module1.RegSetValueEx(m_hKey, pName, 0, (value is int) ? 4u : 1u, pData, (uint)data.Length));
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool Contains(string name)
		{
			fixed (char* pName = name)
			{
				return Module1.RegQueryValueEx(m_hKey, pName, null, null, null, null) == 0;
			}
		}

		public virtual unsafe void Delete(string name)
		{
			throwIfReadOnly();
			fixed (char* pName = name)
			{
				checkResult(Module1.RegDeleteValue(m_hKey, pName));
			}
		}
	}
}
