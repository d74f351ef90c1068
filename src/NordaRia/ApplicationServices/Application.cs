/*
 * Exposes the host application as a static facade. It creates the document, document window, user
 * configuration and publishing managers, and shows WinForms forms and WPF windows as modal or
 * modeless dialogs under a chosen owner. It also forwards native notifications to managed events.
 * The internal On… and add…Tab methods are the entry points for those notifications: each builds
 * its event arguments, makes a fresh Application as sender and invokes the matching delegate field
 * when it has subscribers. Each event keeps its handlers in a static delegate field and pairs
 * subscribing and unsubscribing with reactorAddRef and reactorRelease calls, passing a
 * power-of-two value of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using NordaRia.Publishing;
using NordaRia.Runtime;
using NordaRia.Windows;
using Exception = NordaRia.Runtime.Exception;
using Window = NordaRia.Windows.Window;

namespace NordaRia.ApplicationServices
{
	public sealed partial class Application
	{
		private static DocumentCollection m_docman;

		private static DocumentWindowCollection m_docWinMan;

		private static UserConfigurationManager m_userConfigMan;

		private static Publisher m_Publisher;

		/// <summary>
		/// Each of these delegate fields holds the invocation list of one public event below. Null
		/// means nobody is subscribed, and each raise method checks for null before invoking.
		/// </summary>
		private static SystemVariableChangedEventHandler m_pSystemVariableChangedEvent;

		private static SystemVariableChangingEventHandler m_pSystemVariableChangingEvent;

		private static EventHandler m_pQuitAbortedEvent;

		private static EventHandler m_pBeginQuitEvent;

		private static EventHandler m_pQuitWillStartEvent;

		private static PreTranslateMessageEventHandler m_pPreTranslateMessageEvent;

		private static BeginDoubleClickEventHandler m_pBeginDoubleClickEvent;

		private static EventHandler m_pBeginCustomizationModeEvent;

		private static EventHandler m_pEndCustomizationModeEvent;

		private static TabbedDialogEventHandler m_DisplayingCustomizeDialogEvent;

		private static TabbedDialogEventHandler m_pDisplayingOptionDialogEvent;

		private static TabbedDialogEventHandler m_pDisplayingDraftingSettingsDialogEvent;

		private static TabbedDialogEventHandler m_pDisplayingCustomizeDialogEvent;

		private static EventHandler m_pIdleEvent;

		private static EventHandler m_pEnterModalEvent;

		private static EventHandler m_pLeaveModalEvent;

		private unsafe static CApplicationReactorImpl* m_appReactor;

		private static bool m_winformsLoaded;

		private static bool m_wpfLoaded;

		private static bool m_bCustomizationMode;

		/// <summary>
		/// These properties return the current contents of the manager fields that the static
		/// constructor fills.
		/// </summary>
		public static Publisher Publisher => m_Publisher;

		public static UserConfigurationManager UserConfigurationManager => m_userConfigMan;

		/// <summary>
		/// Both accessors always throw with ErrorStatus.NotApplicable, as do DisplayTextScreen,
		/// NonInPlaceMainWindow and two of the InvokeContextHelp overloads.
		/// </summary>
		public static bool IsInCustomizationMode
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				throw new Exception(ErrorStatus.NotApplicable);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				throw new Exception(ErrorStatus.NotApplicable);
			}
		}

		public static bool DisplayTextScreen
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				throw new Exception(ErrorStatus.NotApplicable);
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				throw new Exception(ErrorStatus.NotApplicable);
			}
		}

		public static Window NonInPlaceMainWindow => throw new Exception(ErrorStatus.NotApplicable);

		public static DocumentWindowCollection DocumentWindowCollection => m_docWinMan;

		public static DocumentCollection DocumentManager => m_docman;

		internal static bool WpfLoaded => m_wpfLoaded;

		internal static bool WinformsLoaded => m_winformsLoaded;

		/// <summary>
		/// Runs once, before the first use of any static member, and creates the four managers in
		/// this order. If any constructor or UserConfigurationManager.Create throws, the type
		/// initializer fails and every later access to Application raises
		/// TypeInitializationException.
		/// </summary>
		static Application()
		{
			m_docman = new DocumentCollection();
			m_userConfigMan = UserConfigurationManager.Create();
			m_Publisher = new Publisher();
			m_docWinMan = new DocumentWindowCollection();
		}

		/// <summary>
		/// Private, so only this class makes instances. It creates a new one as the sender of each
		/// event it raises, so a handler gets a different sender object on every raise.
		/// </summary>
		private Application()
		{
		}

		/// <summary>
		/// A true argument (entering) raises BeginCustomizationMode and false (leaving) raises
		/// EndCustomizationMode.
		/// </summary>
		private static void FireCustomizationModeChangeEvent([MarshalAs(UnmanagedType.U1)] bool enterCustomizationMode)
		{
			if (enterCustomizationMode)
			{
				EventArgs e = new EventArgs();
				object sender = new Application();
				if (m_pBeginCustomizationModeEvent != null)
				{
					m_pBeginCustomizationModeEvent(sender, e);
				}
			}
			else
			{
				EventArgs e = new EventArgs();
				object sender = new Application();
				if (m_pEndCustomizationModeEvent != null)
				{
					m_pEndCustomizationModeEvent(sender, e);
				}
			}
		}

		public static void InvokeContextHelp(IntPtr window, int contextId)
		{
		}

		public static void InvokeContextHelp(IntPtr window, int contextId, string helpPrefix)
		{
			throw new Exception(ErrorStatus.NotApplicable);
		}

		public static void InvokeContextHelp(IntPtr window, int contextId, string helpPrefix, HelpEventArgs hlpevent)
		{
			throw new Exception(ErrorStatus.NotApplicable);
		}

		public static string EvaluateDiesel(string dieselCmd)
		{
			return null;
		}

		public static DialogResult ShowModalDialog(System.Windows.Forms.IWin32Window owner, Form formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			// When persistSizeAndPosition is true, the form is switched to a fixed dialog border
			// before it is shown, so the user cannot drag its edges. The change stays on the form
			// after it closes. When false, the border style is left as the caller set it.
			if (persistSizeAndPosition)
			{
				formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			// ShowDialog blocks until the form closes and then returns the DialogResult the form
			// ended with.
			return formToShow.ShowDialog(owner);
		}

		public static DialogResult ShowModalDialog(System.Windows.Forms.IWin32Window owner, Form formToShow)
		{
			return formToShow.ShowDialog(owner);
		}

		/// <summary>
		/// With no owner given, WinForms makes the currently active window the owner of the dialog.
		/// </summary>
		public static DialogResult ShowModalDialog(Form formToShow)
		{
			return formToShow.ShowDialog();
		}

		public unsafe static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			// The raw handle is wrapped in a Window so it can be passed to ShowDialog as the
			// owner. An IntPtr.Zero owner becomes a null handle pointer.
			Window win = new Window((HWND__*)owner.ToPointer(), false);
			if (persistSizeAndPosition)
			{
				formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			return formToShow.ShowDialog(win);
		}

		public unsafe static DialogResult ShowModalDialog(IntPtr owner, Form formToShow)
		{
			// Same wrapping as the overload above; casting through void* yields the same pointer
			// value as ToPointer.
			Window win = new Window((HWND__*)(void*)owner, false);
			return formToShow.ShowDialog(win);
		}

		public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			// WindowInteropHelper sets the Win32 owner of a WPF window from a raw handle. It is
			// set before ShowDialog so the window opens already owned.
			new WindowInteropHelper(formToShow).Owner = owner;
			if (persistSizeAndPosition)
			{
				// SingleBorderWindow sets only the window's border and title bar style; ResizeMode
				// is left as it was.
				formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
			}
			// Blocks until the window closes and returns the window's DialogResult as a nullable
			// bool.
			return formToShow.ShowDialog();
		}

		public static bool? ShowModalWindow(System.Windows.Window owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			// A WPF Owner keeps formToShow in front of its owner while both are open.
			formToShow.Owner = owner;
			if (persistSizeAndPosition)
			{
				formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
			}
			return formToShow.ShowDialog();
		}

		public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window formToShow)
		{
			new WindowInteropHelper(formToShow).Owner = owner;
			return formToShow.ShowDialog();
		}

		public static bool? ShowModalWindow(System.Windows.Window owner, System.Windows.Window formToShow)
		{
			formToShow.Owner = owner;
			return formToShow.ShowDialog();
		}

		public static bool? ShowModalWindow(System.Windows.Window formToShow)
		{
			return formToShow.ShowDialog();
		}

		/// <summary>
		/// These overloads mirror the ShowModalDialog ones, including the fixed border when
		/// persistSizeAndPosition is true. The difference is that Show returns as soon as the form
		/// is displayed, so nothing here waits for the form to close.
		/// </summary>
		public static void ShowModelessDialog(System.Windows.Forms.IWin32Window owner, Form formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			if (persistSizeAndPosition)
			{
				formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			formToShow.Show(owner);
		}

		public static void ShowModelessDialog(System.Windows.Forms.IWin32Window owner, Form formToShow)
		{
			formToShow.Show(owner);
		}

		public static void ShowModelessDialog(Form formToShow)
		{
			formToShow.Show();
		}

		public unsafe static void ShowModelessDialog(IntPtr owner, Form formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			// The handle is wrapped exactly as in the modal IntPtr overloads, with a new Window
			// made on each call.
			Window win = new Window((HWND__*)owner.ToPointer(), false);
			if (persistSizeAndPosition)
			{
				formToShow.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			formToShow.Show(win);
		}

		public unsafe static void ShowModelessDialog(IntPtr owner, Form formToShow)
		{
			Window win = new Window((HWND__*)owner.ToPointer(), false);
			formToShow.Show(win);
		}

		public static void ShowModelessWindow(IntPtr owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			new WindowInteropHelper(formToShow).Owner = owner;
			if (persistSizeAndPosition)
			{
				formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
			}
			// Show returns at once; the owner set above applies for as long as the window stays
			// open.
			formToShow.Show();
		}

		public static void ShowModelessWindow(System.Windows.Window owner, System.Windows.Window formToShow, [MarshalAs(UnmanagedType.U1)] bool persistSizeAndPosition)
		{
			formToShow.Owner = owner;
			if (persistSizeAndPosition)
			{
				formToShow.WindowStyle = WindowStyle.SingleBorderWindow;
			}
			formToShow.Show();
		}

		public static void ShowModelessWindow(IntPtr owner, System.Windows.Window formToShow)
		{
			new WindowInteropHelper(formToShow).Owner = owner;
			formToShow.Show();
		}

		public static void ShowModelessWindow(System.Windows.Window owner, System.Windows.Window formToShow)
		{
			formToShow.Owner = owner;
			formToShow.Show();
		}

		public static void ShowModelessWindow(System.Windows.Window formToShow)
		{
			formToShow.Show();
		}

		public static void UpdateScreen()
		{
			Module1.gcedUpdateDisplay();
		}

		internal static unsafe void addTabs(CGdUiTabExtensionManager* pTabMgr)
		{
		}

		/// <summary>
		/// Raises DisplayingDraftingSettingsDialog with arguments built from pTabMgr. With no
		/// subscribers, the arguments and sender are still created and then dropped.
		/// </summary>
		internal static unsafe void addDrawingSettingsDlgTab(CGdUiTabExtensionManager* pTabMgr)
		{
			TabbedDialogEventArgs arg = new TabbedDialogEventArgs(pTabMgr);
			object sender = new Application();
			if (m_pDisplayingDraftingSettingsDialogEvent != null)
			{
				m_pDisplayingDraftingSettingsDialogEvent(sender, arg);
			}
		}

		/// <summary>
		/// Same steps as addDrawingSettingsDlgTab, but for the DisplayingCustomizeDialog handler
		/// list.
		/// </summary>
		internal static unsafe void addCustomizeDlgTab(CGdUiTabExtensionManager* pTabMgr)
		{
			TabbedDialogEventArgs arg = new TabbedDialogEventArgs(pTabMgr);
			object sender = new Application();
			if (m_pDisplayingCustomizeDialogEvent != null)
			{
				m_pDisplayingCustomizeDialogEvent(sender, arg);
			}
		}

		/// <summary>
		/// Same steps again, for the DisplayingOptionDialog handler list.
		/// </summary>
		internal static unsafe void addOptionsDlgTab(CGdUiTabExtensionManager* pTabMgr)
		{
			TabbedDialogEventArgs arg = new TabbedDialogEventArgs(pTabMgr);
			object sender = new Application();
			if (m_pDisplayingOptionDialogEvent != null)
			{
				m_pDisplayingOptionDialogEvent(sender, arg);
			}
		}

		/// <summary>
		/// Does the same as raise_Idle, except that the sender is a fresh Application rather than
		/// one passed in by the caller.
		/// </summary>
		internal static void OnIdle()
		{
			EventArgs e = new EventArgs();
			object sender = new Application();
			if (m_pIdleEvent != null)
			{
				m_pIdleEvent(sender, e);
			}
		}

		/// <summary>
		/// Raises EnterModal when a modal dialog starts and LeaveModal when it ends.
		/// </summary>
		internal static void OnModal([MarshalAs(UnmanagedType.U1)] bool enterModal)
		{
			EventArgs e = new EventArgs();
			object sender = new Application();
			if (enterModal)
			{
				raise_EnterModal(sender, e);
			}
			else
			{
				raise_LeaveModal(sender, e);
			}
		}

		/// <summary>
		/// Hands the native message pointer to FirePreTranslateMessage and passes its int result
		/// back unchanged.
		/// </summary>
		internal unsafe static int OnPreTranslateMessage(tagMSG* msg)
		{
			return FirePreTranslateMessage(msg);
		}

		internal static void OnCustomizationModeChange([MarshalAs(UnmanagedType.U1)] bool enterCustomizationMode)
		{
			FireCustomizationModeChangeEvent(enterCustomizationMode);
		}

		/// <summary>
		/// Every add calls reactorAddRef; a remove calls reactorRelease only when it takes a
		/// handler out of the list, so a handler that was never subscribed leaves the count alone.
		/// </summary>
		public static event EventHandler LeaveModal
		{
			add
			{
				m_pLeaveModalEvent = (EventHandler)Delegate.Combine(m_pLeaveModalEvent, value);
				// 16384 is this event's own value. The values run as powers of two, from 2 for
				// BeginQuit up to 32768 for PreTranslateMessage, so no two events share one.
				reactorAddRef(16384);
			}
			remove
			{
				// Example: adding handler h twice makes two reactorAddRef(16384) calls. Removing h
				// once drops its last copy, so the list changes and one reactorRelease(16384)
				// follows, while the other copy stays subscribed with its reference counted.
				EventHandler previous = m_pLeaveModalEvent;
				m_pLeaveModalEvent = (EventHandler)Delegate.Remove(m_pLeaveModalEvent, value);
				if (m_pLeaveModalEvent != previous)
					reactorRelease(16384);
			}
		}

		[method: SpecialName]
		public static void raise_LeaveModal(object sender, EventArgs value)
		{
			// Each raise_ method reads the field, checks it for null and invokes it. Handlers run
			// in subscription order, and an exception from one skips the rest and reaches the
			// caller.
			if (m_pLeaveModalEvent != null)
			{
				m_pLeaveModalEvent(sender, value);
			}
		}

		public static event EventHandler EnterModal
		{
			add
			{
				m_pEnterModalEvent = (EventHandler)Delegate.Combine(m_pEnterModalEvent, value);
				reactorAddRef(8192);
			}
			remove
			{
				EventHandler previous = m_pEnterModalEvent;
				m_pEnterModalEvent = (EventHandler)Delegate.Remove(m_pEnterModalEvent, value);
				if (m_pEnterModalEvent != previous)
					reactorRelease(8192);
			}
		}

		[method: SpecialName]
		public static void raise_EnterModal(object sender, EventArgs value)
		{
			if (m_pEnterModalEvent != null)
			{
				m_pEnterModalEvent(sender, value);
			}
		}

		/// <summary>
		/// Same add and remove pattern as LeaveModal, using 32768 as its value.
		/// </summary>
		public static event PreTranslateMessageEventHandler PreTranslateMessage
		{
			add
			{
				m_pPreTranslateMessageEvent = (PreTranslateMessageEventHandler)Delegate.Combine(m_pPreTranslateMessageEvent, value);
				reactorAddRef(32768);
			}
			remove
			{
				PreTranslateMessageEventHandler previous = m_pPreTranslateMessageEvent;
				m_pPreTranslateMessageEvent = (PreTranslateMessageEventHandler)Delegate.Remove(m_pPreTranslateMessageEvent, value);
				if (m_pPreTranslateMessageEvent != previous)
					reactorRelease(32768);
			}
		}

		public static event EventHandler Idle
		{
			add
			{
				m_pIdleEvent = (EventHandler)Delegate.Combine(m_pIdleEvent, value);
				reactorAddRef(4096);
			}
			remove
			{
				// Delegate.Remove returns the same instance when value is not in the list, and
				// null when the last handler goes. In the null case previous still differs, so the
				// final reactorRelease(4096) happens.
				EventHandler previous = m_pIdleEvent;
				m_pIdleEvent = (EventHandler)Delegate.Remove(m_pIdleEvent, value);
				if (m_pIdleEvent != previous)
					reactorRelease(4096);
			}
		}

		[method: SpecialName]
		public static void raise_Idle(object sender, EventArgs value)
		{
			if (m_pIdleEvent != null)
			{
				m_pIdleEvent(sender, value);
			}
		}

		/// <summary>
		/// This handler list is invoked both by addCustomizeDlgTab and by
		/// raise_DisplayingCustomizeDialog.
		/// </summary>
		public static event TabbedDialogEventHandler DisplayingCustomizeDialog
		{
			add
			{
				m_pDisplayingCustomizeDialogEvent = (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingCustomizeDialogEvent, value);
				reactorAddRef(2048);
			}
			remove
			{
				TabbedDialogEventHandler previous = m_pDisplayingCustomizeDialogEvent;
				m_pDisplayingCustomizeDialogEvent = (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingCustomizeDialogEvent, value);
				if (m_pDisplayingCustomizeDialogEvent != previous)
					reactorRelease(2048);
			}
		}

		[method: SpecialName]
		public static void raise_DisplayingCustomizeDialog(object sender, TabbedDialogEventArgs value)
		{
			if (m_pDisplayingCustomizeDialogEvent != null)
			{
				m_pDisplayingCustomizeDialogEvent(sender, value);
			}
		}

		public static event TabbedDialogEventHandler DisplayingDraftingSettingsDialog
		{
			add
			{
				m_pDisplayingDraftingSettingsDialogEvent = (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingDraftingSettingsDialogEvent, value);
				reactorAddRef(1024);
			}
			remove
			{
				TabbedDialogEventHandler previous = m_pDisplayingDraftingSettingsDialogEvent;
				m_pDisplayingDraftingSettingsDialogEvent = (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingDraftingSettingsDialogEvent, value);
				if (m_pDisplayingDraftingSettingsDialogEvent != previous)
					reactorRelease(1024);
			}
		}

		[method: SpecialName]
		public static void raise_DisplayingDraftingSettingsDialog(object sender, TabbedDialogEventArgs value)
		{
			if (m_pDisplayingDraftingSettingsDialogEvent != null)
			{
				m_pDisplayingDraftingSettingsDialogEvent(sender, value);
			}
		}

		public static event TabbedDialogEventHandler DisplayingOptionDialog
		{
			add
			{
				m_pDisplayingOptionDialogEvent = (TabbedDialogEventHandler)Delegate.Combine(m_pDisplayingOptionDialogEvent, value);
				reactorAddRef(512);
			}
			remove
			{
				TabbedDialogEventHandler previous = m_pDisplayingOptionDialogEvent;
				m_pDisplayingOptionDialogEvent = (TabbedDialogEventHandler)Delegate.Remove(m_pDisplayingOptionDialogEvent, value);
				if (m_pDisplayingOptionDialogEvent != previous)
					reactorRelease(512);
			}
		}

		[method: SpecialName]
		public static void raise_DisplayingOptionDialog(object sender, TabbedDialogEventArgs value)
		{
			if (m_pDisplayingOptionDialogEvent != null)
			{
				m_pDisplayingOptionDialogEvent(sender, value);
			}
		}

		public static event EventHandler EndCustomizationMode
		{
			add
			{
				m_pEndCustomizationModeEvent = (EventHandler)Delegate.Combine(m_pEndCustomizationModeEvent, value);
				reactorAddRef(256);
			}
			remove
			{
				EventHandler previous = m_pEndCustomizationModeEvent;
				m_pEndCustomizationModeEvent = (EventHandler)Delegate.Remove(m_pEndCustomizationModeEvent, value);
				if (m_pEndCustomizationModeEvent != previous)
					reactorRelease(256);
			}
		}

		[method: SpecialName]
		public static void raise_EndCustomizationMode(object sender, EventArgs value)
		{
			if (m_pEndCustomizationModeEvent != null)
			{
				m_pEndCustomizationModeEvent(sender, value);
			}
		}

		/// <summary>
		/// Besides raise_BeginCustomizationMode, these handlers run through
		/// OnCustomizationModeChange(true), and EndCustomizationMode's handlers through
		/// OnCustomizationModeChange(false).
		/// </summary>
		public static event EventHandler BeginCustomizationMode
		{
			add
			{
				m_pBeginCustomizationModeEvent = (EventHandler)Delegate.Combine(m_pBeginCustomizationModeEvent, value);
				reactorAddRef(128);
			}
			remove
			{
				EventHandler previous = m_pBeginCustomizationModeEvent;
				m_pBeginCustomizationModeEvent = (EventHandler)Delegate.Remove(m_pBeginCustomizationModeEvent, value);
				if (m_pBeginCustomizationModeEvent != previous)
					reactorRelease(128);
			}
		}

		[method: SpecialName]
		public static void raise_BeginCustomizationMode(object sender, EventArgs value)
		{
			if (m_pBeginCustomizationModeEvent != null)
			{
				m_pBeginCustomizationModeEvent(sender, value);
			}
		}

		public static event BeginDoubleClickEventHandler BeginDoubleClick
		{
			add
			{
				m_pBeginDoubleClickEvent = (BeginDoubleClickEventHandler)Delegate.Combine(m_pBeginDoubleClickEvent, value);
				reactorAddRef(64);
			}
			remove
			{
				BeginDoubleClickEventHandler previous = m_pBeginDoubleClickEvent;
				m_pBeginDoubleClickEvent = (BeginDoubleClickEventHandler)Delegate.Remove(m_pBeginDoubleClickEvent, value);
				if (m_pBeginDoubleClickEvent != previous)
					reactorRelease(64);
			}
		}

		[method: SpecialName]
		public static void raise_BeginDoubleClick(object sender, BeginDoubleClickEventArgs value)
		{
			if (m_pBeginDoubleClickEvent != null)
			{
				m_pBeginDoubleClickEvent(sender, value);
			}
		}

		/// <summary>
		/// SystemVariableChanged uses 32 and SystemVariableChanging uses 16. Each keeps its own
		/// handler list and its own add and release calls.
		/// </summary>
		public static event SystemVariableChangedEventHandler SystemVariableChanged
		{
			add
			{
				m_pSystemVariableChangedEvent = (SystemVariableChangedEventHandler)Delegate.Combine(m_pSystemVariableChangedEvent, value);
				reactorAddRef(32);
			}
			remove
			{
				SystemVariableChangedEventHandler previous = m_pSystemVariableChangedEvent;
				m_pSystemVariableChangedEvent = (SystemVariableChangedEventHandler)Delegate.Remove(m_pSystemVariableChangedEvent, value);
				if (m_pSystemVariableChangedEvent != previous)
					reactorRelease(32);
			}
		}

		[method: SpecialName]
		public static void raise_SystemVariableChanged(object sender, SystemVariableChangedEventArgs value)
		{
			if (m_pSystemVariableChangedEvent != null)
			{
				m_pSystemVariableChangedEvent(sender, value);
			}
		}

		public static event SystemVariableChangingEventHandler SystemVariableChanging
		{
			add
			{
				m_pSystemVariableChangingEvent = (SystemVariableChangingEventHandler)Delegate.Combine(m_pSystemVariableChangingEvent, value);
				reactorAddRef(16);
			}
			remove
			{
				SystemVariableChangingEventHandler previous = m_pSystemVariableChangingEvent;
				m_pSystemVariableChangingEvent = (SystemVariableChangingEventHandler)Delegate.Remove(m_pSystemVariableChangingEvent, value);
				if (m_pSystemVariableChangingEvent != previous)
					reactorRelease(16);
			}
		}

		[method: SpecialName]
		public static void raise_SystemVariableChanging(object sender, SystemVariableChangingEventArgs value)
		{
			if (m_pSystemVariableChangingEvent != null)
			{
				m_pSystemVariableChangingEvent(sender, value);
			}
		}

		/// <summary>
		/// The three quit events (QuitWillStart with 8, QuitAborted with 4 and BeginQuit with 2)
		/// follow the same pattern with separate handler lists.
		/// </summary>
		public static event EventHandler QuitWillStart
		{
			add
			{
				m_pQuitWillStartEvent = (EventHandler)Delegate.Combine(m_pQuitWillStartEvent, value);
				reactorAddRef(8);
			}
			remove
			{
				EventHandler previous = m_pQuitWillStartEvent;
				m_pQuitWillStartEvent = (EventHandler)Delegate.Remove(m_pQuitWillStartEvent, value);
				if (m_pQuitWillStartEvent != previous)
					reactorRelease(8);
			}
		}

		[method: SpecialName]
		public static void raise_QuitWillStart(object sender, EventArgs value)
		{
			if (m_pQuitWillStartEvent != null)
			{
				m_pQuitWillStartEvent(sender, value);
			}
		}

		public static event EventHandler QuitAborted
		{
			add
			{
				m_pQuitAbortedEvent = (EventHandler)Delegate.Combine(m_pQuitAbortedEvent, value);
				reactorAddRef(4);
			}
			remove
			{
				EventHandler previous = m_pQuitAbortedEvent;
				m_pQuitAbortedEvent = (EventHandler)Delegate.Remove(m_pQuitAbortedEvent, value);
				if (m_pQuitAbortedEvent != previous)
					reactorRelease(4);
			}
		}

		[method: SpecialName]
		public static void raise_QuitAborted(object sender, EventArgs value)
		{
			if (m_pQuitAbortedEvent != null)
			{
				m_pQuitAbortedEvent(sender, value);
			}
		}

		public static event EventHandler BeginQuit
		{
			add
			{
				m_pBeginQuitEvent = (EventHandler)Delegate.Combine(m_pBeginQuitEvent, value);
				reactorAddRef(2);
			}
			remove
			{
				EventHandler previous = m_pBeginQuitEvent;
				m_pBeginQuitEvent = (EventHandler)Delegate.Remove(m_pBeginQuitEvent, value);
				if (m_pBeginQuitEvent != previous)
					reactorRelease(2);
			}
		}

		[method: SpecialName]
		public static void raise_BeginQuit(object sender, EventArgs value)
		{
			// As with every raise_ method here, nothing happens when no handler is subscribed, and
			// no result comes back from the handlers.
			if (m_pBeginQuitEvent != null)
			{
				m_pBeginQuitEvent(sender, value);
			}
		}
	}
}
