/*
 * Parses a command string into an index, a ratio and a flag, then applies them to the kernel
 * settings in the generator's state. Accept creates those settings when absent, updates them when
 * present, and clears them when the command is not enabled. A value of -1 for the ratio or the
 * flag means that it was not given.
 */
using System;
using System.Text;

internal sealed class PatternSetCommand : NumberFormatterBase
{
	private int index;

	private float ratio = -1f;

	private int flag = -1;

	public PatternSetCommand()
	{
	}

	public override string GetKey()
	{
		return "column-span-and-column-ratios";
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int val)
	{
		index = val;
	}

	public float GetRatio()
	{
		return ratio;
	}

	public void SetRatio(float val)
	{
		ratio = val;
	}

	public int GetFlag()
	{
		return flag;
	}

	public void SetFlag(int val)
	{
		flag = val;
	}

	public override int Parse(string val)
	{
		// The first two characters are skipped, and the rest is split on ';'. Example: "xx3;0.5;1"
		// gives index 3, ratio 0.5 and flag 1. A string of two characters or fewer leaves every
		// field and IsEnabled unchanged. Any flag other than 0 or 1 throws ArgumentException, and
		// non-numeric tokens throw from the parse calls.
		if (val.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(val.Substring(2), ";");
			index = int.Parse(tokenizer.NextToken());
			if (tokenizer.HasNext())
			{
				ratio = float.Parse(tokenizer.NextToken(), NumberFormatterBase.Culture);
			}

			if (tokenizer.HasNext())
			{
				flag = int.Parse(tokenizer.NextToken());
				if (flag < 0 || flag > 1)
				{
					throw new ArgumentException();
				}
			}

			IsEnabled = true;
		}

		return 0;
	}

	public override void Accept(IGraphicsContext3 generator)
	{
		if (!IsEnabled)
		{
			generator.GetState().SetKernel(null);
			return;
		}

		if (generator.GetState().GetKernel() == null)
		{
			var val = new KernelSettings(index);
			generator.GetState().SetKernel(val);
		}
		else
		{
			generator.GetState().GetKernel().SetKind(index);
		}

		// Only a positive ratio changes the strength; 0 and the default -1 leave the kernel's
		// current strength in place.
		if (ratio > 0f)
		{
			generator.GetState().GetKernel().SetStrength(ratio);
		}

		if (flag > -1)
		{
			// Flag 0 sets smooth to true and flag 1 sets it to false.
			var smooth = flag == 0;
			generator.GetState().GetKernel().SetSmooth(smooth);
		}
	}

	public override string ToString()
	{
		var stringBuilder = new StringBuilder("column-span-and-column-ratios");
		if (IsEnabled)
		{
			stringBuilder.Append(index);
			if (ratio > -1f)
			{
				stringBuilder.Append(',');
				stringBuilder.Append(FormatNumber(ratio, null));
			}

			if (flag > -1)
			{
				stringBuilder.Append(',');
				stringBuilder.Append(flag);
			}
		}

		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
