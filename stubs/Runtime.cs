// Host stand-in: the host's managed runtime layer (NordaRia.Runtime) that this assembly uses but
// does not hold: wrappers over native objects, the host's exception and error codes, and the
// marshalling helpers. Only the members that the module calls.
using System;
using System.Runtime.InteropServices;
using NordaRia.DatabaseServices;

namespace NordaRia.Runtime
{
    /// <summary>Error codes of the host's managed layer.</summary>
    public enum ErrorStatus
    {
        NotApplicable = 3,
        InvalidInput = 5,
        NotOpenForWrite = 59,
    }

    /// <summary>The host's exception: an error code carried as an exception.</summary>
    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base(status.ToString()) { ErrorStatus = status; }
        public ErrorStatus ErrorStatus { get; }
    }

    /// <summary>Names the native class that a managed wrapper stands for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WrapperAttribute : Attribute
    {
        public WrapperAttribute(string wrappedClass) { WrappedClass = wrappedClass; }
        public string WrappedClass { get; }
    }

    /// <summary>A managed object over a native one; deletes it on dispose when it owns it.</summary>
    public abstract class DisposableWrapper : MarshalByRefObject, IDisposable
    {
        private IntPtr m_imp;
        private bool m_autoDelete;

        protected DisposableWrapper() { }

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_imp = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        public IntPtr UnmanagedObject => m_imp;
        public bool IsDisposed { get; private set; }

        protected virtual void DeleteUnmanagedObject()
        {
            Host.Delete(m_imp);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            if (m_autoDelete && m_imp != IntPtr.Zero)
                DeleteUnmanagedObject();
            m_imp = IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>A wrapper over a native run-time object.</summary>
    public class RXObject : DisposableWrapper
    {
        protected internal RXObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        /// <summary>Wraps a native object in the managed class that the host registered for it.</summary>
        public static RXObject Create(IntPtr unmanagedPointer, bool autoDelete)
        {
            if (unmanagedPointer == IntPtr.Zero)
                return null;
            var state = Host.Get<object>(unmanagedPointer);
            if (state is GraphicsInterface.ViewportDraw.State)
                return new GraphicsInterface.ViewportDraw(unmanagedPointer, autoDelete);
            return new RXObject(unmanagedPointer, autoDelete);
        }
    }

    /// <summary>Turns the host's native result codes into exceptions.</summary>
    public static class Interop
    {
        public static void Check(int returnValue)
        {
            if (returnValue != 0)
                throw new Exception((ErrorStatus)returnValue);
        }
    }

    /// <summary>Copies native values into managed ones.</summary>
    public static class Marshaler
    {
        public static unsafe FullSubentityPath CopyToManagedFullSubentityPath(IntPtr path)
        {
            if (path == IntPtr.Zero)
                return new FullSubentityPath(new ObjectId[0]);
            return Host.Get<FullSubentityPath>(path);
        }
    }
}
