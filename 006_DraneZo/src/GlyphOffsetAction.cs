/*
 * Runs a text operator that draws each character of a string and then shifts the canvas by that
 * character's offset. The first call checks the operands and builds a text matrix from the font
 * matrix and the current point. It then swaps itself on the execution stack for an instance that
 * holds the string, the offsets and the builder. Each later call applies the previous offset and
 * dispatches the next character. It returns true once all characters are done.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;


[Serializable]
internal sealed class GlyphOffsetAction : TextSegment4, ISerializable
{
	/// <summary>
	/// Per-character offsets in font units, read in step with the glyph codes.
	/// </summary>
	private float[] scales;
	public GlyphOffsetAction(string operand, float[] scl, int ind, TextRunBuilder2 builder) : base(operand, 1.0, 1.0, ind, builder)
	{
		this.scales = scl;
		// Starting at -1 means the first step draws without moving. For "ab" with offsets 3 and 4,
		// the steps draw a, then move 3 and draw b, then move 4 and finish.
		this.index = -1;
	}
	public GlyphOffsetAction(SerializationInfo info, StreamingContext context)
	{
		this.glyphCodes = (string)info.GetValue("_strKey", typeof(string));
		this.index = (int)info.GetValue("_ind", typeof(int));
		this.scales = (float[])info.GetValue("_scale", typeof(float[]));
	}
	public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
		// Keys must match those read by the serialization constructor; the builder and mode are
		// not stored.
		info.AddValue("_strKey", this.glyphCodes, typeof(string));
		info.AddValue("_ind", this.index, typeof(int));
		info.AddValue("_scale", this.scales, typeof(float[]));
	}
	public override string GetKind()
	{
		return "dashpathto_k6a";
	}
	public override bool ThrowUnsupported(EvalStack elt)
	{
		CanvasState2 gs = elt.GetCanvasState();
		float[] matrixValues;
		double[] matrixEntries;
		float scaleDash, xOff, yOff;
		float[] dashArr;
		string strKey;
		Matrix textMatrix;
		int fontType;
		TextRunBuilder2 runBuilder;
		System.Drawing.PointF point;
		int code;
		if(this.glyphCodes == null)
		{
			if(elt.MatchesTypes(typeof(TextSegment6), typeof(ValueList3)))
			{
				var str = gs.GetCurrentPoint();
				if(str == null)
				{
					DocumentItem.ReportError(elt, new PlaceholderOperator());
					return true;
				}
				point = (System.Drawing.PointF)str;
				xOff = (float)point.X;
				point = (System.Drawing.PointF)str;
				yOff = (float)point.Y;
				dashArr = elt.PeekAsOperation().ToFloatArray();
				strKey = elt.PeekAsArrayRef().GetString();
				// Every character needs an offset, so a string longer than the array is an error.
				if(strKey.Length > dashArr.Length)
				{
					DocumentItem.ReportError(elt, new DisplayNameProvider());
					return true;
				}
				matrixValues = gs.GetCurrentFont().GetEntry("_mtx").ToFloatArray();
				textMatrix = new Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], xOff, yOff);
				fontType = gs.GetCurrentFont().GetFontType();
				runBuilder = null;
				if(fontType == 0)
				{
					runBuilder = new TextRunBuilder2(xOff, yOff, textMatrix);
				}
				elt.GetExecutionStack().Pop();
				((ObjectList)elt.GetExecutionStack()).Push(new GlyphOffsetAction(strKey, dashArr, fontType, runBuilder));
				elt.PushDefaultTimestamp();
				gs.ApplyMatrix(textMatrix);
				return false;
			}
			else if(elt.MatchesTypes(typeof(TextSegment6), typeof(TextSegment6)))
			{
				DocumentItem.ReportError(elt, new FinalizeStep());
				return true;
			}
			DocumentItem.ReportError(elt, new UnsupportedError());
			return true;
		}
		if(this.index >= 0)
		{
			matrixEntries = gs.GetCurrentFont().GetEntry("_mtx").ToDoubleArray();
			// The offset is divided by font matrix entry 3; when that entry is zero, entry 1 is
			// used and the shift goes along x. An entry of 0.001 with offset 0.5 shifts 500.
			scaleDash = (float)(1 / matrixEntries[3]);
			if(matrixEntries[3] == 0)
			{
				scaleDash = (float)(1 / matrixEntries[1]);
				elt.GetCanvasState().Translate(this.scales[this.index] * scaleDash, 0);
			}
			else
			{
				elt.GetCanvasState().Translate(0, this.scales[this.index] * scaleDash);
			}
		}
		this.index++;
		if(this.index >= this.glyphCodes.Length)
		{
			if(this.mode == 0 && this.runBuilder.GetRuns() != null)
			{
				this.runBuilder.Finish();
				this.RenderLines(elt, this.mode);
				this.runBuilder = null;
			}
			else
			{
				elt.PopNode();
			}
			return true;
		}
		code = this.glyphCodes[this.index];
		this.DispatchCode(elt, code);
		return false;
	}
}
