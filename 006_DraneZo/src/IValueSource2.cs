/// <summary>
/// Covariant read-only source of T, so an IValueSource2&lt;Derived&gt; can be used as an
/// IValueSource2&lt;Base&gt;.
/// </summary>
internal interface IValueSource2<out T>
{
	T GetValue();
}
