/*
 * Event arguments for publishing one entity: the entity, a PlotLogger, a cancelled flag, a unique
 * id string, the effective block layer id and a native reactor-info pointer. All six are set by
 * the constructor and read through get-only properties. Each instance method begins by calling
 * GetImpObj.
 */
using System;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using NordaRia.Runtime;
using NordaRia.DatabaseServices;
using NordaRia.PlottingServices;

namespace NordaRia.Publishing
{
	public partial class PublishEntityEventArgs : EventArgs
	{
		private Entity m_entity;
		private PlotLogger m_plotlogger;
		private bool m_iscancelled;
		private string m_uniqueentityid;
		private ObjectId m_effectiveblocklayerid;
		private IntPtr m_pDMMEntityReactorInfo;

		/// <summary>
		/// Leaves every field at its default: null references, a false flag, a zero pointer and a
		/// default ObjectId.
		/// </summary>
		internal PublishEntityEventArgs()
		{
		}

		/// <summary>
		/// Stores each argument unchanged; nothing is checked for null.
		/// </summary>
		internal PublishEntityEventArgs(IntPtr dmmEntityReactorInfo,
									  Entity entity,
									  PlotLogger plotlogger,
									  [MarshalAs(UnmanagedType.U1)] bool iscancelled,
									  string uniqueentityid,
									  ObjectId effectiveblocklayerid)
		{
			m_pDMMEntityReactorInfo = dmmEntityReactorInfo;
			m_entity = entity;
			m_plotlogger = plotlogger;
			m_iscancelled = iscancelled;
			m_uniqueentityid = uniqueentityid;
			m_effectiveblocklayerid = effectiveblocklayerid;
		}

		unsafe public void Flush()
		{
            GetImpObj();
        }

		unsafe public void Cancel()
		{
            GetImpObj();
		}


		unsafe public DwfNode GetNode(int nodeId)
		{
            GetImpObj();
			return null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public bool SetCurrentNode(int nodeId,
								   NordaRia.DatabaseServices.ObjectIdCollection objIds)
		{
			// Reads objIds before anything else, so a null collection throws
			// NullReferenceException here.
			IntPtr unmanaged_objIds = objIds.UnmanagedObject;
            GetImpObj();
			return false;
		}


		unsafe public int GetGraphicIDs()
		{
            GetImpObj();
            return 0;
		}

		unsafe public ObjectIdCollection getEntityBlockRefPath()
		{
            GetImpObj();
			return null;
		}

		public ObjectId EffectiveBlockLayerId
		{
			get
			{
				return m_effectiveblocklayerid;
			}
		}
		public Entity Entity
		{
			get
			{
				return m_entity;
			}
		}

		public string UniqueEntityId
		{
			get
			{
				return m_uniqueentityid;
			}
		}

		public bool IsCancelled
		{
			// The result marshals as a one-byte boolean.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_iscancelled;
			}
		}

		public PlotLogger PlotLogger
		{
			get
			{
				return m_plotlogger;
			}
		}
	}
}
