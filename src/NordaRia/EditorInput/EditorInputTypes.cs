/*
 * Declares the types used by interactive input: cursor, snap, pick and selection codes,
 * point-history and input-control bit sets, and prompt and sampler status codes. It also declares
 * delegate types for drag sampling, point monitoring, prompts and selection events. Bit-set enums
 * combine with bitwise OR and are read with masks, while code enums such as CursorType,
 * SelectionMode and PromptStatus hold one value at a time. Only SSSetCallback carries interop
 * attributes.
 */
using NordaRia.Geometry;
using System.Runtime.InteropServices;

namespace NordaRia.EditorInput
{
	/// <summary>
	/// These are sequential codes from 0 to 12 plus NoSpecialCursor at -1; they are not bits and
	/// should not be ORed together.
	/// </summary>
	public enum CursorType
	{
		NoSpecialCursor = -1,
		Crosshair = 0,
		RectangularCursor = 1,
		RubberBand = 2,
		NotRotated = 3,
		TargetBox = 4,
		RotatedCrosshair = 5,
		CrosshairNoRotate = 6,
		Invisible = 7,
		EntitySelect = 8,
		Parallelogram = 9,
		EntitySelectNoPerspective = 10,
		PickfirstOrGrips = 11,
		CrosshairDashed = 12,
	}
	/// <summary>
	/// xform is passed by reference, so the callback can write a new matrix that the caller then
	/// sees, and the callback returns one SamplerStatus code.
	/// </summary>
	public delegate SamplerStatus DragCallback(Point3d current, ref Matrix3d xform);
	public enum DragCursor
	{
		Normal = 0,
		None = 1,
		Selection = 2,
	}
	public delegate void DraggingEndedEventHandler(object sender, DraggingEndedEventArgs e);
	public delegate void DraggingEventHandler(object sender, DraggingEventArgs e);
	/// <summary>
	/// Bit values are listed out of numeric order; Node (8) comes after ApparentIntersection (2048),
	/// so read them by value rather than by position.
	/// </summary>
	public enum ObjectSnapMasks
	{
		/// <summary>
		/// Without a Flags attribute a combination such as End | Center (1 + 4 = 5) prints as "5";
		/// no member uses 4096 through 32768, and the override bits run from 65536 up to 2097152.
		/// </summary>
		End = 1,
		Middle = 2,
		Center = 4,
		Quadrant = 16,
		Intersection = 32,
		Insertion = 64,
		Perpendicular = 128,
		Tangent = 256,
		Near = 512,
		Quick = 1024,
		ApparentIntersection = 2048,
		Node = 8,
		Immediate = 65536,
		NoneOverride = 2097152,
		RelativePolar = 1048576,
		RelativeCartesian = 524288,
		DisablePerpendicular = 262144,
		AllowTangent = 131072,
	}
	public enum PickPointKind
	{
		InfiniteLine = 0,
		Ray = 1,
		LineSegment = 2,
	}
	public delegate void PointFilterEventHandler(object sender, PointFilterEventArgs e);
	/// <summary>
	/// CoordinatePending (458752) is XPending | YPending | ZPending (65536 + 131072 + 262144), and
	/// PickMask (57344) is UsedPickBox | UsedObjectSnapBox | PickAborted (8192 + 16384 + 32768);
	/// test these with a mask, not equality.
	/// </summary>
	public enum PointHistoryBits
	{
		/// <summary>
		/// DidNotPick is 0 and sets no bit, so it is found by comparing a value masked with
		/// PickMask against zero, not by a mask test; for example 8192 &amp; 57344 = 8192 means
		/// UsedPickBox is set.
		/// </summary>
		NotInteractive = 1048576,
		FromKeyboard = 524288,
		CoordinatePending = 458752,
		ZPending = 262144,
		YPending = 131072,
		XPending = 65536,
		PickAborted = 32768,
		UsedObjectSnapBox = 16384,
		UsedPickBox = 8192,
		DidNotPick = 0,
		PickMask = 57344,
		ForcedPick = 4096,
		AppFiltered = 2048,
		Aligned = 1024,
		PolarAngle = 256,
		ObjectSnapped = 128,
		CyclingPoint = 64,
		CartSnapped = 16,
		Gripped = 8,
		LastPoint = 4,
		NotDigitizer = 2,
		Ortho = 32,
		Tablet = 1,
	}
	public delegate void PointMonitorEventHandler(object sender, PointMonitorEventArgs e);
	public delegate void PromptAngleOptionsEventHandler(object sender, PromptAngleOptionsEventArgs e);
	public delegate void PromptDistanceOptionsEventHandler(object sender, PromptDistanceOptionsEventArgs e);
	public delegate void PromptDoubleOptionsEventHandler(object sender, PromptDoubleOptionsEventArgs e);
	public delegate void PromptDoubleResultEventHandler(object sender, PromptDoubleResultEventArgs e);
	public delegate void PromptEntityOptionsEventHandler(object sender, PromptEntityOptionsEventArgs e);
	public delegate void PromptEntityResultEventHandler(object sender, PromptEntityResultEventArgs e);
	/// <summary>
	/// Unlike its neighbours this enum is internal, so it is visible only inside this assembly.
	/// </summary>
	enum PromptFileFlags
	{
		PreferCommandLine = 1,
		AllowUrls = 0,
		TransferRemoteFiles = 4,
		SearchPathW = 8,
		DisplaySaveOptionsMenuItem = 16,
		ForceOverwriteWarningForScriptsAndLisp = 32,
		DeriveInitialFilenameFromDrawingName = 64,
		LineSegment = 2,
		OpenFile = 65536
	}
	public delegate void PromptForEntityEndingEventHandler(object sender, PromptForEntityEndingEventArgs e);
	public delegate void PromptForSelectionEndingEventHandler(object sender, PromptForSelectionEndingEventArgs e);
	public delegate void PromptIntegerOptionsEventHandler(object sender, PromptIntegerOptionsEventArgs e);
	public delegate void PromptIntegerResultEventHandler(object sender, PromptIntegerResultEventArgs e);
	public delegate void PromptKeywordOptionsEventHandler(object sender, PromptKeywordOptionsEventArgs e);
	public delegate void PromptNestedEntityOptionsEventHandler(object sender, PromptNestedEntityOptionsEventArgs e);
	public delegate void PromptNestedEntityResultEventHandler(object sender, PromptNestedEntityResultEventArgs e);
	public delegate void PromptPointOptionsEventHandler(object sender, PromptPointOptionsEventArgs e);
	public delegate void PromptPointResultEventHandler(object sender, PromptPointResultEventArgs e);
	public delegate void PromptSelectionOptionsEventHandler(object sender, PromptSelectionOptionsEventArgs e);
	public delegate void PromptSelectionResultEventHandler(object sender, PromptSelectionResultEventArgs e);
	/// <summary>
	/// Codes are not contiguous: Keyword, Error and Cancel are negative and the other four lie from
	/// 5000 to 5100, so compare against named members rather than ranges.
	/// </summary>
	public enum PromptStatus
	{
		Other = 5028,
		Modeless = 5027,
		OK = 5100,
		None = 5000,
		Keyword = -5005,
		Error = -5001,
		Cancel = -5002,
	}
	public delegate void PromptStringOptionsEventHandler(object sender, PromptStringOptionsEventArgs e);
	public delegate void PromptStringResultEventHandler(object sender, PromptStringResultEventArgs e);
	public delegate void RolloverEventHandler(object sender, RolloverEventArgs e);
	public enum SamplerStatus
	{
		OK = 0,
		NoChange = 1,
		Cancel = 2,
	}
	public delegate void SelectionAddedEventHandler(object sender, SelectionAddedEventArgs e);
	/// <summary>
	/// Normal is 0 and the rest are single bits from 1 to 512, so they combine by OR; PickPoints |
	/// SubEntities gives 9.
	/// </summary>
	public enum SelectionFlags
	{
		Normal = 0,
		PickPoints = 1,
		Duplicates = 2,
		NestedEntities = 4,
		SubEntities = 8,
		SinglePick = 16,
		PickfirstSet = 32,
		PreviousSet = 64,
		SubSelection = 128,
		Undo = 256,
		FailedPickAuto = 512,
	}
	public enum SelectionMethod
	{
		Unavailable = -1,
		NonGraphical = 0,
		PickPoint = 1,
		Window = 2,
		Crossing = 3,
		Fence = 4,
		SubEntity = 5,
	}
	/// <summary>
	/// These are plain codes 1 through 15, each used once and listed out of order; ORing them is
	/// meaningless, since Window | Crossing gives 3, which is Box.
	/// </summary>
	public enum SelectionMode
	{
		Window = 1,
		Crossing = 2,
		Box = 3,
		Last = 4,
		All = 6,
		Entity = 5,
		Group = 13,
		Extents = 12,
		Every = 11,
		Pick = 10,
		WindowPolygon = 9,
		CrossingPolygon = 8,
		FencePolyline = 7,
		Previous = 14,
		Multiple = 15,
	}
	public delegate void SelectionRemovedEventHandler(object sender, SelectionRemovedEventArgs e);
	public delegate void SelectionTextInputEventHandler(object sender, SelectionTextInputEventArgs e);
	/// <summary>
	/// Cdecl fixes the calling convention of the native function pointer made from this delegate.
	/// It needs unsafe because it takes and returns raw pointers, and the delegate instance must
	/// stay referenced while native code can still call it.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	unsafe internal delegate resbuf* SSSetCallback(char* p0);
	/// <summary>
	/// These are single bits from 1 to 65536 with no member at 16384; for example
	/// NullResponseAccepted | NoZeroResponseAccepted is 2 + 32 = 34.
	/// </summary>
	public enum UserInputControls
	{
		GovernedByOrthoMode = 1,
		NullResponseAccepted = 2,
		DoNotEchoCancelForCtrlC = 4,
		DoNotUpdateLastPoint = 8,
		NoDwgLimitsChecking = 16,
		NoZeroResponseAccepted = 32,
		NoNegativeResponseAccepted = 64,
		Accept3dCoordinates = 128,
		AcceptMouseUpAsPoint = 256,
		AnyBlankTerminatesInput = 512,
		InitialBlankTerminatesInput = 1024,
		AcceptOtherInputString = 2048,
		GovernedByUCSDetect = 4096,
		NoZDirectionOrtho = 8192,
		UseBasePointElevation = 32768,
		DisableDirectDistanceInput = 65536,
	}
}
