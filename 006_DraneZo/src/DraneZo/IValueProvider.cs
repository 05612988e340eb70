/*
 * Shares the joa and ctx bases of IMetadataStore and adds a generic getter and a presence check.
 */
#nullable disable
namespace DraneZo;

internal interface IValueProvider : joa, ctx
{
  object GetValue<T_c>();

  bool HasValue();
}
