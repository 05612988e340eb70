/*
 * Stores a parsed length under a property name on a document view, either replacing the current
 * value or adding to it; one specific name also updates the view's line width.
 */
using System;

internal sealed class LengthStyleApplier : IEventSink
{
	public void SetLength(string name, string value, IDocumentView view)
	{
		Guard3.NotNull(value, StringTable5.Lookup(-843776555));
		Guard3.NotNull(view, StringTable5.Lookup(-844726724));
		// Three characters is the minimum, which leaves at least one for the number after the
		// two-character unit that ParseLength may strip.
		if (value.Length < 3)
		{
			throw new ArgumentException(StringTable5.Lookup(-843776538));
		}

		float length = ParseLength(view, value);
		if (name == StringTable5.Lookup(-843640927))
		{
			view.LineWidth(length);
		}

		view.SetProperty(name, length);
	}

	public void AddLength(string name, string value, IDocumentView view)
	{
		Guard3.NotNull(value, StringTable5.Lookup(-843776623));
		Guard3.NotNull(view, StringTable5.Lookup(-844726724));
		if (value.Length < 3)
		{
			throw new ArgumentException(StringTable5.Lookup(-843776606));
		}

		float length = ParseLength(view, value);
		// The sum is built from the value read here and used for both the line width and the
		// stored property.
		float current = view.GetProperty(name);
		if (name == StringTable5.Lookup(-843640927))
		{
			view.LineWidth(current + length);
		}

		view.SetProperty(name, current + length);
	}

	private static float ParseLength(IDocumentView view, string value)
	{
		float result;
		try
		{
			result = TextUtils.ParseMeasure(value);
		}
		catch (ArgumentException)
		{
			// When ParseMeasure rejects the text, the last two characters are the unit and the
			// rest is the number, so a five-character value splits into three characters plus two.
			string unit = value.Substring(value.Length - 2);
			string number = value.Substring(0, value.Length - 2);
			float amount;
			try
			{
				amount = float.Parse(number);
			}
			catch (FormatException)
			{
				throw new ArgumentException(StringTable5.Lookup(-843776419));
			}

			if (StringTable5.Lookup(-844740187).Equals(unit))
			{
				result = amount * view.CurrentFont().MeasureText(
					StringTable5.Lookup(-844881987)).Width;
			}
			else if (StringTable5.Lookup(-844740180).Equals(unit))
			{
				result = amount * CharacterClassifier.GetMetrics(
						StringTable5.Lookup(-844726322),
						view.CurrentFont())
					.GetHeight();
			}
			else
			{
				throw new ArgumentException(StringTable5.Lookup(-843776495) + unit);
			}
		}

		return result;
	}
}
