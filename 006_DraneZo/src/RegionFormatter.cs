/*
 * Builds text fragments describing a ChangeEvent's region from StringTable5 pieces and numbers
 * read from the event. BuildRegionInfo writes an index and four scaled coordinates into a
 * TextBuilderWrapper. FormatPosition joins position values, an optional clip part and the output
 * of FormatSize, which wraps calr and calv.
 */
using DraneZo;
using DraneZo.Comparison;

internal sealed class RegionFormatter : MemberAccessor
{
	public RegionFormatter()
	{
		RegionFormatter.Initialize(this);
	}

	protected static void Initialize(RegionFormatter formatter)
	{
	}

	public static TextBuilderWrapper BuildRegionInfo(int index, ChangeEvent change)
	{
		TextBuilderWrapper wrapper = new TextBuilderWrapper();
		wrapper.Builder.Append(StringTable5.Lookup(-843955547));
		wrapper.Builder.Append(ObjectFormatter.ggpu(index));
		wrapper.Builder.Append(StringTable5.Lookup(-843955389));
		wrapper.Builder.Append(StringTable5.Lookup(-843955357));
		change.cals.eivh.__nb6aff774a4ccc409729e9d9f().foac.__n075407b7edde781406566adf();
		// Each coordinate is an event field times a fixed factor (28.0 for camb and camc, 11.0 for
		// cama and calz) times the matching event getter, then converted by Equality.clke. For
		// example, camb 0.5 with a getter of 2 gives 28.0 before conversion.
		int verticalStart = Equality.clke(change.camb * 28.0 * change.__n075407b7edde781406566adf());
		wrapper.Builder.Append(ObjectFormatter.ggpu(verticalStart));
		// The same table string separates the four coordinates, and a different one follows the
		// last.
		wrapper.Builder.Append(StringTable5.Lookup(-843612822));
		int horizontalStart = Equality.clke(change.cama * 11.0 * change.__n82ebfe51149e986c07e88cc6());
		wrapper.Builder.Append(ObjectFormatter.ggpu(horizontalStart));
		wrapper.Builder.Append(StringTable5.Lookup(-843612822));
		int verticalEnd = Equality.clke(change.camc * 28.0 * change.__n075407b7edde781406566adf());
		wrapper.Builder.Append(ObjectFormatter.ggpu(verticalEnd));
		wrapper.Builder.Append(StringTable5.Lookup(-843612822));
		int horizontalEnd = Equality.clke(change.calz * 11.0 * change.__n82ebfe51149e986c07e88cc6());
		wrapper.Builder.Append(ObjectFormatter.ggpu(horizontalEnd));
		wrapper.Builder.Append(StringTable5.Lookup(-844752458));
		wrapper.Builder.Append(StringTable5.Lookup(-843955436));
		return wrapper;
	}

	public static string FormatPosition(ChangeEvent change, int index)
	{
		string clip = string.Empty;
		// The clip part is built only when calx or caly is negative; otherwise clip stays empty
		// and adds nothing.
		if (change.calx < 0.0 || change.caly < 0.0)
		{
			clip = StringTable5.Lookup(-843955412);
			string offsets = StringTable5.Lookup(-844373996);
			// For a negative calx, offsets takes the clke value of __n82ebfe51149e986c07e88cc6
			// plus a separator. Otherwise clip and offsets take fixed table strings. caly works
			// the same way with the other getter.
			if (change.calx < 0.0)
			{
				clip = ValueConverter2.cqab(clip, StringTable5.Lookup(-843955250));
				offsets = ValueConverter2.cqab(offsets, ValueConverter2.cqab(ValueConverter2.cpzx(Equality.clke(change.__n82ebfe51149e986c07e88cc6())), StringTable5.Lookup(-843612822)));
			}
			else
			{
				clip = ValueConverter2.cqab(clip, StringTable5.Lookup(-843955244));
				offsets = ValueConverter2.cqab(offsets, StringTable5.Lookup(-843955237));
			}
			if (change.caly < 0.0)
			{
				clip = ValueConverter2.cqab(clip, StringTable5.Lookup(-843955232));
				offsets = ValueConverter2.cqab(offsets, ValueConverter2.cqab(ValueConverter2.cpzx(Equality.clke(change.__n075407b7edde781406566adf())), StringTable5.Lookup(-844752458)));
			}
			else
			{
				clip = ValueConverter2.cqab(clip, StringTable5.Lookup(-843955210));
				offsets = ValueConverter2.cqab(offsets, StringTable5.Lookup(-843955203));
			}
			// offsets and a closing table string are appended to clip once both axes are handled.
			clip = ValueConverter2.cqab(clip, ValueConverter2.cqab(offsets, StringTable5.Lookup(-844745277)));
		}
		string extra = string.Empty;
		// The pieces are joined in this order: table string, calr, table string, horizontal
		// getter, table string, vertical getter, table string, clip, extra, two table strings,
		// FormatSize(change), and a closing table string.
		return ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843955326), ValueConverter2.cpzx(change.calr)), StringTable5.Lookup(-843955281)), ValueConverter2.cpzx(Equality.clke(change.__n82ebfe51149e986c07e88cc6()))), StringTable5.Lookup(-843953078)), ValueConverter2.cpzx(Equality.clke(change.__n075407b7edde781406566adf()))), StringTable5.Lookup(-843953053)), clip), extra), StringTable5.Lookup(-843953047)), StringTable5.Lookup(-844753855)), RegionFormatter.FormatSize(change)), StringTable5.Lookup(-843953131));
	}

	public static string FormatSize(ChangeEvent change)
	{
		// calr is formatted with cpzx, while calv is appended as it is. The result is wrapped in
		// an opening and a closing table string.
		string content = ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843953119), ValueConverter2.cpzx(change.calr)), StringTable5.Lookup(-844757322)), change.calv);
		return ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843953092), content), StringTable5.Lookup(-843952932));
	}
}
