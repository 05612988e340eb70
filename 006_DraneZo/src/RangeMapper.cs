/*
 * Reads a code-translation table from a big-endian stream and maps codes through a list of
 * inclusive ranges, each shifting codes from its own Start onto its Target. The reading method
 * must run before Translate, because Translate walks the range array that reading fills. Reading
 * consumes two 32-bit values, an 8192-byte table, a counted list of ranges and then whatever the
 * base class reads.
 */
using System.Collections.Generic;

/// <summary>
/// Maps codes through a table of ranges.
/// </summary>
internal sealed class RangeMapper : ComponentRecord2
	{
		/// <summary>
		/// Fixed 8192-byte table, filled one byte at a time during reading.
		/// </summary>
		private byte[] handler_util_height_true_string_element_util_word_state_is_eol_div_false_background_element_output_align_align;
		/// <summary>
		/// Ranges are kept in stream order. Translate stops early at a range that starts above the
		/// code, so it expects them sorted by Start.
		/// </summary>
		private Range[] vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph;
		/// <summary>
		/// Reads the table and its ranges from the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
		{
			// Two 32-bit values come before the table and are read only to advance the reader.
			reader.ReadUInt32();
			reader.ReadUInt32();
			handler_util_height_true_string_element_util_word_state_is_eol_div_false_background_element_output_align_align =
				new byte[8192];
			for (int i = 0; i <
			     handler_util_height_true_string_element_util_word_state_is_eol_div_false_background_element_output_align_align
				     .Length; i++)
				handler_util_height_true_string_element_util_word_state_is_eol_div_false_background_element_output_align_align[i] =
					reader.ReadUInt8();

			// Range count. Zero gives an empty array, so Translate then always returns 0.
			uint length = reader.ReadUInt32();

			List<Range> ranges = new List<Range>();

			// Each range is three big-endian 32-bit values: Start, End and Target.
			for (long i = 0; i < length; i++)
			{
				Range range = new Range();
				range.Start = reader.ReadUInt32();
				range.End = reader.ReadUInt32();
				range.Target = reader.ReadUInt32();
				ranges.Add(range);
			}

			vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph =
				ranges.ToArray();

			// The base class reads its own fields after this class's data, so this call must stay
			// last.
			base.__n4deed728285d7e8fddd012cd(reader);
		}

		/// <summary>
		/// Translates the specified code through the ranges.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <returns>The translated code, or 0 if no range holds it.</returns>
		public override uint Translate(uint code)
		{
			// Linear scan in which the first range holding the code wins.
			for (int i = 0; i <
			     vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph.Length;
			     i++)
			{
				// Bounds are inclusive. With Start 100, End 200 and Target 5000, code 150 gives
				// 5000 + 150 - 100 = 5050, and code 200 gives 5100.
				if (code >=
				    vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[i]
					    .Start && code <=
				    vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[i]
					    .End)
					return
						vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[i]
							.Target +
						code -
						vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[i]
							.Start;
				else if (code < vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[i]
					         .End && code <
					         vertical_svg_text_end_function_operator_style_transform_height_image_or_style_paragraph[
						         i].Start)
					break;
			}

			// Also returned when the scan stops early, so a miss looks the same as a range whose
			// mapped value is 0.
			return 0;
		}

		private sealed class Range
		{
			public uint Start;
			public uint End;
			public uint Target;
		}
	}
