// Host stand-in: the host's application-wide side: the application reactors the module registers,
// and the host's own actions that it tells them of: setting a system variable, quitting (closing
// every document), a double click, customization mode, its tabbed dialogs (options, drafting
// settings, customize), going idle, a window message, and its main window, which a modal dialog
// disables (how the host notices a modal dialog).
using System;
using System.Collections.Generic;
using Form = System.Windows.Forms.Form;
using NordaRia.ApplicationServices;
using NordaRia.Geometry;

/// <summary>A window message as the host's message loop holds it.</summary>
internal partial struct tagMSG
{
    public IntPtr hwnd;
    public uint message;
    public IntPtr wParam, lParam;
}

internal static partial class NativeMethods
{
    internal static unsafe void gcedAddApplicationReactor(CApplicationReactorImpl* reactor) => Host.ApplicationReactors.Add(new IntPtr(reactor));
    internal static unsafe void gcedRemoveApplicationReactor(CApplicationReactorImpl* reactor) => Host.ApplicationReactors.Remove(new IntPtr(reactor));

    /// <summary>Adds a page to the tab manager of the dialog being opened.</summary>
    internal static unsafe void gcuiAddTab(CGdUiTabExtensionManager* manager, char* name, HWND__* page)
        => Host.Get<List<(string Name, IntPtr Page)>>(manager).Add((new string(name), new IntPtr(page)));
}

internal static partial class Host
{
    public static readonly List<IntPtr> ApplicationReactors = new List<IntPtr>();
    public static readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    private static Form s_mainWindow;

    /// <summary>Calls a notification once for each registered application reactor.</summary>
    private static void EachApplicationReactor(Action call)
    {
        foreach (IntPtr r in ApplicationReactors.ToArray())
            call();
    }

    public static unsafe void SetVariable(string name, object value)
    {
        char* text = NewString(name);
        EachApplicationReactor(() => Application.OnSystemVariableChanging(text));
        Variables[name] = value;
        EachApplicationReactor(() => Application.OnSystemVariableChanged(text));
        Free((IntPtr)text);
    }

    /// <summary>Quits: closes every document; a vetoed close aborts the quit.</summary>
    public static bool Quit()
    {
        EachApplicationReactor(Application.OnBeginQuit);
        EachApplicationReactor(Application.OnQuitWillStart);
        foreach (HostDocument doc in Documents.ToArray())
        {
            if (!CloseDocument(doc))
            {
                EachApplicationReactor(Application.OnQuitAborted);
                return false;
            }
        }
        return true;
    }

    public static unsafe void DoubleClick(Point3d point)
    {
        OdGePoint3d p = new OdGePoint3d { x = point.X, y = point.Y, z = point.Z };
        foreach (IntPtr r in ApplicationReactors.ToArray())
            Application.OnBeginDoubleClick(&p);
    }

    public static void SetCustomizationMode(bool enter) => EachApplicationReactor(() => Application.OnCustomizationModeChange(enter));

    public static void Idle() => EachApplicationReactor(Application.OnIdle);

    internal unsafe delegate void TabbedDialogHook(CGdUiTabExtensionManager* tabs);

    public static unsafe List<(string Name, IntPtr Page)> OpenOptionsDialog() => OpenTabbedDialog(Application.addOptionsDlgTab);
    public static unsafe List<(string Name, IntPtr Page)> OpenDraftingSettingsDialog() => OpenTabbedDialog(Application.addDrawingSettingsDlgTab);
    public static unsafe List<(string Name, IntPtr Page)> OpenCustomizeDialog() => OpenTabbedDialog(Application.addCustomizeDlgTab);

    /// <summary>Opens a tabbed dialog: the reactors get its tab manager; the tabs they added come back.</summary>
    private static unsafe List<(string Name, IntPtr Page)> OpenTabbedDialog(TabbedDialogHook hook)
    {
        var tabs = new List<(string Name, IntPtr Page)>();
        CGdUiTabExtensionManager* manager = New<CGdUiTabExtensionManager>(tabs);
        EachApplicationReactor(() => hook(manager));
        Free((IntPtr)manager);
        return tabs;
    }

    /// <summary>A message reaches the host's message loop; true when a reactor handled it.</summary>
    public static unsafe bool SendMessage(int message, IntPtr wParam, IntPtr lParam)
    {
        tagMSG msg = new tagMSG { hwnd = MainWindow, message = (uint)message, wParam = wParam, lParam = lParam };
        bool handled = false;
        foreach (IntPtr r in ApplicationReactors.ToArray())
            handled |= Application.OnPreTranslateMessage(&msg) != 0;
        return handled;
    }

    /// <summary>
    /// The host's main window, shown on first use. A modal dialog disables it while it runs, and
    /// the host tells the reactors when that starts and ends.
    /// </summary>
    public static IntPtr MainWindow
    {
        get
        {
            if (s_mainWindow == null)
            {
                s_mainWindow = new Form { Text = "Host" };
                s_mainWindow.EnabledChanged += (s, e) => EachApplicationReactor(() => Application.OnModal(!s_mainWindow.Enabled));
                s_mainWindow.Show();
            }
            return s_mainWindow.Handle;
        }
    }
}
