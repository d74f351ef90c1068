/*
 * Holds three mutable strings, a role, a mime and a path, with no validation; the parameterless
 * constructor leaves all three null.
 */
using System;

namespace NordaRia.Publishing
{
	public sealed class EPlotResource
	{
		String m_role;
		String m_mime;
		String m_path;

		public EPlotResource()
		{
			m_role = null;
			m_mime = null;
			m_path = null;
		}

		/// <summary>
		/// Arguments map to fields in order: role, mime, path.
		/// </summary>
		public EPlotResource(String role, String mime, String path)
		{
			m_role = role;
			m_mime = mime;
			m_path = path;
		}

		public string Path
		{
			get
			{
				return m_path;
			}
			set
			{
				m_path = value;
			}
		}

		public string Mime
		{
			get
			{
				return m_mime;
			}
			set
			{
				m_mime = value;
			}
		}

		public string Role
		{
			get
			{
				return m_role;
			}
			set
			{
				m_role = value;
			}
		}

	}
}
