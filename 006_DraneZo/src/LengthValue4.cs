/*
 * Holds one length read from text. When a graphics context accepts it, it sets the gradient's
 * width from the length and moves the gradient to the blend's current position.
 */
using System;
using System.Drawing;

internal sealed class LengthValue4 : NumberFormatterBase
{
    #region Members
    
    private float length;
    
    public override string GetKey()
    {
		return StringDecoder2.GetString(1581198828);
    }
    
    public float GetLength()
    {
		return length;
    }
    
    public void SetLength(float value)
    {
		length = value;
    }
    
    public override int ParseValue(string text)
    {
		// Drops two leading characters and one trailing one: "xx12.5y" (7 characters) becomes
		// Substring(2, 4), which is "12.5". Text under three characters makes Substring throw.
		length = float
			.Parse(
			text.Substring(
				2, 
				text.Length - 1 - 2), 
			NumberFormatterBase.ParseFormat);
		
		return 0;
    }
    
    public override void Accept(IGraphicsContext3 context)
    {
		PointF position = default(PointF);
		
		// Width is set only for lengths in 0..32767, using the value passed through
		// PageGeometry.DivideByTen; the X and Y copy below runs either way.
		if (length >= 0 
			&& length <= 32767)
		{
			var bounds = context
				.GetGradient();
			
			bounds.SetWidth(
				PageGeometry
					.DivideByTen(length));
		}
		
		var horizontalBounds = context
			.GetGradient();
		
		position = context.GetBlend()
			.GetPosition();
		
		horizontalBounds.SetX(
			position.X);
		
		var verticalBounds = context
			.GetGradient();
		
		position = context.GetBlend()
			.GetPosition();
		
		verticalBounds.SetY(
			position.Y);
    }
    
    public override string ToString()
    {
		var text = FormatNumber(
			length, 
			NumberFormatterBase.FourDigitFormat);
		
		// Every occurrence of the second decoded string within the first is replaced by the
		// formatted length.
		return DefaultLabel 
			+ 
			StringDecoder2
				.GetString(1581198822)
				.Replace(
				StringDecoder2
					.GetString(1580711850), 
				text);
    }
    #endregion
}
