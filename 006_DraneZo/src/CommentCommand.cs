/*
 * Interprets one comment command from a content stream by the markers its text holds, and updates
 * the render context. Apply first asks the context whether a prepass is running; if so,
 * ApplyPrepass records metadata and the stream positions of marked sections. Otherwise the main
 * pass resizes or reorients the drawing target, resets it, or moves the setup state. Three static
 * fields carry that state from one command to the next, and the parsing helpers read values after
 * the first colon of the comment.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CommentCommand : ibr
{
	/// <summary>
	/// The raw text; equality, hashing, cloning and GetText use it, while every marker test runs on
	/// ToString, which adds a prefix.
	/// </summary>
	protected internal string commentText;

	/// <summary>
	/// Static, so shared by every instance; once true, both box markers in the main pass are
	/// skipped until an opening marker clears it.
	/// </summary>
	protected internal static bool setupClosed;

	/// <summary>
	/// Counts setup markers since the last opening marker; the target is reset only while this is
	/// 0, so only the first marker in a run resets it.
	/// </summary>
	protected internal static int setupCount;

	/// <summary>
	/// Set when a setup marker resets the target; nothing in this class sets it back to false, so
	/// the marker that tests it resets the target at most once.
	/// </summary>
	protected internal static bool targetReset;

	/// <summary>
	/// Passes a fixed name and false to the base constructor; the text is kept unchanged.
	/// </summary>
	public CommentCommand(string text) : base(StringTable2.ezih(936448391), false)
	{
		commentText = text;
	}

	/// <summary>
	/// Markers are checked in a fixed order and the first match wins; Contains tests match anywhere
	/// in the prefixed text, while Equals tests need the exact text.
	/// </summary>
	public override bool __n13b69c48a7ae5822c04512d0(RenderContext2 context)
	{
		if (context.fbjd())
		{
			return ApplyPrepass(context);
		}
		string text = ToString();
		// Opening marker: clears the static setup state, and sets the context flag from whether
		// the text also holds a second marker, but only while the flag is still unset, so the
		// first opening marker fixes it.
		if (text.Contains(StringTable2.ezih(936607948)))
		{
			CommentCommand.setupClosed = false;
			CommentCommand.setupCount = 0;
			bool? flag = context.fbiv();
			if (flag != null)
			{
				return true;
			}
			context.fbiw(new bool?(text.Contains(StringTable2.ezih(936607961))));
			return true;
		}
		if (text.Equals(StringTable2.ezih(936604627)))
		{
			bool? flag = context.fbiv();
			if (flag != null)
			{
				bool? flag2 = context.fbiv();
				// With the flag true, the two calls on the context's other object run, the count
				// is cleared and false is returned; otherwise fbiy(true) is recorded.
				if (flag2 != null && flag2.GetValueOrDefault())
				{
					context.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
					context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(StringTable2.ezih(936612320));
					CommentCommand.setupCount = 0;
					return false;
				}
			}
			context.fbiy(true);
			return true;
		}
		if (text.Contains(StringTable2.ezih(936607958)))
		{
			// The trimmed value after the colon is compared with one fixed string; a match is
			// stored as is, and anything else is replaced by a fixed default.
			string value = ParseValue(commentText);
			if (value.Equals(StringTable2.ezih(936634959)))
			{
				context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f().__ne268751afb4e5f5b712fe1df()[StringTable2.ezih(936634668)] = value;
			}
			else
			{
				context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f().__ne268751afb4e5f5b712fe1df()[StringTable2.ezih(936634668)] = StringTable2.ezih(936635365);
			}
			return true;
		}
		if (text.Contains(StringTable2.ezih(936607994)))
		{
			// Four numbers are needed; if parsing fails, the result is null and the target is left
			// untouched.
			float[] values = ParseFloats(commentText, 4);
			if (values != null)
			{
				// The four floats form the linear part of a Matrix with zero translation; for
				// example, 1 0 0 1 gives the identity.
				Matrix value = new Matrix(values[0], values[1], values[2], values[3], 0f, 0f);
				context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f().__ne268751afb4e5f5b712fe1df()[StringTable2.ezih(936635040)] = value;
				// A matrix other than the identity clears the target's state as a size change
				// does: its flag is set false and any interaction state is dropped.
				if (!value.IsIdentity)
				{
					aaik target = context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f();
					target.__nac821960f624ed74ac8c08af(false);
					IInteractionState interaction = target as IInteractionState;
					if (interaction != null)
					{
						interaction.__n633475fcf8cdeaed425eddf8(null);
					}
				}
			}
			return true;
		}
		// First box marker: it acts only when gtyf passes, the context flag is true and setup is
		// still open, yet it claims the text in every case, so later branches never see it.
		if (text.Contains(StringTable2.ezih(936607879)) && context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f().gtyf())
		{
			bool? flag = context.fbiv();
			if (flag != null)
			{
				bool? flag3 = context.fbiv();
				if (flag3 != null && flag3.GetValueOrDefault() && !CommentCommand.setupClosed)
				{
					int[] box = ParseIntegers(commentText, 4);
					if (box != null)
					{
						// The box is read as x0 y0 x1 y1; for 10 20 110 70 the size is 100 by 50
						// and the origin is (10, 20). A zero width or height leaves the target
						// alone.
						int width = box[2] - box[0];
						int height = box[3] - box[1];
						if (width != 0 && height != 0)
						{
							aaik target = context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f();
							// Only a real change of size or origin resizes the target, stores the
							// origin and clears its state, so repeating the same box does nothing.
							if (HasSizeChanged(target, width, height, box[0], box[1]))
							{
								target.__n53d18e2158adf199bea55405(new System.Drawing.Size(width, height));
								// The origin is stored as (box[0], box[1]) here, as the other
								// box marker stores it.
								abfa.__n3fbb53d12c01de03d6f26091(target.__ne268751afb4e5f5b712fe1df(), StringTable2.ezih(936634654), new pt(box[0], box[1], 0, 0));
								target.__nac821960f624ed74ac8c08af(false);
								IInteractionState interaction = target as IInteractionState;
								if (interaction != null)
								{
									interaction.__n633475fcf8cdeaed425eddf8(null);
								}
							}
						}
					}
				}
			}
			return true;
		}
		// Second box marker: the same update as the first, without the check of the context flag.
		if (text.Contains(StringTable2.ezih(936607915)) && context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f().gtyf())
		{
			if (!CommentCommand.setupClosed)
			{
				int[] box = ParseIntegers(commentText, 4);
				if (box != null)
				{
					int width = box[2] - box[0];
					int height = box[3] - box[1];
					if (width != 0 && height != 0)
					{
						aaik target = context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f();
						if (HasSizeChanged(target, width, height, box[0], box[1]))
						{
							target.__n53d18e2158adf199bea55405(new System.Drawing.Size(width, height));
							abfa.__n3fbb53d12c01de03d6f26091(target.__ne268751afb4e5f5b712fe1df(), StringTable2.ezih(936634654), new pt(box[0], box[1], 0, 0));
							target.__nac821960f624ed74ac8c08af(false);
							IInteractionState interaction = target as IInteractionState;
							if (interaction != null)
							{
								interaction.__n633475fcf8cdeaed425eddf8(null);
							}
						}
					}
				}
			}
			return true;
		}
		// Closes setup; while no reset has happened, it resets the target on the first count and
		// then counts, but once targetReset is set it stops counting.
		if (text.Equals(StringTable2.ezih(936628741)))
		{
			if (!CommentCommand.targetReset)
			{
				if (CommentCommand.setupCount == 0)
				{
					ResetTarget(context);
					CommentCommand.targetReset = true;
				}
				CommentCommand.setupCount++;
			}
			CommentCommand.setupClosed = true;
			return true;
		}
		// Closes setup without touching the target or the count.
		if (text.Equals(StringTable2.ezih(936629033)))
		{
			CommentCommand.setupClosed = true;
			return true;
		}
		// Resets the target whenever the count is 0, whatever targetReset holds, then counts this
		// marker.
		if (text.Contains(StringTable2.ezih(936607923)))
		{
			if (CommentCommand.setupCount == 0)
			{
				ResetTarget(context);
				CommentCommand.targetReset = true;
			}
			CommentCommand.setupCount++;
			return true;
		}
		// Closes setup and also sets a flag on the context through fbja.
		if (text.Equals(StringTable2.ezih(936628915)))
		{
			CommentCommand.setupClosed = true;
			context.fbja(true);
			return true;
		}
		// Comments with no known marker are accepted and ignored.
		return true;
	}

	/// <summary>
	/// Calls the reset method when the target is an htj or a kwr; a null target or any other type
	/// is left as it is.
	/// </summary>
	private void ResetTarget(RenderContext2 context)
	{
		aaik target = context.__nbe1c1b86f41853dd978333d3().__na8449ab9f08d63c77791466f();
		if (target != null)
		{
			if (target is htj)
			{
				((htj)target).__n2251b84a4210f24fa3b2599e();
				return;
			}
			if (target is kwr)
			{
				((kwr)target).__n2251b84a4210f24fa3b2599e();
			}
		}
	}

	/// <summary>
	/// A missing origin counts as (0, 0), so a box starting at 0,0 with the same size as the target
	/// reports no change.
	/// </summary>
	private bool HasSizeChanged(aaik target, int width, int height, int x, int y)
	{
		pt origin = target.gtym(StringTable2.ezih(936634654));
		int originX = 0;
		int originY = 0;
		if (origin != null)
		{
			originX = origin.agcp;
			originY = origin.agcq;
		}
		return target.__n6d8eb855174ad229f9206304().Width != width || target.__n6d8eb855174ad229f9206304().Height != height || originX != x || originY != y;
	}

	/// <summary>
	/// Prepass: stores metadata on the info object from fbje, and stores through fbjc the positions
	/// that fbjg returns for marked sections. It returns false only in the same case as the main
	/// pass.
	/// </summary>
	private bool ApplyPrepass(RenderContext2 context)
	{
		yjt info = context.fbje();
		string text = ToString();
		if (text.Contains(StringTable2.ezih(936607948)))
		{
			CommentCommand.setupClosed = false;
			bool? flag = context.fbiv();
			if (flag == null)
			{
				context.fbiw(new bool?(text.Contains(StringTable2.ezih(936607961))));
			}
			// Only position [1] is kept here; setup is reopened, but unlike in the main pass the
			// count is not cleared.
			long[] positions = context.fbjg(text);
			context.fbjc().bufj(positions[1]);
		}
		else if (text.Contains(StringTable2.ezih(936607821)))
		{
			if (info.ghql() == null)
			{
				// The value starts two characters past the first colon, skipping the colon and one
				// space: for "Key: value" the colon is at 3, so the value starts at 5. Math.Min
				// keeps the start inside the string when the colon is the last character.
				string value = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
				info.ghqm(value);
			}
		}
		else if (text.Contains(StringTable2.ezih(936607837)))
		{
			if (info.ghqn() == null)
			{
				string value2 = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
				info.ghqo(value2);
			}
		}
		else if (text.Contains(StringTable2.ezih(936607840)))
		{
			if (info.ghqp() == null)
			{
				string value3 = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
				info.ghqq(value3);
			}
		}
		else if (!text.Contains(StringTable2.ezih(936607958)) && !text.Contains(StringTable2.ezih(936607994)))
		{
			// This chain is reached only when the text holds neither the value marker nor the
			// matrix marker, both of which the prepass leaves to the main pass.
			if (text.Contains(StringTable2.ezih(936607858)))
			{
				// Only the first number is kept, with 0 meaning unset. Text that is not numeric
				// is skipped.
				if (info.ghqr() == 0)
				{
					int number;
					if (int.TryParse(text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length)), out number))
					{
						info.ghqs(number);
					}
				}
			}
			else if (text.Contains(StringTable2.ezih(936607748)))
			{
				// Unlike the text fields above, this value is stored every time, so the last such
				// comment wins.
				string value4 = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
				context.fbje().ghqw(value4);
			}
			else if (text.Contains(StringTable2.ezih(936607879)))
			{
				// Stores the parsed box (null on failure), both positions of the section, and an
				// oiv entry named after the marker.
				int[] box = ParseIntegers(commentText, 4);
				info.ghqy(box);
				long[] positions2 = context.fbjg(text);
				context.fbjc().buex(positions2[0]);
				context.fbjc().buez(positions2[1]);
				context.fbjc().bufl(new oiv(StringTable2.ezih(936607879), positions2[0], positions2[1]));
			}
			else if (!text.Contains(StringTable2.ezih(936607915)))
			{
				// Everything below runs only when the text lacks the second box marker, which gets
				// no prepass work.
				if (text.Contains(StringTable2.ezih(936607785)))
				{
					// The same recording as for the box, but with floats and two other position
					// slots.
					float[] values = ParseFloats(commentText, 4);
					info.ghra(values);
					long[] positions3 = context.fbjg(text);
					context.fbjc().bufb(positions3[0]);
					context.fbjc().bufd(positions3[1]);
					context.fbjc().bufl(new oiv(StringTable2.ezih(936607785), positions3[0], positions3[1]));
				}
				else if (text.Contains(StringTable2.ezih(936607792)))
				{
					float[] values2 = ParseFloats(commentText, 4);
					info.ghrc(values2);
					long[] positions4 = context.fbjg(text);
					context.fbjc().buff(positions4[0]);
					context.fbjc().bufh(positions4[1]);
					context.fbjc().bufl(new oiv(StringTable2.ezih(936607792), positions4[0], positions4[1]));
				}
				else if (text.Equals(StringTable2.ezih(936628970)))
				{
					// Each exact-match marker below stores one or both of its positions in its own
					// slot on the fbjc object.
					long[] positions5 = context.fbjg(text);
					context.fbjc().budn(positions5[0]);
					context.fbjc().budp(positions5[1]);
				}
				else if (text.Equals(StringTable2.ezih(936628848)))
				{
					long[] positions6 = context.fbjg(text);
					context.fbjc().budr(positions6[1]);
				}
				else if (text.Equals(StringTable2.ezih(936629018)))
				{
					long[] positions7 = context.fbjg(text);
					context.fbjc().budt(positions7[0]);
					context.fbjc().budv(positions7[1]);
				}
				else if (text.Equals(StringTable2.ezih(936629033)))
				{
					long[] positions8 = context.fbjg(text);
					context.fbjc().budx(positions8[0]);
					context.fbjc().budz(positions8[1]);
				}
				else if (text.Contains(StringTable2.ezih(936608192)))
				{
					long[] positions9 = context.fbjg(text);
					context.fbjc().buet(positions9[0]);
				}
				else if (text.Contains(StringTable2.ezih(936608230)))
				{
					long[] positions10 = context.fbjg(text);
					context.fbjc().buev(positions10[1]);
				}
				else if (text.Equals(StringTable2.ezih(936608134)))
				{
					long[] positions11 = context.fbjg(text);
					context.fbjc().buep(positions11[0]);
				}
				else if (text.Equals(StringTable2.ezih(936608168)))
				{
					long[] positions12 = context.fbjg(text);
					context.fbjc().buer(positions12[1]);
				}
				else if (text.Equals(StringTable2.ezih(936629478)))
				{
					long[] positions13 = context.fbjg(text);
					context.fbjc().bueb(positions13[1]);
				}
				else if (text.Equals(StringTable2.ezih(936628915)))
				{
					// Closes setup, as the main pass does for this marker, then stores the first
					// position.
					CommentCommand.setupClosed = true;
					long[] positions14 = context.fbjg(text);
					context.fbjc().bueh(positions14[0]);
				}
				else if (text.Equals(StringTable2.ezih(936604627)))
				{
					long[] positions15 = context.fbjg(text);
					context.fbjc().buej(positions15[0]);
					// Mirrors the main pass: when the context flag is true, the same two calls run
					// and the prepass returns false.
					bool? flag = context.fbiv();
					if (flag != null)
					{
						bool? flag2 = context.fbiv();
						if (flag2 != null && flag2.GetValueOrDefault())
						{
							context.__nd873d2c00185c8963bf715b1().__n1f58c68a9b01a6608647b039();
							context.__nd873d2c00185c8963bf715b1().__n3571f72049776f893f95dcc1(StringTable2.ezih(936612320));
							return false;
						}
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the trimmed text after the first colon, or the whole trimmed comment when there is
	/// no colon; a null comment makes the catch return null.
	/// </summary>
	private string ParseValue(string comment)
	{
		try
		{
			string text = comment.Trim().Substring(comment.Trim().IndexOf(':') + 1).Trim();
			return text;
		}
		catch (Exception)
		{
			string result = null;
			return result;
		}
	}

	/// <summary>
	/// Reads up to count integers after the first colon, and missing ones stay 0. The split keeps
	/// any extra tokens in the last slot, so five numbers make "4 5" in slot four, which fails to
	/// parse and returns null, as any non-numeric token does.
	/// </summary>
	private int[] ParseIntegers(string comment, int count)
	{
		int[] result = new int[count];
		try
		{
			string[] parts = comment.Trim().Substring(comment.Trim().IndexOf(':') + 1).Split(new char[]
			{
				' '
			}, count, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				result[i] = Convert.ToInt32(parts[i]);
			}
		}
		catch (Exception)
		{
			return null;
		}
		return result;
	}

	/// <summary>
	/// Same rules as ParseIntegers, with each float read through the format provider hht.catm.
	/// </summary>
	private float[] ParseFloats(string comment, int count)
	{
		float[] result = new float[count];
		try
		{
			string[] parts = comment.Trim().Substring(comment.Trim().IndexOf(':') + 1).Split(new char[]
			{
				' '
			}, count, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				result[i] = Convert.ToSingle(parts[i], hht.catm);
			}
		}
		catch (Exception)
		{
			return null;
		}
		return result;
	}

	public override string __n06a2019e790ba94e00a6c61c()
	{
		return StringTable2.ezih(936608188);
	}

	public string GetText()
	{
		return commentText;
	}

	public override int GetHashCode()
	{
		return commentText.GetHashCode();
	}

	/// <summary>
	/// Two commands are equal when both are CommentCommand with the same text, which agrees with
	/// GetHashCode.
	/// </summary>
	public override bool Equals(object other)
	{
		if (other is CommentCommand)
		{
			return commentText == ((CommentCommand)other).commentText;
		}
		return false;
	}

	/// <summary>
	/// Makes a new command with the same text, so the copy equals the original.
	/// </summary>
	public override object Clone()
	{
		return new CommentCommand(commentText);
	}

	public override string __n732855ca85de8d3462764d28()
	{
		return commentText;
	}

	/// <summary>
	/// Prefixes the text with a fixed string; Apply and ApplyPrepass test markers on this result,
	/// not on the raw text.
	/// </summary>
	public override string ToString()
	{
		return StringTable2.ezih(936667323) + commentText;
	}
}
