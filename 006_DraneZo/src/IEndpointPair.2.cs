/*
 * Exposes a source and a target, both typed as IFontFamily.
 */
#nullable disable
internal interface IEndpointPair
{
  IFontFamily GetSource();

  IFontFamily GetTarget();
}
