/*
 * Checks one descriptor of type TDescriptor, constrained to IDescriptor, and returns pass or fail.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IValidator<TDescriptor> where TDescriptor : IDescriptor
{
  bool Validate(TDescriptor descriptor);
}
