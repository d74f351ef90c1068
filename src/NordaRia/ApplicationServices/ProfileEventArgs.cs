/*
 * Carries a profile name, given only through the internal constructor and exposed read-only.
 */
using System;

namespace NordaRia.ApplicationServices
{
	public sealed class ProfileEventArgs : EventArgs
	{
		private string m_profileName;

		public string ProfileName => m_profileName;

		internal ProfileEventArgs(string profileName)
		{
			m_profileName = profileName;
		}
	}
}
