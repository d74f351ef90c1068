using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NordaRia.ApplicationServices
{
    /// <summary>
    /// The application reactor, registered with the host while Application has event handlers.
    /// Its notifications go to Application's static callbacks, so it holds only the count of adds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CApplicationReactorImpl
    {
        internal int m_refs;
    }

    public sealed partial class Application
    {
        /// <summary>
        /// Module load: hooks the document manager to the host's documents.
        /// </summary>
        internal static void Initialize()
        {
            m_docman.Attach();
        }

        /// <summary>
        /// Module unload: unhooks the document manager and the documents, and takes the
        /// application reactor off the host.
        /// </summary>
        internal unsafe static void CleanUp()
        {
            m_docman.Detach();
            if (m_appReactor != null)
            {
                NativeMethods.gcedRemoveApplicationReactor(m_appReactor);
                Module1.odrxFree(m_appReactor);
                m_appReactor = null;
            }
        }

        /// <summary>
        /// The first add registers the reactor. Every notification is forwarded and each raise
        /// skips an event with no handler, so the adds of all events are counted together.
        /// </summary>
        private unsafe static void reactorAddRef(int bit)
        {
            if (m_appReactor == null)
            {
                m_appReactor = (CApplicationReactorImpl*)Module1.odrxAlloc((ulong)sizeof(CApplicationReactorImpl));
                NativeMethods.gcedAddApplicationReactor(m_appReactor);
            }
            m_appReactor->m_refs++;
        }

        /// <summary>
        /// The remove that brings the count to zero takes the reactor off the host; after unload
        /// there is no reactor left to count.
        /// </summary>
        private unsafe static void reactorRelease(int bit)
        {
            if (m_appReactor != null && --m_appReactor->m_refs == 0)
            {
                NativeMethods.gcedRemoveApplicationReactor(m_appReactor);
                Module1.odrxFree(m_appReactor);
                m_appReactor = null;
            }
        }

        /// <summary>
        /// Returns 1 when a handler marked the message handled, so the host does not dispatch it.
        /// </summary>
        internal unsafe static int FirePreTranslateMessage(tagMSG* msg)
        {
            PreTranslateMessageEventArgs e = new PreTranslateMessageEventArgs(Message.Create(msg->hwnd, (int)msg->message, msg->wParam, msg->lParam));
            object sender = new Application();
            if (m_pPreTranslateMessageEvent != null)
            {
                m_pPreTranslateMessageEvent(sender, e);
            }
            return e.Handled ? 1 : 0;
        }

        internal static void OnBeginQuit()
        {
            raise_BeginQuit(new Application(), new EventArgs());
        }

        internal static void OnQuitWillStart()
        {
            raise_QuitWillStart(new Application(), new EventArgs());
        }

        internal static void OnQuitAborted()
        {
            raise_QuitAborted(new Application(), new EventArgs());
        }

        internal unsafe static void OnSystemVariableChanging(char* name)
        {
            raise_SystemVariableChanging(new Application(), new SystemVariableChangingEventArgs(new string(name)));
        }

        internal unsafe static void OnSystemVariableChanged(char* name)
        {
            raise_SystemVariableChanged(new Application(), new SystemVariableChangedEventArgs(new string(name)));
        }

        internal unsafe static void OnBeginDoubleClick(OdGePoint3d* point)
        {
            raise_BeginDoubleClick(new Application(), new BeginDoubleClickEventArgs(new NordaRia.Geometry.Point3d(point->x, point->y, point->z)));
        }
    }
}
