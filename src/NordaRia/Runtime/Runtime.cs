/*
 * Declares unit-format codes for angles and distances and the command option flags.
 */
using System;

namespace NordaRia.Runtime
{
	public enum AngularUnitFormat
	{
		Degrees = 0,
		DegreesMinutesSeconds = 1,
		Grads = 2,
		Radians = 3,
		Surveyor = 4,
		Current = -1,
	}
	/// <summary>
	/// With Flags, Transparent | UsePickSet (3) prints as "Transparent, UsePickSet"; Modal is 0, so
	/// it sets no bit and cannot be found by a mask test.
	/// </summary>
	[Flags]
	public enum CommandFlags
	{
		Transparent = 1,
		Modal = 0,
		UsePickSet = 2,
		Redraw = 4,
		NoPerspective = 8,
		NoMultiple = 16,
		NoTileMode = 32,
		NoPaperSpace = 64,
		Defun = 2048,
		NoNewStack = 65536,
		InProgress = 1024,
		Undefined = 512,
		NoOem = 256,
		PlotOnly = 128,
		NoUndoMarker = 16777216,
		NoBlockEditor = 33554432,
		NoActionRecording = 67108864,
		ActionMacro = 134217728,
		DocReadLock = 524288,
		DocExclusiveLock = 1048576,
		NoInternalLock = 131072,
		NoHistory = 8388608,
		Interruptible = 4194304,
		Session = 2097152,
	}
	public enum DistanceUnitFormat
	{
		Decimal = 2,
		Scientific = 1,
		Engineering = 3,
		Architectural = 4,
		Fractional = 5,
		Current = -1,
	}
}
