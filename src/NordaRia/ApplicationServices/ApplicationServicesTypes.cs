/*
 * Declares shared types for application services and holds no logic or state of its own. They are
 * a lock-mode enumeration and a configuration-section interface whose members create, open, test
 * and delete nested sections and read, write, test and delete named properties. The rest are
 * delegate types for application, document, command, system-variable and dialog events.
 */
using System.Runtime.InteropServices;

namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// Values are not consecutive bits: ProtectedAutoWrite (20) is 16 + 4, so a mask test for Write
	/// (4) also matches it, and without a Flags attribute a value that is no single member prints
	/// as a plain number.
	/// </summary>
	public enum DocumentLockMode
	{
		None = 0,
		AutoWrite = 1,
		NotLocked = 2,
		Write = 4,
		ProtectedAutoWrite = 20,
		Read = 32,
		ExclusiveWrite = 64,
	}
	public delegate void ExecuteInApplicationContextCallback(object userData);
	public interface IConfigurationSection
	{
		IConfigurationSection CreateSubsection(string name);
		IConfigurationSection OpenSubsection(string name);
		/// <summary>
		/// U1 marshals the bool as a single byte, not the default four-byte form, when the
		/// interface crosses a native boundary; Contains and the IsReadOnly getter use the same
		/// rule.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool ContainsSubsection(string name);
		void DeleteSubsection(string name);
		object ReadProperty(string name, object defaultValue);
		void WriteProperty(string name, object value);
		[return: MarshalAs(UnmanagedType.U1)]
		bool Contains(string name);
		void Delete(string name);
		void Close();
		bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get;
		}
	}
	public delegate void BeginDoubleClickEventHandler(object sender, BeginDoubleClickEventArgs e);
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);
	public delegate void DocumentActivationChangedEventHandler(object sender, DocumentActivationChangedEventArgs e);
	public delegate void DocumentBeginCloseEventHandler(object sender, DocumentBeginCloseEventArgs e);
	public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
	public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);
	public delegate void DocumentLockModeChangeVetoedEventHandler(object sender, DocumentLockModeChangeVetoedEventArgs e);
	public delegate void DocumentLockModeChangedEventHandler(object sender, DocumentLockModeChangedEventArgs e);
	public delegate void DocumentLockModeWillChangeEventHandler(object sender, DocumentLockModeWillChangeEventArgs e);
	public delegate void LispWillStartEventHandler(object sender, LispWillStartEventArgs e);
	public delegate void PreTranslateMessageEventHandler(object sender, PreTranslateMessageEventArgs e);
	public delegate void ProfileEventHandler(object sender, ProfileEventArgs e);
	public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);
	public delegate void SystemVariableChangingEventHandler(object sender, SystemVariableChangingEventArgs e);
	public delegate void TabbedDialogAction();
	public delegate void TabbedDialogEventHandler(object sender, TabbedDialogEventArgs e);
	public delegate void UnknownCommandEventHandler(object sender, UnknownCommandEventArgs e);
}
