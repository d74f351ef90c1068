using System;
using System.Collections;

namespace NordaRia.Publishing
{
	public sealed partial class EPlotAttributeCollection
	{
		/// <summary>
		/// Appends at Count, which the indexer cannot.
		/// </summary>
		public void Add(EPlotAttribute attribute)
		{
			m_attributes.Add(attribute);
		}

		public IEnumerator GetEnumerator()
		{
			return m_attributes.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			m_attributes.CopyTo(array, index);
		}
	}

	public sealed partial class EPlotPropertyCollection
	{
		/// <summary>
		/// Appends at Count, which the indexer cannot.
		/// </summary>
		public void Add(EPlotProperty property)
		{
			m_properties.Add(property);
		}

		public IEnumerator GetEnumerator()
		{
			return m_properties.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			m_properties.CopyTo(array, index);
		}
	}
}
