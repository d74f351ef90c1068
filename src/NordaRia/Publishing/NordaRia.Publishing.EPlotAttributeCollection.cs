/*
 * Keeps EPlotAttribute items in an ArrayList and exposes them through a bounds-checked indexer and
 * Count. SyncRoot returns null and IsSynchronized returns false, so callers get no lock object
 * from this collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NordaRia.Publishing
{
	public sealed partial class EPlotAttributeCollection : ICollection
	{
		private ArrayList m_attributes;

		public EPlotAttributeCollection()
		{
			m_attributes = new ArrayList();
		}

		public EPlotAttribute this[int index]
		{
			get
			{
				if (index > -1 && index < m_attributes.Count)
				{
					return (EPlotAttribute)m_attributes[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			set
			{
				// Set replaces only an existing slot; with Count 2, writing index 2 throws instead
				// of appending.
				if (index > -1 && index < m_attributes.Count)
				{
					m_attributes[index] = value;
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		public int Count
		{
			get
			{
				return m_attributes.Count;
			}
		}

		public Object SyncRoot
		{
			get
			{
				return null;
			}
		}

		public Boolean IsSynchronized
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

	}
}
