/// <summary>
/// Four pipeline stages, numbered 0 to 3 in declaration order.
/// </summary>
internal enum PipelineStage
{
	Primary,
	Secondary,
	Tertiary,
	Quaternary
}
