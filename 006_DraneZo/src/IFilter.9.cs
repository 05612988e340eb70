/// <summary>
/// Contravariant filter applied to a whole array of items constrained to zth.
/// </summary>
internal interface IFilter<in T0> where T0 : zth {void Apply(T0[] p0);
}
