/// <summary>
/// Owns one TextRenderState, created at construction, and GetTable returns that same instance every
/// time.
/// </summary>
internal sealed class CacheHolder
{
private TextRenderState state;

		public CacheHolder()
		{
state = new TextRenderState();		}

		public TextRenderState GetTable()
		{
return state;		}
}
