/*
 * Steps through a text run one character per call, adding an extra offset after one chosen
 * character. It works in two roles. With text null, the instance is the operator: it reads a
 * string, a target character and two offsets, builds a transform from the text style and current
 * point, and pushes a new iterating instance onto the value stack. That iterating instance handles
 * one character per Process call and returns false until the run ends.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TransformedStroke : TextRun5
{
	private int targetChar;

	private double extraX;

	private double extraY;

	public TransformedStroke(string content, int targetCharacter, double extraOffsetX, double extraOffsetY, double scaleX, double scaleY, int runMode, TextRunBuilder2 builder)
		: base(content, scaleX, scaleY, runMode, builder)
	{
		// Starts before the first character, so the first Process call skips the translation and
		// goes to character 0.
		charIndex = -1;
		targetChar = targetCharacter;
		extraX = extraOffsetX;
		extraY = extraOffsetY;
	}

	public TransformedStroke(SerializationInfo info, StreamingContext context)
	{
		text = (string)info.GetValue(StringDecoder2.GetString(1580669769), typeof(string));
		charIndex = (int)info.GetValue(StringDecoder2.GetString(1580710985), typeof(int));
		targetChar = (int)info.GetValue(StringDecoder2.GetString(1580233003), typeof(int));
		extraX = (double)info.GetValue(StringDecoder2.GetString(1580377695), typeof(double));
		extraY = (double)info.GetValue(StringDecoder2.GetString(1580630770), typeof(double));
		eylo = (double)info.GetValue(StringDecoder2.GetString(1580455552), typeof(double));
		offsetY = (double)info.GetValue(StringDecoder2.GetString(1580455579), typeof(double));
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue(StringDecoder2.GetString(1580669769), text, typeof(string));
		info.AddValue(StringDecoder2.GetString(1580710985), charIndex, typeof(int));
		info.AddValue(StringDecoder2.GetString(1580233003), targetChar, typeof(int));
		info.AddValue(StringDecoder2.GetString(1580377695), extraX, typeof(double));
		info.AddValue(StringDecoder2.GetString(1580630770), extraY, typeof(double));
		info.AddValue(StringDecoder2.GetString(1580455552), eylo, typeof(double));
		info.AddValue(StringDecoder2.GetString(1580455579), offsetY, typeof(double));
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232518);
	}

	public override bool Process(ExecutionContext context)
	{
		DrawingState state = context.GetCurrentScope();
		if (text == null)
		{
			if (!context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(IntegerValue6), typeof(TextSegment2)))
			{
				ProtocolMessage.SendError(context, new NameOnlyHandler());
				return true;
			}
			PointF? pointF = state.__n9a79d474cbc19fa98ee1ecbe();
			if (!pointF.HasValue)
			{
				ProtocolMessage.SendError(context, new BlankStringRule());
				return true;
			}
			float a = pointF.Value.X;
			float a2 = pointF.Value.Y;
			string runText = context.PeekAbei().ToText();
			int arg = context.PeekSsp().GetIntValue();
			// The first double taken becomes extraY and the second becomes extraX, given the
			// argument order in the constructor call below.
			double arg2 = context.PeekDnh().ToDouble();
			double arg3 = context.PeekDnh().ToDouble();
			float[] array = state.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494))
				.__nbc30560522967fb574942741();
			// The first four style values form the linear part and the current point forms the
			// translation; Elements[0] and Elements[3] are kept as the X and Y scales.
			Matrix matrix = new Matrix(array[0], array[1], array[2], array[3], a, a2);
			double scaleX = matrix.Elements[0];
			double scaleY = matrix.Elements[3];
			int num = state.GetTextStyle().GetRevision();
			TextRunBuilder2 arg4 = null;
			if (num == 0)
			{
				arg4 = new TextRunBuilder2(a, a2, matrix);
			}
			context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
			((ObjectArrayList)context.GetValueStackView()).Append(new TransformedStroke(runText, arg, arg3, arg2, scaleX,
				scaleY, num, arg4));
			context.__n1a3a8c36f55346d7e59930bb();
			state.__nabce061c864cc142180ba4b9(matrix);
			return false;
		}
		// From the second call on, the cursor moves by the advance held in drwl, plus the extra
		// offsets when the character just processed equals targetChar.
		if (charIndex >= 0)
		{
			double num2 = drwl.dvca;
			double num3 = drwl.dvcb;
			if (text[charIndex] == targetChar)
			{
				num2 += extraX;
				num3 += extraY;
			}
			context.GetCurrentScope().Translate(num2, num3);
		}
		charIndex++;
		// Example for text of length 2: calls see charIndex -1, 0 and 1. The third call translates
		// after character 1, reaches 2 and ends the run.
		if (charIndex >= text.Length)
		{
			if (mode == 0 && drwm.GetRuns() != null)
			{
				drwm.FinishRun();
			}
			if (mode == 0 && drwm.GetRuns() != null && drwm.GetRuns().Count > 0)
			{
				DrawSegments(context, mode);
				drwm = null;
			}
			else
			{
				// Otherwise, the point before PopTimestamp is scaled by eylo and offsetY and
				// subtracted from the point after it: (4, 2) with scales 1 and 1 against (10, 10)
				// moves to (6, 8).
				PointF value = state.__n9a79d474cbc19fa98ee1ecbe().Value;
				context.PopTimestamp();
				PointF value2 = context.GetCurrentScope().__n9a79d474cbc19fa98ee1ecbe().Value;
				context.GetCurrentScope().__necadd9279643f3ae1051e6f0()
					.MoveTo((float)(value2.X - value.X * eylo),
						(float)(value2.Y - value.Y * offsetY));
			}
			return true;
		}
		int num4 = text[charIndex];
		ProcessOpcode(context, num4);
		return false;
	}
}
