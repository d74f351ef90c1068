/*
 * Describes one property as five mutable strings plus its own EPlotAttributeCollection. Both
 * constructors create a fresh empty collection, and Attributes has no setter, so callers change
 * its contents through the returned collection instead of replacing it.
 */
using System;
using System.Security.Permissions;

namespace NordaRia.Publishing
{
	public sealed class EPlotProperty
	{
		string m_name;
		string m_value;
		string m_type;
		string m_units;
		string m_category;
		EPlotAttributeCollection m_attributes;

		public EPlotProperty()
		{
			m_name = null;
			m_value = null;
			m_type = null;
			m_units = null;
			m_category = null;
			m_attributes = new EPlotAttributeCollection();
		}

		/// <summary>
		/// Sets only the name and value; type, units and category start null.
		/// </summary>
		public EPlotProperty(string name, string val)
		{
			m_name = name;
			m_value = val;
			m_type = null;
			m_units = null;
			m_category = null;
			m_attributes = new EPlotAttributeCollection();
		}

		public EPlotAttributeCollection Attributes
		{
			get
			{
				return m_attributes;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Category
		{
			get
			{
				return m_category;
			}
			set
			{
				m_category = value;
			}
		}

		public string Units
		{
			get
			{
				return m_units;
			}
			set
			{
				m_units = value;
			}
		}

		public string Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}
	}
}
