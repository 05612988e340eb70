	   /// <summary>
	   /// Supplies this preset's text by decoding one fixed entry through StringDecoder2.
	   /// </summary>
	   internal sealed class DefaultLabel2 : Presets
{
		public override string GetText()
		{
			return StringDecoder2.GetString(1580387614);
		}

}
