/*
 * Decodes three chart archive messages from a protobuf stream into plain fields. Each Read takes a
 * length first, then loops over tags. For each known field number it stores the value using the
 * reader call that matches the member's type, and it passes the wire type of every other tag to
 * SkipField. A tag whose field index is 0 ends the loop. Fields never seen keep their C# defaults
 * (0, false, null), and a repeated field number keeps the last value read. ChartSeriesStyleArchive
 * also reads one nested instance of itself from field 128.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Chart-wide default values; Read is the only method in this class that fills them.
    /// </summary>
    internal class ChartNonStyleArchive
    {
		internal int tschchartinfodefault3dbarshape;
		internal bool tschchartinfodefault3dbeveledges;
		internal float tschchartinfodefault3dintersetdepthgap;
		internal float tschchartinfodefaultpiestartangle;
		internal bool tschchartinfodefaultshowlegend;
		internal bool tschchartinfodefaultshowtitle;
		internal bool tschchartinfodefaultskiphiddendata;
		internal string tschchartinfodefaulttitle;
		internal int tschchartinfodefaultmultidatacontroltype;

		/// <summary>
		/// Leaves every field at its default until Read runs.
		/// </summary>
		internal ChartNonStyleArchive()
        {

        }

		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			// ReadLength runs once before the first tag; the loop below stops on a zero-index tag,
			// not on a byte count.
			int length = impProtobuf.ReadLength();

			// The loop's only exit is the return on a zero-index tag.
			while (true)
			{
				// Each pass reads one tag and then its value, so every branch must consume that
				// value for the next ReadTag to land on a tag.
				ProtobufTag tag = impProtobuf.ReadTag();

				// Protobuf field numbers start at 1, so index 0 cannot be a real field and is
				// taken as the end of the message.
				if (tag.FieldIndex == 0)
				{
					// Done
					return;
				}

				// The stored numbers are 1–3, 19–23 and 25; fields 4–18, 24 and anything above 25
				// fall to the default branch and are skipped.
				switch (tag.FieldIndex)
				{
					case 1:  // field编号
						tschchartinfodefault3dbarshape = impProtobuf.ReadInt32();
						break;
					case 2:
						tschchartinfodefault3dbeveledges = impProtobuf.ReadBool();
						break;
					case 3:
						// Fields 3 and 19 use ReadFloat; each case must use the reader that
						// matches the field's encoding so the stream position stays right for the
						// next tag.
						tschchartinfodefault3dintersetdepthgap = impProtobuf.ReadFloat();
						break;
					case 19:
						tschchartinfodefaultpiestartangle = impProtobuf.ReadFloat();
						break;
					case 20:
						tschchartinfodefaultshowlegend = impProtobuf.ReadBool();
						break;
					case 21:
						tschchartinfodefaultshowtitle = impProtobuf.ReadBool();
						break;
					case 22:
						tschchartinfodefaultskiphiddendata = impProtobuf.ReadBool();
						break;
					case 23:
						// Field 23 is the only string here; if it never appears the title stays
						// null.
						tschchartinfodefaulttitle = impProtobuf.ReadString();
						break;
					case 25:
						tschchartinfodefaultmultidatacontroltype = impProtobuf.ReadInt32();
						break;
					// Fields without a case are passed over by wire type rather than stopping the
					// read.
					default:
						impProtobuf.SkipField(tag.WireType);
						break;
				}
			}
		}
	}


    /// <summary>
    /// Series-level defaults, grouped by the chart-type word in each member name plus a default
    /// entry; Read fills them by field number.
    /// </summary>
    internal class ChartSeriesNonStyleArchive
    {
		/// <summary>
		/// Only scalar values are kept; this class decodes no nested messages.
		/// </summary>
		internal float tschchartseriesbubbleadjustmentscale;
		internal int tschchartseriesareaenablecalloutline;
		internal int tschchartseriesbarenablecalloutline;
		internal int tschchartseriesbubbleenablecalloutline;
		internal int tschchartseriesdefaultenablecalloutline;
		internal int tschchartserieslineenablecalloutline;
		internal int tschchartseriespieenablecalloutline;
		internal int tschchartseriesscatterenablecalloutline;
		internal int tschchartseriesstackedareaenablecalloutline;
		internal int tschchartseriesstackedbarenablecalloutline;
		internal float tschchartseriesdefaulterrorbarfixedvalue;
		internal float tschchartseriesdefaulterrorbarfixedvaluescatterx;
		internal float tschchartseriesdefaulterrorbarpercentvalue;
		internal float tschchartseriesdefaulterrorbarpercentvaluescatterx;
		internal int tschchartseriesdefaulterrorbarsetting;
		internal int tschchartseriesdefaulterrorbarsettingscatterx;
		internal float tschchartseriesdefaulterrorbarstddevvalue;
		internal float tschchartseriesdefaulterrorbarstddevvaluescatterx;
		internal int tschchartseriesdefaulterrorbartype;
		internal int tschchartseriesdefaulterrorbartypescatterx;
		internal float tschchartseriespielabelexplosion;
		internal int tschchartseriesbubblelinetype;
		internal int tschchartserieslinelinetype;
		internal int tschchartseriesmixedlinelinetype;
		internal int tschchartseriesscatterlinetype;
		internal int tschchartseriesdefaultnumberformattype;
		internal int tschchartseriespienumberformattype;
		
		internal int tschchartseriesdefaultseriestype;
		internal bool tschchartseriesdefaultshowerrorbar;
		internal bool tschchartseriesdefaultshowerrorbarscatterx;
		internal bool tschchartseriesbubbleshowlabelsinfront;
		internal bool tschchartseriesdefaultshowlabelsinfront;
		internal bool tschchartseriesscattershowline;
		internal bool tschchartseriesbubbleshownegativedata;
		internal bool tschchartseriesbubbleshowserieslabels;
		internal bool tschchartseriespieshowserieslabels;
		internal bool tschchartseriesscattershowserieslabels;
		internal bool tschchartseriesareashowsymbol;
		internal bool tschchartserieslineshowsymbol;
		internal bool tschchartseriesmixedareashowsymbol;
		internal bool tschchartseriesmixedlineshowsymbol;
		internal bool tschchartseriesscattershowsymbol;
		internal bool tschchartseriesdefaultshowtrendline;
		internal bool tschchartseriesareashowvaluelabels;
		internal bool tschchartseriesbarshowvaluelabels;
		internal bool tschchartseriesbubbleshowvaluelabels;
		internal bool tschchartseriesdefaultshowvaluelabels;
		internal bool tschchartserieslineshowvaluelabels;
		internal bool tschchartseriesmixedshowvaluelabels;
		internal bool tschchartseriespieshowvaluelabels;
		internal bool tschchartseriesscattershowvaluelabels;
		internal int tschchartseriesbubblesizedimension;
		internal bool tschchartseriesareastacklabels;
		internal bool tschchartseriesbarstacklabels;
		internal bool tschchartseriesbubblestacklabels;
		internal bool tschchartseriesdefaultstacklabels;
		internal bool tschchartserieslinestacklabels;
		internal bool tschchartseriespiestacklabels;
		internal bool tschchartseriesscatterstacklabels;
		internal bool tschchartseriesstackedareastacklabels;
		internal bool tschchartseriesstackedbarstacklabels;


		/// <summary>
		/// Same loop as ChartNonStyleArchive.Read: the length first, then tags until field index 0,
		/// with unknown numbers skipped.
		/// </summary>
		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			int length = impProtobuf.ReadLength();

			while (true)
			{
				ProtobufTag tag = impProtobuf.ReadTag();

				if (tag.FieldIndex == 0)
				{
					// Done
					return;
				}

				// Cases are not in numeric order, and the groups 2–5, 21–25, 69–71 and 98–99 are
				// listed only to be skipped, exactly like the default branch. Example: a tag with
				// field 4 goes to SkipField, while field 6 fills the default error bar fixed
				// value.
				switch (tag.FieldIndex)
				{
					case 21:
					case 22:
						impProtobuf.SkipField(tag.WireType);
						break;
					case 1:
						tschchartseriesbubbleadjustmentscale = impProtobuf.ReadFloat();
						break;
					case 69:
					case 70:
					case 71:
						impProtobuf.SkipField(tag.WireType);
						break;
					// Enable-callout entries sit at 102–110: 102 for pie; 103–109 for area, bar,
					// bubble, line, scatter, stacked area and stacked bar; and 110 for the
					// default. The order differs from the member declarations.
					case 103:
						tschchartseriesareaenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 104:
						tschchartseriesbarenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 105:
						tschchartseriesbubbleenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 110:
						tschchartseriesdefaultenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 106:
						tschchartserieslineenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 102:
						tschchartseriespieenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 107:
						tschchartseriesscatterenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 108:
						tschchartseriesstackedareaenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 109:
						tschchartseriesstackedbarenablecalloutline = impProtobuf.ReadInt32();
						break;
					case 2:
					case 3:
					case 4:
					case 5:
						impProtobuf.SkipField(tag.WireType);
						break;
					// Fields 6–15 pair each error-bar value with its scatterx variant on the next
					// number, for example 6 and 7 for the fixed value. Float pairs and int pairs
					// alternate, so the reader call must follow the member type.
					case 6:
						tschchartseriesdefaulterrorbarfixedvalue = impProtobuf.ReadFloat();
						break;
					case 7:
						tschchartseriesdefaulterrorbarfixedvaluescatterx = impProtobuf.ReadFloat();
						break;
					case 8:
						tschchartseriesdefaulterrorbarpercentvalue = impProtobuf.ReadFloat();
						break;
					case 9:
						tschchartseriesdefaulterrorbarpercentvaluescatterx = impProtobuf.ReadFloat();
						break;
					case 10:
						tschchartseriesdefaulterrorbarsetting = impProtobuf.ReadInt32();
						break;
					case 11:
						tschchartseriesdefaulterrorbarsettingscatterx = impProtobuf.ReadInt32();
						break;
					case 12:
						tschchartseriesdefaulterrorbarstddevvalue = impProtobuf.ReadFloat();
						break;
					case 13:
						tschchartseriesdefaulterrorbarstddevvaluescatterx = impProtobuf.ReadFloat();
						break;
					case 14:
						tschchartseriesdefaulterrorbartype = impProtobuf.ReadInt32();
						break;
					case 15:
						tschchartseriesdefaulterrorbartypescatterx = impProtobuf.ReadInt32();
						break;
					case 16:
						tschchartseriespielabelexplosion = impProtobuf.ReadFloat();
						break;
					// Line types run 17–20 for bubble, line, mixed line and scatter; no default or
					// area line type is stored.
					case 17:
						tschchartseriesbubblelinetype = impProtobuf.ReadInt32();
						break;
					case 18:
						tschchartserieslinelinetype = impProtobuf.ReadInt32();
						break;
					case 19:
						tschchartseriesmixedlinelinetype = impProtobuf.ReadInt32();
						break;
					case 20:
						tschchartseriesscatterlinetype = impProtobuf.ReadInt32();
						break;
					// 98 and 99 sit just below the 100–110 block and carry no member.
					case 98:
					case 99:
						impProtobuf.SkipField(tag.WireType);
						break;
					case 23:
					case 24:
					case 25:
						impProtobuf.SkipField(tag.WireType);
						break;
					// Field 26, the default series type, is read as an int; 27 and 28 are the
					// error-bar show flags, plain and scatterx.
					case 26:
						tschchartseriesdefaultseriestype = impProtobuf.ReadInt32();
						break;
					case 27:
						tschchartseriesdefaultshowerrorbar = impProtobuf.ReadBool();
						break;
					case 28:
						tschchartseriesdefaultshowerrorbarscatterx = impProtobuf.ReadBool();
						break;
					// Show-labels-in-front uses 100 for the default and 101 for bubble, outside
					// the 29–46 run that holds the other flags.
					case 101:
						tschchartseriesbubbleshowlabelsinfront = impProtobuf.ReadBool();
						break;
					case 100:
						tschchartseriesdefaultshowlabelsinfront = impProtobuf.ReadBool();
						break;
					case 29:
						tschchartseriesscattershowline = impProtobuf.ReadBool();
						break;
					case 30:
						tschchartseriesbubbleshownegativedata = impProtobuf.ReadBool();
						break;
					// Series-label flags are split: 31 for pie, 65 for bubble and 67 for scatter;
					// 66 has no case and is skipped by default.
					case 65:
						tschchartseriesbubbleshowserieslabels = impProtobuf.ReadBool();
						break;
					case 31:
						tschchartseriespieshowserieslabels = impProtobuf.ReadBool();
						break;
					case 67:
						tschchartseriesscattershowserieslabels = impProtobuf.ReadBool();
						break;
					case 32:
						tschchartseriesareashowsymbol = impProtobuf.ReadBool();
						break;
					case 33:
						tschchartserieslineshowsymbol = impProtobuf.ReadBool();
						break;
					case 34:
						tschchartseriesmixedareashowsymbol = impProtobuf.ReadBool();
						break;
					case 35:
						tschchartseriesmixedlineshowsymbol = impProtobuf.ReadBool();
						break;
					case 36:
						tschchartseriesscattershowsymbol = impProtobuf.ReadBool();
						break;
					case 37:
						tschchartseriesdefaultshowtrendline = impProtobuf.ReadBool();
						break;
					// Value-label flags run 38–45 in member order: area, bar, bubble, default,
					// line, mixed, pie, scatter.
					case 38:
						tschchartseriesareashowvaluelabels = impProtobuf.ReadBool();
						break;
					case 39:
						tschchartseriesbarshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 40:
						tschchartseriesbubbleshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 41:
						tschchartseriesdefaultshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 42:
						tschchartserieslineshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 43:
						tschchartseriesmixedshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 44:
						tschchartseriespieshowvaluelabels = impProtobuf.ReadBool();
						break;
					case 45:
						tschchartseriesscattershowvaluelabels = impProtobuf.ReadBool();
						break;
					// Field 46 is the only int in the 29–46 run; every other number there is a
					// bool.
					case 46:
						tschchartseriesbubblesizedimension = impProtobuf.ReadInt32();
						break;
					// Stack-label flags sit at 138–146, with pie at 138, default at 146, and the
					// rest between them in member order.
					case 139:
						tschchartseriesareastacklabels = impProtobuf.ReadBool();
						break;
					case 140:
						tschchartseriesbarstacklabels = impProtobuf.ReadBool();
						break;
					case 141:
						tschchartseriesbubblestacklabels = impProtobuf.ReadBool();
						break;
					case 146:
						tschchartseriesdefaultstacklabels = impProtobuf.ReadBool();
						break;
					case 142:
						tschchartserieslinestacklabels = impProtobuf.ReadBool();
						break;
					case 138:
						tschchartseriespiestacklabels = impProtobuf.ReadBool();
						break;
					case 143:
						tschchartseriesscatterstacklabels = impProtobuf.ReadBool();
						break;
					case 144:
						tschchartseriesstackedareastacklabels = impProtobuf.ReadBool();
						break;
					case 145:
						tschchartseriesstackedbarstacklabels = impProtobuf.ReadBool();
						break;
					default:
						impProtobuf.SkipField(tag.WireType);
						break;
				}
			}
		}
	}





    /// <summary>
    /// Series style values (paragraph style indexes, opacities, symbol options and value label
    /// positions), plus one nested instance of the same type decoded from field 128.
    /// </summary>
    internal class ChartSeriesStyleArchive
    {
		internal int tschchartseriesarealabelparagraphstyleindex;
		internal int tschchartseriesbarlabelparagraphstyleindex;
		internal int tschchartseriesdefaultlabelparagraphstyleindex;
		internal int tschchartserieslinelabelparagraphstyleindex;
		internal int tschchartseriesmixedlabelparagraphstyleindex;
		internal int tschchartseriespielabelparagraphstyleindex;
		/// <summary>
		/// The only float among the label style members, filled from field 24.
		/// </summary>
		internal float tschchartseriesdefaultopacity;
		internal int tschchartseriesareaoutsidelabelparagraphstyleindex;
		internal int tschchartseriesbaroutsidelabelparagraphstyleindex;
		internal int tschchartseriesdefaultoutsidelabelparagraphstyleindex;
		internal int tschchartseriesmixedoutsidelabelparagraphstyleindex;
		internal int tschchartseriespieoutsidelabelparagraphstyleindex;
		internal bool tschchartseriesareasymbolfilluseseriesfill;
		internal bool tschchartserieslinesymbolfilluseseriesfill;
		internal bool tschchartseriesmixedareasymbolfilluseseriesfill;
		internal bool tschchartseriesmixedlinesymbolfilluseseriesfill;
		internal bool tschchartseriesareasymbolfilluseseriesstroke;
		internal bool tschchartseriesbubblesymbolfilluseseriesstroke;
		internal bool tschchartserieslinesymbolfilluseseriesstroke;
		internal bool tschchartseriesmixedareasymbolfilluseseriesstroke;
		internal bool tschchartseriesmixedlinesymbolfilluseseriesstroke;
		internal bool tschchartseriesscattersymbolfilluseseriesstroke;
		internal float tschchartseriesareasymbolsize;
		internal float tschchartserieslinesymbolsize;
		internal float tschchartseriesmixedareasymbolsize;
		internal float tschchartseriesmixedlinesymbolsize;
		internal float tschchartseriesscattersymbolsize;
		/// <summary>
		/// Trendline values sit at 81–84; numbers 75–80 and 85–86 have no case and are skipped.
		/// </summary>
		internal float tschchartseriesdefaulttrendlineequationopacity;
		internal int tschchartseriesdefaulttrendlineequationparagraphstyleindex;
		internal float tschchartseriesdefaulttrendlinersquaredopacity;
		internal int tschchartseriesdefaulttrendlinersquaredparagraphstyleindex;
		internal int tschchartseriesareavaluelabelposition;
		internal int tschchartseriesbarvaluelabelposition;
		internal int tschchartseriesbubblevaluelabelposition;
		internal int tschchartseriesdefaultvaluelabelposition;
		internal int tschchartserieslinevaluelabelposition;
		internal int tschchartseriesmixedareavaluelabelposition;
		internal int tschchartseriesmixedcolumnvaluelabelposition;
		internal int tschchartseriesmixedlinevaluelabelposition;
		internal int tschchartseriesscattervaluelabelposition;
		internal int tschchartseriesstackedareavaluelabelposition;
		internal int tschchartseriesstackedbarvaluelabelposition;

		/// <summary>
		/// Holds the nested copy read from field 128. It is null when that field is absent, and
		/// each further field 128 replaces the previous one.
		/// </summary>
		private ChartSeriesStyleArchive _ChartSeriesStyleArchive;



		/// <summary>
		/// Same length-then-tags loop as the other archives; numbers 18–29, 60–74, 81–84, 87–97 and
		/// 128 are stored, and all others are skipped.
		/// </summary>
		internal void Read(Aspose.Cells.Protobufs.ImpProtobuf impProtobuf)
		{
			int length = impProtobuf.ReadLength();

			while (true)
			{
				ProtobufTag tag = impProtobuf.ReadTag();

				if (tag.FieldIndex == 0)
				{
					// Done
					return;
				}

				switch (tag.FieldIndex)
				{
					// 18–23 and 25–29 are paragraph style indexes read as ints; 24, between them,
					// is the default opacity and is read as a float.
					case 18:
						tschchartseriesarealabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 19:
						tschchartseriesbarlabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 20:
						tschchartseriesdefaultlabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 21:
						tschchartserieslinelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 22:
						tschchartseriesmixedlabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 23:
						tschchartseriespielabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 24:
						tschchartseriesdefaultopacity = impProtobuf.ReadFloat();
						break;
					case 25:
						tschchartseriesareaoutsidelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 26:
						tschchartseriesbaroutsidelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 27:
						tschchartseriesdefaultoutsidelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 28:
						tschchartseriesmixedoutsidelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 29:
						tschchartseriespieoutsidelabelparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					// 60–63 are fill flags and 64–69 are stroke flags; the stroke group adds
					// bubble and scatter entries, so the two groups differ in length.
					case 60:
						tschchartseriesareasymbolfilluseseriesfill = impProtobuf.ReadBool();
						break;
					case 61:
						tschchartserieslinesymbolfilluseseriesfill = impProtobuf.ReadBool();
						break;
					case 62:
						tschchartseriesmixedareasymbolfilluseseriesfill = impProtobuf.ReadBool();
						break;
					case 63:
						tschchartseriesmixedlinesymbolfilluseseriesfill = impProtobuf.ReadBool();
						break;
					case 64:
						tschchartseriesareasymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					case 65:
						tschchartseriesbubblesymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					case 66:
						tschchartserieslinesymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					case 67:
						tschchartseriesmixedareasymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					case 68:
						tschchartseriesmixedlinesymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					case 69:
						tschchartseriesscattersymbolfilluseseriesstroke = impProtobuf.ReadBool();
						break;
					// Symbol sizes 70–74 are floats for area, line, mixed area, mixed line and
					// scatter.
					case 70:
						tschchartseriesareasymbolsize = impProtobuf.ReadFloat();
						break;
					case 71:
						tschchartserieslinesymbolsize = impProtobuf.ReadFloat();
						break;
					case 72:
						tschchartseriesmixedareasymbolsize = impProtobuf.ReadFloat();
						break;
					case 73:
						tschchartseriesmixedlinesymbolsize = impProtobuf.ReadFloat();
						break;
					case 74:
						tschchartseriesscattersymbolsize = impProtobuf.ReadFloat();
						break;
					// 81–84 alternate a float opacity and an int paragraph style index, first for
					// the trendline equation and then for the rsquared label.
					case 81:
						tschchartseriesdefaulttrendlineequationopacity = impProtobuf.ReadFloat();
						break;
					case 82:
						tschchartseriesdefaulttrendlineequationparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					case 83:
						tschchartseriesdefaulttrendlinersquaredopacity = impProtobuf.ReadFloat();
						break;
					case 84:
						tschchartseriesdefaulttrendlinersquaredparagraphstyleindex = impProtobuf.ReadInt32();
						break;
					// Value label positions 87–97 follow member order and are read as ints.
					case 87:
						tschchartseriesareavaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 88:
						tschchartseriesbarvaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 89:
						tschchartseriesbubblevaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 90:
						tschchartseriesdefaultvaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 91:
						tschchartserieslinevaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 92:
						tschchartseriesmixedareavaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 93:
						tschchartseriesmixedcolumnvaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 94:
						tschchartseriesmixedlinevaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 95:
						tschchartseriesscattervaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 96:
						tschchartseriesstackedareavaluelabelposition = impProtobuf.ReadInt32();
						break;
					case 97:
						tschchartseriesstackedbarvaluelabelposition = impProtobuf.ReadInt32();
						break;
					// A nested message of the same type: a fresh instance reads it from the same
					// reader, and this loop resumes at the next tag once that inner Read returns.
					case 128:
						_ChartSeriesStyleArchive = new ChartSeriesStyleArchive();
						_ChartSeriesStyleArchive.Read(impProtobuf);
						break;
					default:
						impProtobuf.SkipField(tag.WireType);
						break;
				}
			}
		}

    }
}
