/*
 * The file defines several small command, setting and stream types. ImageCommand applies one text
 * command to an EvalStack. When the stack's C flag is set, it records font names, metric arrays
 * and section offsets into the stack's buffer and environment. Otherwise it updates the current
 * drawing element's properties, size, origin and transform. The static fields IsSuspended,
 * BeginCount and IsInitialized are shared by every ImageCommand, so the order in which commands
 * run decides whether bounds are applied and whether the renderer is reset. The two float settings
 * parse a number out of setting text and apply it to a render context, and SegmentStream forwards
 * every call to a base stream while tracking its own logical position and end.
 */
using System;

using System.IO;

using System.Xml;

using System.Drawing.Drawing2D;

using System.Text;

using System.Drawing;

using System.Collections.Generic;

using System.Runtime.CompilerServices;

	/// <summary>
	/// Instances compare and hash by CommandText alone. ProcessCommand matches keys against
	/// ToString, which is CommandText with a looked-up prefix, while the parse helpers read
	/// CommandText itself.
	/// </summary>
	internal sealed class ImageCommand : CommandBase
	{
		protected internal string CommandText;

		/// <summary>
		/// Shared by all instances. While true, both bounds branches of ProcessCommand do nothing.
		/// It is cleared only by the first branch of each process method.
		/// </summary>
		protected internal static bool IsSuspended;

		/// <summary>
		/// Counts begin commands. The renderer is reset only when this is zero, so only the first
		/// of a run of begin commands resets it. The first branch of ProcessCommand sets it back to
		/// zero.
		/// </summary>
		protected internal static int BeginCount;

		/// <summary>
		/// Once set, the exact-match begin branch stops counting and resetting; no shown code
		/// clears it.
		/// </summary>
		protected internal static bool IsInitialized;

		public ImageCommand(string text)
			: base(StringTable5.Lookup(-844929750), false)
		{
			this.CommandText = text;
		}

		/// <summary>
		/// The if/else chain uses Contains for most keys, so text holding several keys is handled
		/// only by the earliest matching branch. The method returns false only from the branch that
		/// replaces the output stack; every other path returns true.
		/// </summary>
		public override bool ProcessCommand(EvalStack stack)
		{
			if (stack.GetFlagC())
			{
				return ProcessFontCommand(stack);
			}
			string text = ToString();
			if (text.Contains(StringTable5.Lookup(-845024145)))
			{
				IsSuspended = false;
				BeginCount = 0;
				if (text.Contains(StringTable5.Lookup(-845024140)))
				{
					// The optional flag is written only while it has no value, so the first
					// command that sets it wins.
					if (!stack.GetOptionalFlag().HasValue)
					{
						stack.SetOptionalFlag(true);
					}
				}
				else if (!stack.GetOptionalFlag().HasValue)
				{
					stack.SetOptionalFlag(false);
				}
			}
			else if (text.Equals(StringTable5.Lookup(-845084802)))
			{
				// With the optional flag true, the output stack is replaced by a single looked-up
				// entry, the begin count is reset, and processing stops by returning false.
				if (stack.GetOptionalFlag().HasValue && stack.GetOptionalFlag().Value)
				{
					stack.GetOutputStack().Clear();
					stack.GetOutputStack().Add(StringTable5.Lookup(-845028085));
					BeginCount = 0;
					return false;
				}
				stack.SetFlagA(true);
			}
			else if (text.Contains(StringTable5.Lookup(-845024135)))
			{
				// The property receives the parsed value only when it equals one specific string;
				// any other value is replaced by a fixed default.
				string value = ParseValue(this.CommandText);
				if (value.Equals(StringTable5.Lookup(-845046046)))
				{
					stack.GetRenderer().GetCurrentElement().GetProperties()[StringTable5.Lookup(-845046193)] = value;
				}
				else
				{
					stack.GetRenderer().GetCurrentElement().GetProperties()[StringTable5.Lookup(-845046193)] = StringTable5.Lookup(-845046008);
				}
			}
			else if (text.Contains(StringTable5.Lookup(-845024235)))
			{
				// A token that fails to parse makes ParseFloats return null, and then nothing
				// changes. The four values form the 2x2 part of a matrix with zero translation, so
				// "1 0 0 1" gives the identity and leaves the clip untouched.
				float[] values = ParseFloats(this.CommandText, 4);
				if (values != null)
				{
					Matrix matrix = new Matrix(values[0], values[1], values[2], values[3], 0f, 0f);
					stack.GetRenderer().GetCurrentElement().GetProperties()[StringTable5.Lookup(-845046069)] = matrix;
					// A non-identity transform ends the element's clip and, for border-aware
					// elements, starts a new run.
					if (!matrix.IsIdentity)
					{
						DrawingElement element = stack.GetRenderer().GetCurrentElement();
						element.EndClip(false);
						IBorderSettings border = (object)element as IBorderSettings;
						if (border != null)
						{
							border.StartRun((string)null);
						}
					}
				}
			}
			else if (text.Contains(StringTable5.Lookup(-845024214)) && stack.GetRenderer().GetCurrentElement().IsVisible())
			{
				// This branch acts only when the optional flag is true and processing is not
				// suspended. It stores the origin as (bounds[0], bounds[1]), as the branch below
				// does.
				if (stack.GetOptionalFlag().HasValue && stack.GetOptionalFlag().Value && !IsSuspended)
				{
					// Bounds are read as x1 y1 x2 y2; for example, "10 20 110 70" gives width 100
					// and height 50. Zero width or height is skipped, but negative sizes pass.
					int[] bounds = ParseInts(this.CommandText, 4);
					if (bounds != null)
					{
						int width = bounds[2] - bounds[0];
						int height = bounds[3] - bounds[1];
						if (width != 0 && height != 0)
						{
							DrawingElement element = stack.GetRenderer().GetCurrentElement();
							// Work is done only when size or origin differ from what is stored, so
							// repeating the same bounds does not end the clip or restart runs.
							if (HasBoundsChanged(element, width, height, bounds[0], bounds[1]))
							{
								element.SetDimensions(new Size(width, height));
								// The edges keep only the origin, with zero width and height;
								// HasBoundsChanged compares just X and Y from them.
								SettingsStore.StoreEdges(element.GetProperties(), StringTable5.Lookup(-845046351), new IntRect(bounds[0], bounds[1], 0, 0));
								element.EndClip(false);
								IBorderSettings border = (object)element as IBorderSettings;
								if (border != null)
								{
									border.StartRun((string)null);
								}
							}
						}
					}
				}
			}
			else if (text.Contains(StringTable5.Lookup(-845024058)) && stack.GetRenderer().GetCurrentElement().IsVisible())
			{
				// Unlike the branch above, this one does not require the optional flag, only that
				// processing is not suspended.
				if (!IsSuspended)
				{
					int[] bounds = ParseInts(this.CommandText, 4);
					if (bounds != null)
					{
						int width = bounds[2] - bounds[0];
						int height = bounds[3] - bounds[1];
						if (width != 0 && height != 0)
						{
							DrawingElement element = stack.GetRenderer().GetCurrentElement();
							if (HasBoundsChanged(element, width, height, bounds[0], bounds[1]))
							{
								element.SetDimensions(new Size(width, height));
								SettingsStore.StoreEdges(element.GetProperties(), StringTable5.Lookup(-845046351), new IntRect(bounds[0], bounds[1], 0, 0));
								element.EndClip(false);
								IBorderSettings border = (object)element as IBorderSettings;
								if (border != null)
								{
									border.StartRun((string)null);
								}
							}
						}
					}
				}
			}
			else if (text.Equals(StringTable5.Lookup(-845044056)))
			{
				// Before IsInitialized is set, this resets the renderer when the count is zero and
				// counts the command; afterwards it only suspends.
				if (!IsInitialized)
				{
					if (BeginCount == 0)
					{
						ResetRenderer(stack);
						IsInitialized = true;
					}
					BeginCount++;
				}
				IsSuspended = true;
			}
			else if (text.Equals(StringTable5.Lookup(-845045692)))
			{
				IsSuspended = true;
			}
			else if (text.Contains(StringTable5.Lookup(-845024034)))
			{
				// This begin branch ignores IsInitialized, so it keeps counting and resets the
				// renderer whenever the count is back to zero.
				if (BeginCount == 0)
				{
					ResetRenderer(stack);
					IsInitialized = true;
				}
				BeginCount++;
			}
			else if (text.Equals(StringTable5.Lookup(-845044002)))
			{
				IsSuspended = true;
				stack.SetFlagB(true);
			}
			return true;
		}

		/// <summary>
		/// Only the first matching element type is reset; a null element or any other type is left
		/// alone.
		/// </summary>
		private void ResetRenderer(EvalStack stack)
		{
			DrawingElement element = stack.GetRenderer().GetCurrentElement();
			if (element != null)
			{
				if ((object)element is ReportGraphicsContext)
				{
					((ReportGraphicsContext)(object)element).Reset();
					return;
				}
				if ((object)element is ImageRenderDevice)
				{
					((ImageRenderDevice)(object)element).Reset();
				}
			}
		}

		/// <summary>
		/// A missing stored edge counts as origin (0,0). For example, an element sized 100x50 with
		/// no edges and bounds origin (0,0) with size 100x50 reports no change.
		/// </summary>
		private bool HasBoundsChanged(DrawingElement element, int width, int height, int x, int y)
		{
			IntRect edges = element.GetResource(StringTable5.Lookup(-845046351));
			bool flag = false;
			int num = 0;
			int num2 = 0;
			if (edges != null)
			{
				num = edges.X;
				num2 = edges.Y;
			}
			if (element.GetDimensions().Width != width || element.GetDimensions().Height != height || num != x || num2 != y)
			{
				flag = true;
			}
			return flag;
		}

		/// <summary>
		/// Font names, family, style and weight are stored only while still unset, so the first
		/// value seen wins; the charset is overwritten each time. From GetTimestamps, index 0 is
		/// used as a start offset and index 1 as an end offset.
		/// </summary>
		private bool ProcessFontCommand(EvalStack stack)
		{
			FontData font = stack.GetBuffer();
			string text = ToString();
			if (text.Contains(StringTable5.Lookup(-845024145)))
			{
				IsSuspended = false;
				if (text.Contains(StringTable5.Lookup(-845024140)))
				{
					if (!stack.GetOptionalFlag().HasValue)
					{
						stack.SetOptionalFlag(true);
					}
				}
				else if (!stack.GetOptionalFlag().HasValue)
				{
					stack.SetOptionalFlag(false);
				}
				long[] offsets = stack.GetTimestamps(text);
				stack.GetEnvironment().SetHeaderEnd(offsets[1]);
			}
			else if (text.Contains(StringTable5.Lookup(-845024032)))
			{
				if (font.GetFontName() == null)
				{
					// The value starts two characters past the first colon, which skips ": ", so
					// "key: Foo" yields "Foo". Math.Min keeps the index within the text; with no
					// colon the index becomes 1 and only the first character is dropped.
					string name = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
					font.SetFontName(name);
				}
			}
			else if (text.Contains(StringTable5.Lookup(-845024016)))
			{
				if (font.GetFamilyName() == null)
				{
					string family = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
					font.SetFamilyName(family);
				}
			}
			else if (text.Contains(StringTable5.Lookup(-845024117)))
			{
				if (font.GetStyleName() == null)
				{
					string style = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
					font.SetStyleName(style);
				}
			}
			else if (!text.Contains(StringTable5.Lookup(-845024135)) && !text.Contains(StringTable5.Lookup(-845024235)))
			{
				if (text.Contains(StringTable5.Lookup(-845024099)))
				{
					if (font.GetWeight() == 0)
					{
						// A weight of 0 means unset. Non-numeric text is skipped.
						int weight;
						if (int.TryParse(text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length)), out weight))
						{
							font.SetWeight(weight);
						}
					}
				}
				else if (text.Contains(StringTable5.Lookup(-845024073)))
				{
					// The charset is written to the buffer every time this key is seen, replacing
					// any earlier value.
					string charset = text.Substring(Math.Min(text.IndexOf(':') + 2, text.Length));
					stack.GetBuffer().SetCharset(charset);
				}
				else if (text.Contains(StringTable5.Lookup(-845024214)))
				{
					// A failed parse passes null on to SetWidths; the offsets and archive entry
					// are recorded either way.
					int[] widths = ParseInts(this.CommandText, 4);
					font.SetWidths(widths);
					long[] offsets = stack.GetTimestamps(text);
					stack.GetEnvironment().SetWidthsStart(offsets[0]);
					stack.GetEnvironment().SetWidthsEnd(offsets[1]);
					stack.GetEnvironment().AddEntry(new ArchiveEntry3(StringTable5.Lookup(-845024214), offsets[0], offsets[1]));
				}
				else if (!text.Contains(StringTable5.Lookup(-845024058)))
				{
					if (text.Contains(StringTable5.Lookup(-845023932)))
					{
						// Ascents and descents are read as four floats and are recorded, like the
						// widths, with start and end offsets and an archive entry named by their
						// key.
						float[] ascents = ParseFloats(this.CommandText, 4);
						font.SetAscents(ascents);
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetAscentsStart(offsets[0]);
						stack.GetEnvironment().SetAscentsEnd(offsets[1]);
						stack.GetEnvironment().AddEntry(new ArchiveEntry3(StringTable5.Lookup(-845023932), offsets[0], offsets[1]));
					}
					else if (text.Contains(StringTable5.Lookup(-845023909)))
					{
						float[] descents = ParseFloats(this.CommandText, 4);
						font.SetDescents(descents);
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetDescentsStart(offsets[0]);
						stack.GetEnvironment().SetDescentsEnd(offsets[1]);
						stack.GetEnvironment().AddEntry(new ArchiveEntry3(StringTable5.Lookup(-845023909), offsets[0], offsets[1]));
					}
					else if (text.Equals(StringTable5.Lookup(-845044219)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockAStart(offsets[0]);
						stack.GetEnvironment().SetBlockAEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845044069)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockBEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845043787)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockCStart(offsets[0]);
						stack.GetEnvironment().SetBlockCEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845045692)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockDStart(offsets[0]);
						stack.GetEnvironment().SetBlockDEnd(offsets[1]);
					}
					else if (text.Contains(StringTable5.Lookup(-845023893)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockIStart(offsets[0]);
					}
					else if (text.Contains(StringTable5.Lookup(-845023991)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockIEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845023959)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockHStart(offsets[0]);
					}
					else if (text.Equals(StringTable5.Lookup(-845023805)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockHEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845045751)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockEEnd(offsets[1]);
					}
					else if (text.Equals(StringTable5.Lookup(-845044002)))
					{
						// This key suspends processing here as it does in ProcessCommand, and also
						// records the F block start.
						IsSuspended = true;
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockFStart(offsets[0]);
					}
					else if (text.Equals(StringTable5.Lookup(-845084802)))
					{
						long[] offsets = stack.GetTimestamps(text);
						stack.GetEnvironment().SetBlockGStart(offsets[0]);
						// This is the same early stop as in ProcessCommand, but BeginCount is left
						// unchanged.
						if (stack.GetOptionalFlag().HasValue && stack.GetOptionalFlag().Value)
						{
							stack.GetOutputStack().Clear();
							stack.GetOutputStack().Add(StringTable5.Lookup(-845028085));
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the trimmed text after the first colon, so " k : v " gives "v". With no colon,
		/// IndexOf returns -1 and the whole trimmed text is returned. Any exception yields null.
		/// </summary>
		private string ParseValue(string command)
		{
			string result;
			try
			{
				string text = command.Trim().Substring(command.Trim().IndexOf(':') + 1).Trim();
				result = text;
				return result;
			}
			catch (Exception)
			{
				result = null;
				return result;
			}
		}

		/// <summary>
		/// The split makes at most count pieces, and the last piece keeps the rest of the text. So
		/// "k: 1 2 3 4 5" leaves "4 5" as one piece, Convert fails, and null is returned. With
		/// fewer tokens, for example "k: 1 2", the result is [1,2,0,0].
		/// </summary>
		private int[] ParseInts(string command, int count)
		{
			int[] list = new int[count];
			try
			{
				string[] array = command.Trim().Substring(command.Trim().IndexOf(':') + 1).Split(new char[1] { ' ' }, count, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < array.Length; i++)
				{
					list[i] = Convert.ToInt32(array[i]);
				}
			}
			catch (Exception)
			{
				return null;
			}
			return list;
		}

		/// <summary>
		/// Same splitting and padding rules as ParseInts, with floats converted through
		/// ParseHelper.InvariantFormat.
		/// </summary>
		private float[] ParseFloats(string command, int count)
		{
			float[] list = new float[count];
			try
			{
				string[] array = command.Trim().Substring(command.Trim().IndexOf(':') + 1).Split(new char[1] { ' ' }, count, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < array.Length; i++)
				{
					list[i] = Convert.ToSingle(array[i], (IFormatProvider)ParseHelper.InvariantFormat);
				}
			}
			catch (Exception)
			{
				return null;
			}
			return list;
		}

		[SpecialName]
		public override string CommandName()
		{
			return StringTable5.Lookup(-845023777);
		}

		public string GetText()
		{
			return this.CommandText;
		}

		/// <summary>
		/// Hashes the same field that Equals compares, so equal commands hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return this.CommandText.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ImageCommand))
			{
				return false;
			}
			return this.CommandText == ((ImageCommand)obj).CommandText;
		}

		public override object Clone()
		{
			return new ImageCommand(this.CommandText);
		}

		public override string GetSourceString()
		{
			return this.CommandText;
		}

		/// <summary>
		/// ProcessCommand matches its keys against this prefixed text, not against CommandText
		/// alone.
		/// </summary>
		public override string ToString()
		{
			return StringTable5.Lookup(-844751658) + this.CommandText;
		}
	}

	/// <summary>
	/// The command pushes the session's current item onto the stack, cast to DocumentItem, and
	/// always reports success.
	/// </summary>
	[Serializable]
	internal sealed class SyncValueCommand : RuleSetProvider
	{
		public override string GetCommandName()
		{
			return StringTable5.Lookup(-845029640);
		}

		public override bool ThrowNotSupported(EvalStack stack)
		{
			stack.Push((DocumentItem)stack.GetSessionState().GetCurrentItem());
			return true;
		}
	}

	/// <summary>
	/// The factory always returns a null builder, whatever the context.
	/// </summary>
	internal sealed class NullSourceFactory : ObjectFactoryBase<SourceDescriptor>
	{
		public override Builder<SourceDescriptor> CreateSource(CreationContext context)
		{
			return null;
		}
	}

	/// <summary>
	/// Items are formatted through ConverterRegistry and joined by single spaces with no trailing
	/// space: a, b, c gives "a b c", and an empty sequence gives "".
	/// </summary>
	internal sealed class SpaceJoinFormatter : TypedSerializerBase<IEnumerable<IItem3>>
	{
		public override string Format(IEnumerable<IItem3> items, FormatProvider provider)
		{
			StringBuilder stringBuilder = new StringBuilder();
			using (IEnumerator<IItem3> enumerator = items.GetEnumerator())
			{
				if (!enumerator.MoveNext())
				{
					return stringBuilder.ToString();
				}
				stringBuilder.Append(ConverterRegistry.FormatValue<IItem3>(enumerator.Current));
				while (enumerator.MoveNext())
				{
					stringBuilder.Append(' ').Append(ConverterRegistry.FormatValue<IItem3>(enumerator.Current));
				}
			}
			return stringBuilder.ToString();
		}
	}

	/// <summary>
	/// A Type1 font file that holds three integers, which cannot be changed after construction.
	/// </summary>
	internal sealed class ValueDescriptor : FontFile3
	{
		private int firstValue;

		private int secondValue;

		private int thirdValue;

		public ValueDescriptor(IDataSource2 source, int first, int second, int third)
			: base(FontFormat2.Type1, source)
		{
			this.firstValue = first;
			this.secondValue = second;
			this.thirdValue = third;
		}

		public int GetFirstValue()
		{
			return this.firstValue;
		}

		public int GetSecondValue()
		{
			return this.secondValue;
		}

		public int GetThirdValue()
		{
			return this.thirdValue;
		}
	}

	internal sealed class BoundedFloatSetting : ValueBase3
	{
		private float amount;

		[SpecialName]
		public override string Keyword()
		{
			return StringTable5.Lookup(-844198095);
		}

		public float GetAmount()
		{
			return this.amount;
		}

		public void SetAmount(float value)
		{
			this.amount = value;
		}

		/// <summary>
		/// Drops the first two characters and the last one before parsing, so "xy12.5z" gives 12.5;
		/// malformed text makes float.Parse throw. It always returns 0.
		/// </summary>
		public override int ParseValue(string value)
		{
			this.amount = float.Parse(value.Substring(2, value.Length - 1 - 2), (IFormatProvider)ValueBase3.ParseFormat);
			return 0;
		}

		/// <summary>
		/// Only amounts from 0 through 32767 are applied, converted by TenthsToUnits; values
		/// outside that range are ignored.
		/// </summary>
		public override void WriteTo(RenderContext2 context)
		{
			if (this.amount >= 0f && this.amount <= 32767f)
			{
				context.GetFormatting().SetSpacing(LayoutMath.TenthsToUnits(this.amount));
			}
		}

		public override string ToString()
		{
			// The formatted amount replaces a placeholder in a looked-up template, and
			// ValueBase3.Prefix is put in front.
			string text = this.amount.ToString((IFormatProvider)ValueBase3.AmountFormat);
			return ValueBase3.Prefix + StringTable5.Lookup(-844197948).Replace(StringTable5.Lookup(-844751025), text);
		}
	}

	internal sealed class SignedFloatSetting : ContentElementBase
	{
		private float amount;

		private bool fsdv;

		[SpecialName]
		public override string Keyword()
		{
			return StringTable5.Lookup(-844201483);
		}

		public float GetAmount()
		{
			return this.amount;
		}

		public void SetAmount(float value)
		{
			this.amount = value;
		}

		public bool GetIsRelative()
		{
			return this.fsdv;
		}

		public void SetIsRelative(bool value)
		{
			this.fsdv = value;
		}

		/// <summary>
		/// Parses the same way as BoundedFloatSetting. With a '+', the text after its first
		/// character is parsed and the flag is left as it was. Without one, a non-negative value
		/// sets the flag: "+5" gives 5 with the flag unchanged, "5" gives 5 with the flag set, and
		/// "-3" gives -3 with the flag unchanged.
		/// </summary>
		public override int Find(string value)
		{
			string text = value.Substring(2, value.Length - 1 - 2);
			if (text.IndexOf('+') > -1)
			{
				this.amount = float.Parse(text.Substring(1), (IFormatProvider)ValueBase3.ParseFormat);
			}
			else
			{
				this.amount = float.Parse(text, (IFormatProvider)ValueBase3.ParseFormat);
				if (this.amount >= 0f)
				{
					this.fsdv = true;
				}
			}
			return 0;
		}

		public override void Apply(RenderContext2 context)
		{
			// The offset is applied only within ±32767, and a zero amount is applied only when the
			// flag is set. It is scaled by the current line spacing.
			if (this.amount >= -32767f && this.amount <= 32767f && (this.amount != 0f || this.fsdv))
			{
				context.ApplyOffset(LayoutMath.ScaleByLineSpacing(this.amount, context.GetState().GetLineSpacing()), this.fsdv);
			}
		}

		public override string ToString()
		{
			string text = this.amount.ToString((IFormatProvider)ValueBase3.SignedAmountFormat);
			// When the flag is clear, a positive amount gets a looked-up prefix, so it is written
			// back with an explicit sign.
			if (!this.fsdv)
			{
				if (this.amount > 0f)
				{
					text = StringTable5.Lookup(-844715376) + text;
				}
			}
			return ValueBase3.Prefix + StringTable5.Lookup(-844201477).Replace(StringTable5.Lookup(-844751025), text);
		}
	}

	internal sealed partial class XmlNamespaceResolverAdapter : IXmlNamespaceResolver
	{
		private readonly IXPathNamespaceResolver resolver;

		public XmlNamespaceResolverAdapter(IXPathNamespaceResolver resolver)
		{
			this.resolver = resolver;
		}

		/// <summary>
		/// A missing resolver and an unresolved prefix both end in ErrorHelper.ThrowErrorCode14.
		/// </summary>
		public string LookupNamespace(string prefix)
		{
			if (this.resolver == null)
			{
				ErrorHelper.ThrowErrorCode14();
			}
			string text = this.resolver.Resolve(prefix);
			if (text == null)
			{
				ErrorHelper.ThrowErrorCode14();
			}
			return text;
		}
	}

	/// <summary>
	/// Tracks a logical position and end measured from the base position at construction. Every
	/// call still goes to the base stream unchanged, and Position and Length report the base
	/// stream's values. For example, a stream at position 10 with length 100 gives a logical length
	/// of 90.
	/// </summary>
	internal sealed class SegmentStream : Stream
	{
		private Stream baseStream;

		private long logicalEnd;

		private long startPosition;

		private long currentPosition;

		public SegmentStream(Stream s)
		{
			this.baseStream = s;
			long num = (this.startPosition = s.Position);
			this.currentPosition = num;
			this.logicalEnd = s.Length;
		}

		internal Stream GetBaseStream()
		{
			return this.baseStream;
		}

		public override bool CanRead => this.baseStream.CanRead;

		public override bool CanSeek => this.baseStream.CanSeek;

		public override bool CanWrite => this.baseStream.CanWrite;

		public override long Length => this.baseStream.Length;

		internal long GetLogicalLength()
		{
			return this.logicalEnd - this.startPosition;
		}

		public override long Position
		{
			get
			{
				return this.baseStream.Position;
			}
			set
			{
				this.baseStream.Position = value;
			}
		}

		public override void Flush()
		{
			this.baseStream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// The tracked position advances by the smaller of count and the bytes left before
			// logicalEnd. The return value comes from the base stream.
			long num = this.logicalEnd - this.currentPosition;
			if (num > count)
			{
				num = count;
			}
			if (num > 0)
			{
				this.currentPosition += num;
			}
			return this.baseStream.Read(buffer, offset, count);
		}

		public override int ReadByte()
		{
			// The tracked position stops advancing once it reaches logicalEnd.
			if (this.currentPosition < this.logicalEnd)
			{
				this.currentPosition++;
			}
			return this.baseStream.ReadByte();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			// The tracked position moves only if the new value is not before startPosition. Begin
			// offsets count from startPosition, so with a start of 10, Seek(5, Begin) tracks 15.
			// The base stream then seeks with the original arguments.
			switch (origin)
			{
			case SeekOrigin.Begin:
			{
				long num3 = this.startPosition + (int)offset;
				if (offset >= 0 && num3 >= this.startPosition)
				{
					this.currentPosition = num3;
				}
				break;
			}
			case SeekOrigin.Current:
			{
				long num2 = this.currentPosition + (int)offset;
				if (this.currentPosition + offset >= this.startPosition && num2 >= this.startPosition)
				{
					this.currentPosition = num2;
				}
				break;
			}
			case SeekOrigin.End:
			{
				long num = this.logicalEnd + (int)offset;
				if (this.logicalEnd + offset >= this.startPosition && num >= this.startPosition)
				{
					this.currentPosition = num;
				}
				break;
			}
			}
			return this.baseStream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			// The logical end is set relative to startPosition, while the base length is set to
			// the raw value.
			this.logicalEnd = this.startPosition + (int)value;
			this.baseStream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			// A write past logicalEnd extends it: with a position of 95, an end of 100 and 10
			// bytes written, both become 105.
			long num = this.currentPosition + count;
			if (num >= 0)
			{
				if (num > this.logicalEnd)
				{
					this.logicalEnd = num;
				}
				this.currentPosition = num;
			}
			this.baseStream.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			// Writing at or past the logical end moves the end to one past the written byte.
			if (this.currentPosition >= this.logicalEnd)
			{
				this.logicalEnd = this.currentPosition + 1;
			}
			this.currentPosition++;
			this.baseStream.WriteByte(value);
		}
	}
