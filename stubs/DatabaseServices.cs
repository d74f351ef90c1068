// Host stand-in: the host's managed database layer (NordaRia.DatabaseServices) that this assembly
// uses but does not hold. Objects are the host stand-in's native blocks; an ObjectId is the 8-byte
// value of an OdDbObjectId slot: the pointer to the object's stub.
using System;
using NordaRia.Runtime;

namespace NordaRia.DatabaseServices
{
    [Serializable]
    public struct ObjectId : IEquatable<ObjectId>
    {
        private readonly IntPtr m_id;

        public ObjectId(IntPtr oldId) { m_id = oldId; }

        public IntPtr OldIdPtr => m_id;
        public bool IsNull => m_id == IntPtr.Zero;

        public bool Equals(ObjectId other) => m_id == other.m_id;
        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);
        public override int GetHashCode() => m_id.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.m_id == b.m_id;
        public static bool operator !=(ObjectId a, ObjectId b) => a.m_id != b.m_id;
        public override string ToString() => "(" + Host.EntityNumber(m_id) + ")";
    }

    /// <summary>A path to a subentity: the ids from the outermost container down to the entity.</summary>
    public sealed class FullSubentityPath
    {
        private readonly ObjectId[] m_ids;
        public FullSubentityPath(ObjectId[] ids) { m_ids = ids; }
        public ObjectId[] GetObjectIds() => m_ids;
        public override string ToString() => string.Join<ObjectId>("/", m_ids);
    }

    public class DBObject : DisposableWrapper
    {
        protected internal DBObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class Entity : DBObject
    {
        protected internal Entity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public sealed class ViewTableRecord : DBObject
    {
        public ViewTableRecord() : base(Host.New(new Host.ViewRecord()), true) { }
        internal Host.ViewRecord Record => Host.Get<Host.ViewRecord>(UnmanagedObject);
    }

    /// <summary>A drawing's database; the host stand-in keeps one per document.</summary>
    public sealed class Database : DisposableWrapper
    {
        internal Database(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public sealed class ObjectIdCollection : DisposableWrapper
    {
        public ObjectIdCollection() : base(Host.New(new System.Collections.Generic.List<ObjectId>()), true) { }
    }

    public class TransactionManager : RXObject
    {
        protected internal TransactionManager(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }

    public class Transaction : DisposableWrapper
    {
        protected internal Transaction(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
        public virtual TransactionManager TransactionManager => null;
    }
}
