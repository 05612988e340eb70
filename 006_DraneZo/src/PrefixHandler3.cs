/*
 * Parses text that begins with a registered prefix followed by braced arguments. The arguments are
 * laid out through Resolver and Source, a horizontal line spanning the laid-out content is added,
 * and the grouped result is handed back to Source. Load registers the handler under each prefix.
 * ParseCore expects CanParse to have matched first, since it uses the found prefix's length
 * directly.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Web;

internal sealed class PrefixHandler3 : ParserBase2
{
	 private static readonly string[] Prefixes = new string[] {StringTable5.Lookup(-843784730)};
	 
	 private static string FindPrefix(string text)
	 {
		 foreach (string prefix in Prefixes)
		 {
			if (text.StartsWith(prefix))
			{
			   return prefix;
			}
		 }
		 
		 return null;
	 }

	 
	 public override bool CanParse(string text)
	 {
		 return FindPrefix(text) != null;
	 }

	 
	 public override CommandResult ParseCore(string text)
	 {
		 GlyphBox glyph = null;
		 string prefix = FindPrefix(text);
		 string rest = text.Substring(prefix.Length);
		 // Rest is passed by reference to the argument reader; whatever is left of it becomes the
		 // current name at the end.
		 System.Collections.Generic.List<string> arguments = Source.__na2ac1703ff47798cdf3dcf89(ref rest, TextUtils.BracketPair.Braces);
		 if (arguments.Count == 0)
		 {
			 throw new ParseException4(prefix + StringTable5.Lookup(-843776242));
		 }

		 smf settings = new smf();
		 settings.__n700236e5af390094d529ac93(true);
		 settings.__n209af8c60ecd271043da7e19(false);
		 Resolver.CopyPrintSettings(settings);
		 // The Resolver counter is raised for the layout and lowered after Ruler(). Scrolling is
		 // on only while the arguments are processed.
		 Resolver.__n3eecd9bb2197f7b74a6cffbf(Resolver.__nf1998012056cbab2a0d9be45() + 1);
		 Resolver.EndBatch();
		 Resolver.IsScrolling(true);
		 Source.__ndb40fde29c27ccec361eb842(true);
		 Source.__n0dabf2e0f261946bc13f5eae(arguments);
		 Resolver.IsScrolling(false);
		 ContentBuffer content = Resolver.Ruler();
		 Resolver.__n3eecd9bb2197f7b74a6cffbf(Resolver.__nf1998012056cbab2a0d9be45() - 1);
		 if (prefix == StringTable5.Lookup(-843784730))
		 {
			 if (!content.__nc39a318715d94e939a42a99f())
			 {
				 // The baseline sits 1.5 units past the content's downward extent. Left and width
				 // come from the first and last items when they are glyph boxes, otherwise from
				 // measured extents.
				 float baseline = TextUtils.MeasureExtent(content.binf(), TextUtils.Direction2.DownLogical) + 1.5f;
				 GlyphBox firstGlyph = content.binf()[0] as GlyphBox;
				 glyph = firstGlyph;
				 float left;
				 if (glyph != null)
				 {
					 left = glyph.ffxq();
				 }
				 else
				 {
					 left = TextUtils.MeasureExtent(content.binf(), TextUtils.Direction2.LeftLogical);
				 }

				 glyph = content.binf()[content.binf().Count - 1] as GlyphBox;
				 float width;
				 if (glyph != null)
				 {
					 width = glyph.ffxr() - left;
				 }
				 else
				 {
					 width = TextUtils.GetLogicalWidth(content.binf());
				 }

				 // Both points share y = baseline, so the shape is a horizontal segment from left
				 // to left + width, appended to the content.
				 ImageElement6 line = AppContext2.GetInstance().GetSettings()
				 		.CreateGradient(
						 Resolver.__nf4cdb1c5e8567f43c40eadb4(),
						 new float[] {left, baseline, left + width, baseline});
				 content.binb(ElementFactory7.CreateShape(Resolver.__nf4cdb1c5e8567f43c40eadb4(), new CommandResult[] {line}));
				 System.Collections.Generic.List<CommandResult> items = new System.Collections.Generic.List<CommandResult>();
				 GroupNode4 brush = AppContext2.GetInstance().GetSettings()
				 		.CreateBrush(content.binf().ToArray());
				 items.Add(brush);
				 CommandResult result = null;
				 if (items.Count != 0)
				 {
					 if (!Source.__nd1b663572df687e9fcce884f())
					 {
						 Resolver.CommitItems(items);
					 }

					 TextUtils.RemoveOfType(items, typeof(EmptyLine));
					 TextUtils.RemoveOfType(items, typeof(SymbolNode));
					 if (items.Count > 0)
					 {
						 // While measuring or suspended, the group is queued in PendingItems and
						 // result stays null; that null is still passed to Source.
						 if (!Resolver.IsMeasuring() && !Resolver.IsSuspended())
						 {
							 result = AppContext2.GetInstance().GetSettings().CreateBrush(items.ToArray());
						 }
						 else
						 {
							 CommandResult pending = ElementFactory7.CreateGroup(Resolver, items.ToArray());
							 Resolver.PendingItems().Add(pending);
						 }
					 }
				 }

				 Source.__n5d4d25d758afbfa02e90253f(result);
			 }
		 }

		 Source.__ndb40fde29c27ccec361eb842(false);
		 SetCurrentName(rest);
		 return null;
	 }

	 
	 /// <summary>
	 /// Dictionary.Add throws if a prefix is already registered.
	 /// </summary>
	 internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> parsers)
	 {
		 foreach (string prefix in Prefixes)
		 {
			parsers.Add(prefix, this);
		 }
	 }
}
