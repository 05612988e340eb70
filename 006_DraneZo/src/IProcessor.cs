/*
 * Contract that takes a FontSource2 and returns a processed FontSource2.
 */
#pragma warning disable 1591
internal interface IProcessor
{
	FontSource2 Process(FontSource2 source);
}
