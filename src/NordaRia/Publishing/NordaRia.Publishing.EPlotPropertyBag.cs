/*
 * Provides EPlotPropertyCollection, an ArrayList-backed list with Clear, Count and a
 * bounds-checked indexer, and EPlotPropertyBag, which pairs an id and two namespace strings with a
 * reference list and one such collection. The bag keeps the same property collection for its whole
 * life, since Properties has no setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Collections.Specialized;

namespace NordaRia.Publishing
{
	public sealed partial class EPlotPropertyCollection : ICollection
	{
		/// <summary>
		/// Created by the constructor, so the indexer and Count work on a new instance.
		/// </summary>
		private ArrayList m_properties;

		public EPlotPropertyCollection()
		{
			m_properties = new ArrayList();
		}
		/// <summary>
		/// Removes every property; Count becomes 0 and any later indexing throws.
		/// </summary>
		public void Clear()
		{
			m_properties.Clear();
		}
		public EPlotProperty this[int index]
		{
			get
			{
				if (index >= 0 && index < m_properties.Count)
				{
					return (EPlotProperty)m_properties[index];
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}
			}
			set
			{
				// Replaces an existing entry only; an index equal to Count throws rather than
				// appending.
				if (index >= 0 && index < m_properties.Count)
				{
					m_properties[index] = value;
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
				return m_properties.Count;
			}
		}

		/// <summary>
		/// Returns null, so this collection offers no object to lock on.
		/// </summary>
		public Object SyncRoot
		{
			get
			{
				return null;
			}
		}

		public Boolean IsSynchronized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

	}

	/// <summary>
	/// A property set identified by id and namespace. Both constructors leave References null and
	/// create an empty Properties collection.
	/// </summary>
	public sealed class EPlotPropertyBag
	{
		String m_id;
		String m_namespaceUrl;
		String m_namespaceLocation;
		/// <summary>
		/// References returns this field as is, so callers get null until they assign a list.
		/// </summary>
		StringCollection m_references;
		EPlotPropertyCollection m_propertyCollection;

		/// <summary>
		/// Every field starts null except the property collection, which starts empty.
		/// </summary>
		public EPlotPropertyBag()
		{
			m_id = null;
			m_namespaceUrl = null;
			m_namespaceLocation = null;
			m_references = null;
			m_propertyCollection = new EPlotPropertyCollection();
		}

		/// <summary>
		/// Stores the three strings unchecked.
		/// </summary>
		public EPlotPropertyBag(String id, String namespaceUrl, String namespaceLocation)
		{
			m_id = id;
			m_namespaceUrl = namespaceUrl;
			m_namespaceLocation = namespaceLocation;
			m_references = null;
			m_propertyCollection = new EPlotPropertyCollection();
		}

		public EPlotPropertyCollection Properties
		{
			get
			{
				return m_propertyCollection;
			}
		}

		public StringCollection References
		{
			get
			{
				return m_references;
			}
			set
			{
				m_references = value;
			}
		}

		public string NamespaceLocation
		{
			get
			{
				return m_namespaceLocation;
			}
			set
			{
				m_namespaceLocation = value;
			}
		}

		public string NamespaceUrl
		{
			get
			{
				return m_namespaceUrl;
			}
			set
			{
				m_namespaceUrl = value;
			}
		}

		public string Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}
	}
}
