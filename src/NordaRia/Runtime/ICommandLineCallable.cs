/*
 * Exposes read-only metadata for a command: flags, names, help location and a context-menu
 * extension type.
 */
using System;

namespace NordaRia.Runtime
{
	public interface ICommandLineCallable
	{
		Type ContextMenuExtensionType { get; }

		CommandFlags Flags { get; }

		string GlobalName { get; }

		string GroupName { get; }

		string HelpFileName { get; }

		string HelpTopic { get; }

		string LocalizedNameId { get; }
	}
}
