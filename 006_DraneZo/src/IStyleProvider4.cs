/// <summary>
/// Supplies a StyleSheet through a single getter.
/// </summary>
internal interface IStyleProvider4
{
	StyleSheet GetStyleSheet();
}
