/*
 * Holds three optional float parameters and two optional palette indexes. It reads them from a
 * compact text form, writes them back in the same form, and pushes them onto a graphics context's
 * transform. ParseValue fills the fields from text, ToString rebuilds text from whichever fields
 * are set, and Accept applies the set, in-range ones. Unset floats hold -32768 and unset indexes
 * hold -1, and both the text writer and Accept rely on these markers to skip a field.
 */
using System;
using System.Text;

internal sealed class ChannelDescriptor2 : NumberFormatterBase
{
    #region General
    
    public ChannelDescriptor2()
    {
	}
    #endregion
    #region Members
    
    /// <summary>
    /// -32768 marks the value as unset, here and for B and C: ToString omits it, and Accept's
    /// -32767 to 32767 window excludes it.
    /// </summary>
    private float parameterA = -32768f;
    
    private float parameterB = -32768f;
    
    private float parameterC = -32768f;
    
    /// <summary>
    /// -1 marks no index, here and for S; Accept also requires the index to fall inside the
    /// palette's entry array.
    /// </summary>
    private int indexI = - 1;
    
    private int indexS = - 1;
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
		return StringDecoder2.GetString(1581198430);
    }
    
    public float GetParameterA()
    {
		return parameterA;
    }
    
    public void SetParameterA(
    	float value)
    {
		parameterA = value;
    }
    
    public float GetParameterB()
    {
		return parameterB;
    }
    
    public void SetParameterB(
    	float value)
    {
		parameterB = value;
    }
    
    public float GetParameterC()
    {
		return parameterC;
    }
    
    public void SetParameterC(
    	float value)
    {
		parameterC = value;
    }
    
    public int GetIndexI()
    {
		return indexI;
    }
    
    public void SetIndexI(
    	int value)
    {
		indexI = value;
    }
    
    public int GetIndexS()
    {
		return indexS;
    }
    
    public void SetIndexS(
    	int value)
    {
		indexS = value;
    }
    
    public override int ParseValue(
    	string text)
    {
		// The first two characters are treated as a prefix and skipped; text shorter than two
		// characters makes Substring throw.
		text = text.Substring(2);
		
		var buffer = new StringBuilder();
		
		char[] characters = text.ToCharArray();
		// Digits and '.' build up in the buffer, and each letter closes the number before it, so
		// "12.5a3i" sets parameterA to 12.5 and indexI to 3. Any other character, '-' included, is
		// dropped without ending the number, and digits after the last letter are never applied.
		foreach (var character in characters)
		{
			if (char
				.IsLetter(character))
			{
				ApplyParameter(character, buffer);
				
				// The buffer is replaced after every letter, even one ApplyParameter ignores, so
				// an unknown letter discards its number.
				buffer = new StringBuilder();
			}
			else
			{
				if (char
					.IsDigit(character) 
					|| character 
					== 
					'.')
				{
					buffer.Append(character);
				}
			}
		}
		
		// The result is always 0; the parsed values reach callers only through the fields.
		return 0;
    }
    
    public override void Accept(IGraphicsContext3 context)
    {
		// Each float is applied only inside -32767..32767, which leaves out the -32768 unset
		// marker; A, B and C reach the transform in that order, before the indexes.
		if (parameterA >= -32767
			&& parameterA 
			<= 32767)
		{
			context
				.GetTransform()
				.ApplyA(
				parameterA);
		}
		
		if (parameterB >= -32767 
			&& parameterB <= 32767)
		{
			context
				.GetTransform()
				.ApplyB(
				parameterB);
		}
		
		if (parameterC >= -32767 
			&& parameterC <= 32767)
		{
			context
				.GetTransform()
				.ApplyC(
				parameterC);
		}
		
		// Index 0 is accepted and an index equal to the palette length is rejected, so with 4
		// entries only 0 to 3 are set.
		if (indexI > - 1 
			&& indexI 
			< 
			context
				.GetTransform()
				.GetPalette()
				.GetEntries().Length)
		{
			context
				.GetTransform()
				.SetPrimaryIndex(
				indexI);
		}
		
		if (indexS > - 1 
			&& indexS 
			< 
			context
				.GetTransform()
				.GetPalette()
				.GetEntries().Length)
		{
			context
				.GetTransform()
				.SetSecondaryIndex(
				indexS);
		}
    }
    
    #endregion
    #region Other Non-Public Members
    
    private void ApplyParameter(
    	char letter, 
    	StringBuilder buffer)
    {
		// A letter with no digits before it, as in "aa", leaves its field unchanged.
		if (buffer.Length 
			== 0)
		{
			return;
		}
		
		if (letter 
			== 'A' 
			|| letter 
			== 'a')
		{
			parameterA = float
				.Parse(buffer.ToString(), 
					NumberFormatterBase.ParseFormat);
			
			return;
		}
		
		if (letter 
			== 'B' 
			|| letter 
			== 'b')
		{
			parameterB = float
				.Parse(buffer.ToString(), 
					NumberFormatterBase.ParseFormat);
			
			return;
		}
		
		if (letter 
			== 'C' 
			|| letter 
			== 'c')
		{
			parameterC = float
				.Parse(buffer.ToString(), 
					NumberFormatterBase.ParseFormat);
			
			return;
		}
		
		if (letter 
			== 'I' 
			|| letter 
			== 'i')
		{
			// Indexes use int.Parse, so text such as "2.5i" throws rather than truncating.
			indexI = int
				.Parse(buffer.ToString());
			
			return;
		}
		
		if (letter 
			== 'S' 
			|| letter 
			== 's')
		{
			indexS = int
				.Parse(buffer.ToString());
		}
    }
    
    public override string ToString()
    {
		// Output is the label, then the key text, then each set value followed by its lowercase
		// letter, in the order a, b, c, i, s.
		var builder = new StringBuilder(DefaultLabel);
		
		builder.Append(StringDecoder2.GetString(1581198430));
		
		if (parameterA !=
			-32768f)
		{
			builder.Append(
				FormatNumber(
					parameterA, 
					NumberFormatterBase.FourDigitFormat));
			
			builder.Append(
				'a');
		}
		
		if (parameterB !=
			-32768f)
		{
			builder.Append(
				FormatNumber(
					parameterB, 
					NumberFormatterBase.FourDigitFormat));
			
			builder.Append(
				'b');
		}
		
		if (parameterC !=
			-32768f)
		{
			builder.Append(
				FormatNumber(
					parameterC, 
					NumberFormatterBase.FourDigitFormat));
			
			builder.Append(
				'c');
		}
		
		if (indexI != 
			- 1)
		{
			builder.Append(indexI);
			
			builder.Append('i');
		}
		
		if (indexS != 
			- 1)
		{
			builder.Append(indexS);
			
			builder.Append('s');
		}
		
		// The final character is uppercased, so when indexI 2 is the last set field the text ends
		// in "2I"; ParseValue accepts either letter case.
		var last = builder[builder.Length - 1];
		
		builder.Replace(
			last,
			Char.ToUpper(last),
			builder.Length - 1,
			1);
		
		return builder.ToString();
    }
    #endregion
}
