/// <summary>
/// Resolves a FontSource to an ActionBase3, with a boolean named embed.
/// </summary>
internal interface IFontResolver
{
	ActionBase3 ResolveFont(bool embed, FontSource source);
}
