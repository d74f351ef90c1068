/*
 * Holds four mutable strings: a namespace, a namespace URL, a name and a value. The parameterless
 * constructor leaves all four null, and the setters store whatever they receive, null included,
 * without validation.
 */
using System.Security.Permissions;

namespace NordaRia.Publishing
{
	public sealed class EPlotAttribute
	{
		string m_ns;
		string m_nsUrl;
		string m_name;
		string m_value;

		public EPlotAttribute()
		{
			m_ns = null;
			m_nsUrl = null;
			m_name = null;
			m_value = null;
		}

		/// <summary>
		/// Arguments are stored in the same order as the fields, unchecked.
		/// </summary>
		public EPlotAttribute(string ns, string nsUrl, string name, string value)
		{
			m_ns = ns;
			m_nsUrl = nsUrl;
			m_name = name;
			m_value = value;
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

		public string NsUrl
		{
			get
			{
				return m_nsUrl;
			}
			set
			{
				m_nsUrl = value;
			}
		}

		public string Ns
		{
			get
			{
				return m_ns;
			}
			set
			{
				m_ns = value;
			}
		}
	}
}
