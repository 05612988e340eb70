/// <summary>
/// Contract that combines a target script value with an argument array into one script value.
/// </summary>
internal interface IColorMixer
{
	ScriptValue2 Mix(ScriptValue2 target, ScriptValue2[] arguments);
}
