namespace DraneZo
{
	public class RtfLoadOptions : LoadOptions
	{
		public RtfLoadOptions()
		{
			herv = LoadFormat.RTF;
		}
	}
}
