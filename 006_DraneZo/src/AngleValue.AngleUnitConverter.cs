internal sealed partial class AngleValue : ValueBase
{
	internal sealed partial class AngleUnitConverter : ParserBase
	{
		private readonly int kind;

		private string text;

		/// <summary>
		/// Kinds 315, 318 and 319 ignore the incoming literal and turn the text from ReadText into
		/// a number. Kinds 316 and 317, and any other kind, wrap the literal's inner value
		/// unchanged. Both paths tag the result with this.kind.
		/// </summary>
		public override LiteralBase Parse(LiteralBase value, ParseContext context, ParseOptions options)
		{
			var currentKind = this.kind;
			switch (currentKind)
			{
				case 315:
				case 318:
				case 319:
					float angle = this.ParseAngle(this.ReadText());
					return new AngleValue(angle, this.kind);
				case 316:
				case 317:
				default:
					return new AngleValue(value.GetInner(), this.kind);
			}
		}

	    /// <summary>
	    /// Tries three looked-up suffixes in a fixed order, matching case-insensitively. The first
	    /// suffix found anywhere in the input decides the unit, and only the text before its first
	    /// occurrence is parsed. No match, or text before the suffix that does not parse, yields 0.
	    /// </summary>
	    private float ParseAngle(string inputString)
	    {
	        float resultFloat = 0.0f;
	        var index = inputString.IndexOf(
	            ResourceLookup.GetString(488511359), 
	            System.StringComparison.OrdinalIgnoreCase);
	        if (index != -1)
	        {
	            var angleInString = inputString.Substring(
	                0, 
                    index);
	            if (!float.TryParse(angleInString, out resultFloat))
	                return 0f;
	            return resultFloat;
	        }
	        index = inputString.IndexOf(
	            ResourceLookup.GetString(488511333), 
	            System.StringComparison.OrdinalIgnoreCase);
	        if (index != -1)
	        {
	            var angleInString = inputString.Substring(0, index);
	            if (!float.TryParse(angleInString, out resultFloat))
	                return 0;
	            // Treats the number as radians and converts it to degrees, so 3.14159 gives about
	            // 180.
	            return (float)(resultFloat * 180.0 / System.Math.PI);
	        }
	        index = inputString.IndexOf(
	            ResourceLookup.GetString(488511251), 
	            System.StringComparison.OrdinalIgnoreCase);
	        if (index != -1)
	        {
	            var angleInString = inputString.Substring(0, index);
	            if (!float.TryParse(angleInString, out resultFloat))
	                return 0f;
	            // Multiplying by 0.9 turns 100 into 90.
	            return (float)(resultFloat * 0.9); 
	        }
	        return resultFloat;
	    }
	}
}
