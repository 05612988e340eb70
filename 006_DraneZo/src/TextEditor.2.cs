/*
 * Edits, re-encodes and measures the text held by one text-showing operator. EditText prepares the
 * text in a TextEditState and either keeps the operand from fjwr or picks a font through saj. It
 * switches fonts with fjup only on a change, then rewrites the operands with fjwo and finishes
 * with fjxb. Every rewrite keeps one operand layout: for SetSpacingMoveToNextLineShowText two
 * carried-over operands precede the text, otherwise the text stands alone. PrepareRange readies
 * per-character data that both measuring methods sum.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class TextEditor : TextOperatorBase
{
	public override void EditText(TextFragment tm)
	{
		this.EditText(tm, new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default));
	}

	public override void EditText(TextFragment tm, DraneZo.Text.TextEditOptions options)
	{
		if (options == null)
		{
			options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
		}

		var rect = Rectangle.Empty;
		if (options.ToAttemptGetUnderlineFromSource)
		{
			// The underline lookup runs only when fjxz is false. A found rect sets fjtu, which
			// later triggers fjvm(true) and reapplies that rect.
			if (!this.fjxz() && this.fjxu(out rect))
			{
				this.fjtu = true;
			}
		}

		TextShowOperand tf = null;
		var text = new TextEditState();
		text.cdbc(tm.emzw, options.LanguageTransformationBehavior);
		if (options.LanguageTransformationBehavior == DraneZo.Text.TextEditOptions.LanguageTransformation.None)
		{
			text.cdbd(tm.emzw);
		}

		// A font search runs in two cases. If the current font passes cxec but not cxdx, fjwr is
		// skipped and tf comes from saj. Otherwise it runs when fjwr fails for the prepared text.
		if (this.fjsq.cdza().cxec() && !this.fjsq.cdza().cxdx() || !this.fjwr(new TextFragment(text.cdbb(), tm.emzx), iik.UseStandardFont, out tf))
		{
			FontContext item = null;
			var fontKey = string.Empty;
			var font = this.fjsq.cdza() as ResourceFontState;
			if (font != null)
			{
				// This path applies to a resource font that passes fdtw when dzle rejects the
				// fragment text. A standard font matching the text is tried first; if none is
				// found, emro searches with new emw(true).
				if (font.fdtw() && !ppp.dzle(font.agaa() as ddc, tm.emzw))
				{
					var standardFont = ppp.dzlf(text.cdbb());
					if (standardFont != null)
					{
						saj.emrn(new iii[] { new ezj(standardFont.FontName) }, text.cdbb(), this.fjsn, iik.UseStandardFont, true, true, out tf, out item, out fontKey);
					}
					else
					{
						saj.emro(this.ayxw(), text.cdbb(), this.fjsn, iik.UseStandardFont, true, true, new emw(true), out tf, out item, out fontKey);
					}
				}
			}

			if (item == null)
			{
				var behavior = iik.UseStandardFont;
				if (options != null)
				{
					behavior = (iik)options.NoCharacterBehavior;
				}

				saj.emrn(this.ayxw(), text.cdbb(), this.fjsn, behavior, true, true, out tf, out item, out fontKey);
			}

			// With ThrowException requested, the edit fails before any font switch if the chosen
			// font's cxee differs from the current font's.
			if (options.NoCharacterBehavior == DraneZo.Text.TextEditOptions.NoCharacterAction.ThrowException && this.fjsq.cdza().cxee() != item.cxee())
			{
				throw new System.InvalidOperationException(fjyh(this.fjsq.cdza(), item, tm.emzw));
			}

			if (this.fjsq.cdza() != item)
			{
				this.fjup(item, fontKey);
			}
		}

		if (this.fjsi.ccea is SetSpacingMoveToNextLineShowText)
		{
			this.fjwo(new List<OperatorOperand> { (OperatorOperand)this.fjsi.ccea.fris()[0].abcg(), (OperatorOperand)this.fjsi.ccea.fris()[1].abcg(), tf }, 0.0);
		}
		else
		{
			this.fjwo(new List<OperatorOperand> { tf }, 0.0);
		}

		// fjtu may already be true before this call; rect is reapplied only when this call's own
		// lookup found one.
		if (this.fjtu)
		{
			this.fjvm(true);
			if (!rect.IsEmpty)
			{
				this.fjxy(rect);
			}
		}

		this.fjxb();
	}

	public override void ShowTextWithState(TextShowOperand operand)
	{
		if (this.fjsi.ccea is SetSpacingMoveToNextLineShowText)
		{
			this.fjwo(new List<OperatorOperand> { (OperatorOperand)this.fjsi.ccea.fris()[0].abcg(), (OperatorOperand)this.fjsi.ccea.fris()[1].abcg(), operand }, 0.0);
		}
		else
		{
			this.fjwo(new List<OperatorOperand> { operand }, 0.0);
		}
	}

	protected override void ApplyFontOperator()
	{
		var v = string.Empty;
		if (this.fjsi.ccea.fris().aljc() > 0)
		{
			OperatorOperand operand;
			if (this.fjsi.ccea is SetSpacingMoveToNextLineShowText)
			{
				operand = (OperatorOperand)this.fjsi.ccea.fris()[2].abcg();
			}
			else
			{
				operand = (OperatorOperand)this.fjsi.ccea.fris()[0].abcg();
			}

			// Operands passing asfq go through fjwp; all others are read with ToString at the same
			// index, 2 or 0.
			if (operand.asfq())
			{
				v = this.fjwp(operand.asfy());
			}
			else
			{
				v = ((TextOperand)this.fjsi.ccea.fris()[this.fjsi.ccea is SetSpacingMoveToNextLineShowText ? 2 : 0]).ToString();
			}
		}

		if (this.fjtg == null)
		{
			this.fjud().cdbd(v);
		}
		else
		{
			this.fjxl(this.fjtg, v);
		}
	}

	protected override List<OperatorOperand> GetOperatorsRange(int startPos, int endPos)
	{
		// endPos is inclusive, so 2 and 4 take three characters. An endPos below startPos gives an
		// empty string, and a range past the text end throws ArgumentOutOfRangeException.
		return this.CreateOperators(this.fjud().cdbb().Substring(startPos, endPos >= startPos ? endPos - startPos + 1 : 0));
	}

	protected override List<OperatorOperand> CreateOperators(string text)
	{
		return new List<OperatorOperand> { this.fjwq(text) };
	}

	protected override Operator CreateFontOperator()
	{
		return Operator.friw(-1, new mim());
	}

	internal override void ApplyCharacterSpacing()
	{
		if (System.Math.Abs(this.fjsq.cdzw()) < 0.01)
		{
			return;
		}

		var str = this.fjud().cdba();
		// The finally block pairs ccbx with ccby, including on the early return when there are
		// fewer than two words. Text without a space, or with one only at its end, yields fewer
		// than two chunks.
		this.fjsm.ccbx();
		try
		{
			var words = this.SplitWords(str, ' ');
			if (words.Count < 2)
			{
				return;
			}

			// The first word replaces the text in place. Each later word inserts two operators at
			// i, one built from cap(value, 0.0) and one holding its text, so three words insert
			// four operators.
			int i = this.fjsi.cced(), j;
			for (j = 0; j < words.Count; ++j)
			{
				if (j == 0)
				{
					this.ShowTextWithState(this.fjwq(words[j].Value));
				}
				else
				{
					// value is the gap between chunk start keys divided by cnre; for example, keys
					// 0 and 500 with cnre 1000 give 0.5. cdzw is added only when fjxa accepts the
					// first operand.
					var value = words[j].Key - words[j - 1].Key;
					value /= this.fjsq.cdzo().cnre();
					if (this.fjsi.ccea.apif()[0].abcg() is TextShowOperand k && this.fjxa(k as adn))
					{
						value += this.fjsq.cdzw();
					}

					this.fjsm.cccc(i, Operator.friw(new cap(value, 0.0)));
					++i;
					var word = words[j].Value;
					this.fjsm.cccc(i, Operator.friw(new mim(this.fjwq(word))));
					++i;
				}
			}
		}
		finally
		{
			this.fjsm.ccby();
		}
	}

	internal override bool GetOperatorIndex(out int index)
	{
		index = int.MaxValue;
		return false;
	}

	internal override TextOperatorBase GetSubOperator(int index)
	{
		return null;
	}

	private List<KeyValuePair<double, string>> SplitWords(string str, char separator)
	{
		var ret = new List<KeyValuePair<double, string>>();
		if (str.IndexOf(separator) < 0)
		{
			return ret;
		}

		// Chunks keep their trailing separator. The first key is 0.0, and each later key is
		// fjws(0, index, true) at the previous separator, so "ab cd" gives (0.0, "ab ") and
		// (fjws(0, 2, true), "cd").
		var start = 0.0;
		var sb = new System.Text.StringBuilder();
		for (var index = 0; index < str.Length; ++index)
		{
			var f = str[index];
			sb.Append(f);
			if (f == separator)
			{
				var kvp = new KeyValuePair<double, string>(start, sb.ToString());
				ret.Add(kvp);
				start = this.fjws(0, index, true);
				sb = new System.Text.StringBuilder();
			}
		}

		if (!string.IsNullOrEmpty(sb.ToString()))
		{
			var kvp = new KeyValuePair<double, string>(start, sb.ToString());
			ret.Add(kvp);
		}

		return ret;
	}

	private void PrepareRange(int startPos, int endPos, bool includeEndSpace, out int mostLeft, out int mostRight)
	{
		this.fjwu(includeEndSpace).alir(this.fjud().cdba(), this.fjug().cdza(), this.fjug().cdzc());
		mostLeft = startPos;
		mostRight = endPos;
		// int.MinValue and int.MaxValue stand for open ends, so on "abc" they resolve to 0 and 2.
		if (mostLeft == int.MinValue)
		{
			mostLeft = 0;
		}

		if (mostRight == int.MaxValue)
		{
			mostRight = this.fjud().cdba().Length - 1;
		}

		if (this.fjwu(includeEndSpace).aliu(mostLeft, mostRight))
		{
			return;
		}

		var substrStart = 0;
		int k;
		OperatorOperand v;

		// Text operands share substrStart by ref through fjwt. Spacing of at least 0.001 at
		// operand 0 or 1, the positions carried over from SetSpacingMoveToNextLineShowText, goes
		// to cdzx or cdyr.
		for (k = 0; k < this.fjsi.ccea.fris().aljc(); ++k)
		{
			v = (OperatorOperand)this.fjsi.ccea.fris()[k].abcg();
			if (v.asfq())
			{
				var getSub = v.asfy();
				getSub.adsu(this.fjsq.cdza().bmez());
				this.fjwt(getSub, ref substrStart, mostLeft, mostRight, includeEndSpace);
			}
			else if (v.asfv())
			{
				var spacing = v.abdh().basi();
				if (System.Math.Abs(spacing) < 0.001)
				{
					continue;
				}

				if (k == 0)
				{
					this.fjsq.cdzx((float)spacing);
				}
				else if (k == 1)
				{
					this.fjsq.cdyr((float)spacing);
				}
			}
		}
	}

	internal override double MeasureTextWidth(int startPos, int endPos, bool includeEndSpace)
	{
		if (this.fjud().cdba().Length == 0)
		{
			return 0;
		}

		this.PrepareRange(startPos, endPos, includeEndSpace, out var ml, out var mr);
		double substrWidth = 0.0, spaceWidth = 0.0;
		// Each character adds aliw; alix is left out only for the character at endPos when
		// includeEndSpace is false.
		for (var i = ml; i <= mr; ++i)
		{
			var oci = this.fjwu(includeEndSpace).alis(i);
			substrWidth += oci.aliw;
			if (i != endPos || includeEndSpace)
			{
				spaceWidth += oci.alix;
			}
		}

		return substrWidth + spaceWidth;
	}

	internal override double MeasureTextWidthDetailed(int startPos, int endPos, bool includeEndSpace, out double substrWidth, out double spaceWidth, out int charactersNumberWithSpace)
	{
		substrWidth = 0.0;
		spaceWidth = 0.0;
		charactersNumberWithSpace = 0;

		if (this.fjud().cdba().Length == 0)
		{
			return 0;
		}

		this.PrepareRange(startPos, endPos, includeEndSpace, out var ml, out var mr);
		var startWidth = 0.0;
		var endWidth = 0.0;

		for (var i = ml; i <= mr; ++i)
		{
			var oci = this.fjwu(includeEndSpace).alis(i);
			startWidth += oci.aliw;

			if (i != endPos || includeEndSpace)
			{
				endWidth += oci.alix;
				// Only included characters with a positive alix are counted.
				if (oci.alix > 0.0)
				{
					++charactersNumberWithSpace;
				}
			}
		}

		var calculatedWidth = startWidth + endWidth;

		substrWidth = startWidth;
		spaceWidth = endWidth;

		return calculatedWidth;
	}
}
