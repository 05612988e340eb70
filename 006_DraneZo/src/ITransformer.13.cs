/// <summary>
/// Maps one speed mode to another and can clone itself.
/// </summary>
internal interface ITransformer {
	SpeedMode Transform(SpeedMode mode);
	ITransformer Clone();
}
