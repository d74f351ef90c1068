/*
 * Declares the delegate types raised around publishing: its start and end, sheets, entities,
 * aggregation, file moves, failure and the options dialog. Several share an argument type, such as
 * PublishEventArgs for four of them. Each is still its own delegate type, so one handler method
 * fits all four, but an instance of one cannot be assigned to another.
 */
namespace NordaRia.Publishing
{
	public delegate void AboutToBeginBackgroundPublishingEventHandler(object sender, AboutToBeginBackgroundPublishingEventArgs e);
	public delegate void AboutToBeginPublishingEventHandler(object sender, AboutToBeginPublishingEventArgs e);
	public delegate void AboutToEndPublishingEventHandler(object sender, PublishEventArgs e);
	public delegate void AboutToMoveFileEventHandler(object sender, PublishEventArgs e);
	public delegate void BeginAggregationEventHandler(object sender, BeginAggregationEventArgs e);
	public delegate void BeginEntityEventHandler(object sender, PublishEntityEventArgs e);
	public delegate void BeginPublishingSheetEventHandler(object sender, BeginPublishingSheetEventArgs e);
	public delegate void BeginSheetEventHandler(object sender, PublishSheetEventArgs e);
	public delegate void CancelledOrFailedPublishingEventHandler(object sender, PublishEventArgs e);
	public delegate void EndEntityEventHandler(object sender, PublishEntityEventArgs e);
	public delegate void EndPublishEventHandler(object sender, PublishEventArgs e);
	public delegate void EndSheetEventHandler(object sender, PublishSheetEventArgs e);
	public delegate void InitPublishOptionsDialogEventHandler(object sender, PublishUIEventArgs e);
}
