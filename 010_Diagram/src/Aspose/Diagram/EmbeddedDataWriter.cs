/*
 * Gathers the pieces of one embedded item through its Add methods: fonts, images, text shapes,
 * geometries and entry tables. WriteBody then emits them in that fixed category order and closes
 * with either a symbol record pair or a shape record, followed by a ShowFrame entry. Ids come from
 * the wrapped writer's NextId, and image keys come from GetGuidId. All Add calls must come before
 * WriteBody, which only writes what the collections already hold.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace Aspose.Diagram
{
	internal sealed class EmbeddedDataWriter : DocumentWrapper
	{
		private short id;
		private int width;
		private int height;
		/// <summary>
		/// These Hashtables are enumerated in WriteBody, so the items within one category come out
		/// in hash order, not in the order they were added.
		/// </summary>
		private System.Collections.Hashtable textShapes = new System.Collections.Hashtable();
		private System.Collections.Hashtable geometries = new System.Collections.Hashtable();
		private System.Collections.Hashtable entryTables = new System.Collections.Hashtable();
		private System.Collections.ArrayList fonts = new System.Collections.ArrayList();
		private System.Collections.Hashtable images = new System.Collections.Hashtable();
		private System.Collections.Hashtable extras = new System.Collections.Hashtable();

		public EmbeddedDataWriter(PageWriter2 writer, short id, System.Drawing.SizeF size) : base(writer)
		{
			this.id = id;
			this.width = UnitConverter2.PointsToTwentieths((double)size.Width);
			this.height = UnitConverter2.PointsToTwentieths((double)size.Height);
		}

		public void WriteBody(int frame, bool asSymbol)
		{
			string name;

			BinaryChunkWriter fontWriter = new BinaryChunkWriter(this.GetWrapped());
			foreach (FontFace font in this.fonts)
			{
				fontWriter.WriteEntry(font);
			}
			ShapeDataWriter imageWriter = new ShapeDataWriter(this.GetWrapped());
			foreach (System.Collections.DictionaryEntry imageEntry in this.images)
			{
				imageWriter.WriteShortData((byte[])imageEntry.Value, (short)imageEntry.Key);
			}
			GeometryWriter3 textWriter = new GeometryWriter3(this.GetWrapped());
			foreach (System.Collections.DictionaryEntry textEntry in this.textShapes)
			{
				textWriter.WriteGeometry((TextShape)textEntry.Value, (short)textEntry.Key);
			}
			ShapeDrawer shapeDrawer = new ShapeDrawer(this.GetWrapped());
			foreach (System.Collections.DictionaryEntry geometryEntry in this.geometries)
			{
				shapeDrawer.DrawShape((ShapeGeometry)geometryEntry.Value, (short)geometryEntry.Key);
			}
			foreach (System.Collections.DictionaryEntry tableEntry in this.entryTables)
			{
				EntryTable table = (EntryTable)tableEntry.Value;
				table.WriteEntries();
			}
			name = string.Format(StringTable.GetString2(-231347211), frame);
			if (asSymbol)
			{
				this.WriteSymbol(name, this.id);
			}
			else
			{
				FieldSpec spec = new FieldSpec(this.id, null, (short)frame, name);
				CellRecordWriter recordWriter = new CellRecordWriter(this.GetWrapped());
				recordWriter.WriteShapeRecord(spec);
			}
			this.GetOwner().iic(EntryFlag2.ShowFrame, 0);
		}

		public short AddBrush(TextShape shape)
		{
			// A font the wrapped writer does not report through HasStyle is queued for output. The
			// shape's characters are added to that font's metrics so every glyph the shape needs
			// is recorded.
			FontFace font = shape.GetTextStyle().yef();
			if (!this.GetWrapped().HasStyle(font))
			{
				this.fonts.Add(font);
			}
			GlyphMetrics metrics = this.GetWrapped().GetStyleObject(font);
			metrics.AddChars(shape.GetText());
			short key = this.GetWrapped().NextId();
			this.textShapes.Add(key, shape);
			return key;
		}

		public short AddPattern(ShapeGeometry geometry)
		{
			short key = this.GetWrapped().NextId();
			this.geometries.Add(key, geometry);
			// Images used by the geometry's fill target and by its owner's eva() fill are
			// registered as well, so they are written ahead of the shapes that use them.
			if (geometry.GetGeometryTarget() != null)
			{
				this.AddFillResources(geometry.GetGeometryTarget());
			}
			if (geometry.GetOwner3() != null && geometry.GetOwner3().eva() != null)
			{
				this.AddFillResources(geometry.GetOwner3().eva());
			}
			return key;
		}

		/// <summary>
		/// Only texture and hatch fills bring an image: a texture supplies its own image bytes, and
		/// a hatch gets bytes from HatchPatterns.jsu. Any other kind adds nothing.
		/// </summary>
		private void AddFillResources(MarkupNode node)
		{
			switch (node.GetSource())
			{
				default:
					return;
				case FillKind.Texture:
					this.AddImage(((TextureBrushSettings)(object)node).GetImageData());
					break;
				case FillKind.Hatch:
					this.AddImage(HatchPatterns.jsu((HatchBrushInfo)(object)node));
					break;
			}
		}

		public void AddImage(byte[] data)
		{
			// Images the wrapped writer already knows are skipped. A new image gets its key from
			// its original bytes before those bytes are converted to the document's format.
			if (!this.GetWrapped().HasGuid(data))
			{
				short key = this.GetWrapped().GetGuidId(data);
				data = ImageConverter.ConvertToFormat(data, this.GetWrapped().GetDocument().vlh());
				this.images[key] = data;
			}
		}

		public void AddGeometry(EntryTable table)
		{
			// Keyed by table kind, so a second table of the same kind makes Hashtable.Add throw an
			// ArgumentException.
			this.entryTables.Add(table.Kind(), table);
		}

		public void AddExtra(short key, ShapeHyperlink link)
		{
			this.extras[key] = link;
		}

		private void WriteSymbol(string name, short characterId)
		{
			// Writes two tagged records through the header writer. The DoAbc record holds the
			// value 1, the name and the patched ccg.vdq() bytes; the SymbolClass record holds 1,
			// characterId and the name.
			RecordHeaderWriter header = new RecordHeaderWriter(this.GetWrapped());
			header.yuh();
			this.GetOwner().iie(1);
			this.GetOwner().iic(name);
			string code = System.Convert.ToBase64String(ccg.vdq());
			string placeholder = System.Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(StringTable.GetString2(-231347258)));
			string replacement = System.Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(name));
			// The placeholder is replaced by editing the Base64 text, and the last two characters
			// of each encoding are cut because they depend on padding or the following bytes. The
			// match only works where the placeholder starts at a byte offset that is a multiple of
			// three.
			code = code.Replace(placeholder.Substring(0, (int)placeholder.Length - 2), replacement.Substring(0, (int)replacement.Length - 2));
			this.GetOwner().iic(System.Convert.FromBase64String(code));
			header.yuh(EntryFlag2.DoAbc);
			header.yuh();
			this.GetOwner().iid(1);
			this.GetOwner().iid((int)characterId);
			this.GetOwner().iic(name);
			header.yuh(EntryFlag2.SymbolClass);
		}

		public short Id()
		{
			return this.id;
		}

		public int Width()
		{
			return this.width;
		}

		public int Height()
		{
			return this.height;
		}

		public System.Collections.Hashtable GetExtras()
		{
			return this.extras;
		}
	}
}
