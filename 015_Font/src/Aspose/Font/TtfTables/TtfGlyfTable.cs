using System;
using System.IO;
using System.Collections.Generic;

using Aspose.Font.Glyphs;
using Aspose.Font.Sources;
using Aspose.Font.Ttf;
using Aspose.Font.RenderingPath;

namespace Aspose.Font.TtfTables
{
	/// <summary>
	/// TrueType glyf table class (TrueType Reference Manual, chapter 5.3.2)
	/// The glyph data table in a TrueType font is in an entry with a tag name of <b>glyf</b>. 
	/// This table contains the data that describes the appearance of glyphs in the font. 
	/// For each glyph within a font, there is an entry in the <b>glyf</b> table that provides complete information for rendering the glyph.
	/// </summary>
	public partial class TtfGlyfTable: TtfTableBase
	{
		/// <summary>
		/// Stream built from the stored glyph data. Reset to null whenever glyph data is added;
		/// use BuildStreamSource() to get it.
		/// </summary>
		StreamSource glyphStreamSource;

		/// <summary>
		/// Collection of all glyph binary codes in order that they are indexed in table (indexies).
		/// </summary>
		private List<byte[]> glyphDataList = new List<byte[]>();
		
		/// <summary>
		/// Collection of all glyph string keys and glyph indexies. Glyph string keys are calculated with GetAltKey(Glyph) method.
		/// </summary>
		private Dictionary<string, ushort> glyphIndexByKey = new Dictionary<string, ushort>();

		internal TtfGlyfTable(TtfTableRepository ownerRepository, Aspose.Font.Ttf.TtfFont ttfFont)
			: base(ownerRepository, ttfFont)
		{
		}

		internal TtfGlyfTable(TableRecord3 data, uint offset, uint length, uint checkSum)
			: base(data, offset, length, checkSum)
		{
		}

		/// <summary>
		/// Gets the <b>glyf</b> table tag for finding the table in the font file.
		/// </summary>
		public static string Tag
		{
			get { return StringDecoder.GetString(1905221564); }
		}
       
		/// <summary>
		/// Determines whether the font contains a glyph with the specified index.
		/// </summary>
		/// <param name="glyphIndex">Index of the glyph.</param>
		/// <returns><b>true</b> if the font contains a glyph with the specified 
		/// index; otherwise, <b>false</b>.</returns>
		public virtual bool ContainsGlyph(int glyphIndex)
		{
			return (glyphIndex >= 0 && glyphIndex < this.TtfTables.MaxpTable.NumGlyphs);
		}

		/// <summary>Used to load the glyph.</summary>
		/// <param name="glyphIndex">Index of the glyph in the font file.</param>
		/// <returns>Glyph</returns>       
		public virtual Glyph GetGlyph(uint glyphIndex)
		{
			if ((int)GetOwnerFont().GetSourceKind() == 0 && glyphIndex >= this.TtfTables.MaxpTable.NumGlyphs)
			{
				return null;
			}
			else
			{
				return this.LoadGlyphByGlyphIndex((int)glyphIndex);
			}			
		}

		/// <summary>Collects the ids of the components of a composite glyph.</summary>
		/// <param name="gidById">Index of the glyph.</param>
		/// <param name="allGlyphId">List the component glyph ids are added to.</param>
		internal void CollectComponentGlyphIds(int gidById, GlyphIdList allGlyphId)
		{
			ushort flags;
			uint curOffset;
			BinaryFontReader reader = new BinaryFontReader(GetOwnerFont().GetGlyphStream(gidById));
			try
			{
				if (gidById < 0 || gidById + 1 >= this.TtfTables.LocaTable.Offsets.Count)
					return;

				curOffset = this.TtfTables.LocaTable.Offsets[gidById];

				// no data for this glyph
				if (Math.Abs((int)(this.TtfTables.LocaTable.Offsets[gidById + 1] - curOffset)) <= 0)
					return;

				reader.SeekTo(GetTableOffset() + curOffset);

				if (reader.ReadInt16() >= 0) // no composite?
					return;

				//skip the bounding box
				reader.SeekTo(reader.GetPosition() + 8L);

				do
				{
					flags = reader.ReadUInt16();
					GlyphUInt32Id cacheKey = new GlyphUInt32Id(reader.ReadUInt16());
					if (!allGlyphId.Contains(cacheKey))
					{
						allGlyphId.Add(cacheKey);
					}

					if ((flags & (1 << 5)) == 0)
					{
						// no more components in glyph
						return;
					}

					// bit in flags tells how many bytes in arguments
					int args_length;
					if ((flags & 1) != 0)
					{
						args_length = 4;
						// 2 bytes for both arguments                        
					}
					else
					{
						args_length = 2;
						// 1 byte for both arguments
					}

					if ((flags & (1 << 3)) != 0)
					{
						args_length += 2;
						// scale is present
					}
					else if ((flags & (1 << 6)) != 0)
					{
						args_length += 4;
						// scale separate in x and y
					}

					if ((flags & (1 << 7)) != 0)
					{
						args_length += 8;
						// 2x2 matrix
					}
					reader.SeekTo(reader.GetPosition() + args_length); // skip arguments
				}
				while ((flags & (1 << 5)) != 0); // while there's one more component                
			}
			finally
			{
				((IDisposable)reader).Dispose();
			}
		}

		/// <summary>Used to load the glyph.</summary>
		/// <param name="glyphIndex">Index of the glyph in the font file.</param>
		/// <returns>Glyph</returns>
		private Glyph LoadGlyphByGlyphIndex(int glyphIndex)
		{
			Aspose.Font.Glyphs.Glyph glyph;

			var reader = (!this.IsCompact())
							 ? new BinaryFontReader(GetOwnerFont().GetGlyphStream(glyphIndex))
							 : new BinaryFontReader(this.BuildStreamSource());

			try
			{
				int recursionDepth = 0;
				LoadGlyph(reader, glyphIndex, out glyph, ref recursionDepth);
						
				glyph.SetUnitsPerEM((int)this.TtfTables.HeadTable.UnitsPerEM);
			}
			catch (System.IO.EndOfStreamException endOfStreamException)
			{
				Diagnostics2.Trace(string.Format(StringDecoder.GetString(1905196465), glyphIndex, endOfStreamException.ToString()));
				glyph = new Aspose.Font.Glyphs.Glyph();				
				glyph.SetUnitsPerEM((int)this.TtfTables.HeadTable.UnitsPerEM);
				glyph.SetState(GlyphState.ParsedWithErrors);
			}
			finally
			{
				((IDisposable)reader).Dispose();
			}

			return glyph;
		}

		/// <summary>
		/// Reads glyph data from the source and initializes an instance of Glyph with this data.
		/// </summary>
		/// <param name="reader">Reader over the table data.</param>
		/// <param name="glyphIndex">Index of the glyph.</param>
		/// <param name="glyph">The loaded glyph.</param>
		/// <param name="recursionDepth">Depth of nested composite glyphs.</param>
		void LoadGlyph(BinaryFontReader reader, int glyphIndex, out Glyph glyph, ref int recursionDepth)
		{						
			uint start;
			uint end;					
			
			if (GetOwnerFont() is GlyphDataSource)
			{
				start = 0;
				end = (uint)reader.GetLength(); // one glyph
			} else if (glyphIndex < 0 || glyphIndex + 1 >= this.TtfTables.LocaTable.Offsets.Count)
			{
				// no location entry for this glyph
				start = 0;
				end = 0;
			} else
			{
				start = this.TtfTables.LocaTable.Offsets[glyphIndex];
				end = this.TtfTables.LocaTable.Offsets[glyphIndex + 1];
			}						

			// find bearings
			double leftSideBearings = 0;
			double advanceWidth = 0;
			double topSideBearing = 0;
			double dvw = 0;

			var bBox = new FontBBox();
			leftSideBearings = 0;
			topSideBearing = 0;

			if (this.TtfTables.HmtxTable != null)
			{
				if (this.TtfTables.HmtxTable.HMetrics.Count == 1)
				{
					// If the font is monospaced only one entry need be in the array, but that entry is required and shall be the 
					// advance width of all glyphs	
					advanceWidth = this.TtfTables.HmtxTable.HMetrics[0].AdvanceWidth;

					if (this.TtfTables.HmtxTable.LeftSidebearings.Length > 0)
					{
						leftSideBearings = this.TtfTables.HmtxTable.LeftSidebearings[0];
					}
				}
				else if (glyphIndex <= this.TtfTables.HmtxTable.HMetrics.Count - 1)
				{
					// every glyph contains own metrics
					advanceWidth = this.TtfTables.HmtxTable.HMetrics[glyphIndex].AdvanceWidth;
					leftSideBearings = this.TtfTables.HmtxTable.HMetrics[glyphIndex].LeftSideBearing;
				}
				else if (glyphIndex < this.TtfTables.MaxpTable.NumGlyphs)
				{
					// same advance for the rest of the glyphs
					advanceWidth = this.TtfTables.HmtxTable.AdditionalAdvanceWidth;

					// left sidebearings table
					var leftSidebearingsIndex = glyphIndex - this.TtfTables.HmtxTable.HMetrics.Count;
					if (leftSidebearingsIndex >= 0 && leftSidebearingsIndex < this.TtfTables.HmtxTable.LeftSidebearings.Length)
					{
						leftSideBearings = this.TtfTables.HmtxTable.LeftSidebearings[leftSidebearingsIndex];
					}
				}
				else if (this.TtfTables.HheaTable != null)
				{
					// same advance for the rest of the glyphs
					advanceWidth = this.TtfTables.HheaTable.AdvanceWidthMax;

					// left sidebearings table
					var leftSidebearingsIndex = glyphIndex - this.TtfTables.HmtxTable.HMetrics.Count;
					if (leftSidebearingsIndex >= 0 && leftSidebearingsIndex < this.TtfTables.HmtxTable.LeftSidebearings.Length)
					{
						leftSideBearings = this.TtfTables.HmtxTable.LeftSidebearings[leftSidebearingsIndex];
					}
				}
			}

			if (Math.Abs((int)(end - start)) > 0)
			{
				reader.SeekTo(GetTableOffset() + start);

				// number of contours in glyph representation
				short numcontours = reader.ReadInt16();

				//Bounding box                    

				Int16 xMin = reader.ReadShort();
				Int16 yMin = reader.ReadShort();
				Int16 xMax = reader.ReadShort();
				Int16 yMax = reader.ReadShort();

				bBox = new FontBBox();

				bBox.SetXMin(xMin);
				bBox.SetYMin(yMin);
				dvw = yMin;

				bBox.SetYMax(yMax);
				bBox.SetXMax(xMax);

				// check if composite 
				if (numcontours > -1)
				{
					// simple glyph
					glyph = new Aspose.Font.Glyphs.Glyph();
					LoadSimpleGlyph(reader, glyphIndex, glyph, start, numcontours);
				}
				else
				{                     
					var compositeGlyph = new CompositeGlyph();
					glyph = compositeGlyph;
					LoadCompositeGlyph(reader, glyphIndex, ref recursionDepth, compositeGlyph);
					if (recursionDepth >= 50)
						glyph.SetState(GlyphState.ParsedWithErrors);
				}
			}
			else
			{
				glyph = new Aspose.Font.Glyphs.Glyph();
				glyph.SetBaseGlyph(new Glyph.SourceDescription(GetOwnerFont(), new Aspose.Font.Glyphs.GlyphUInt32Id((uint)glyphIndex), new byte[0]));

				// the glyph has no outlines
				OutlineData emptyOutline = OutlineData.CreateEmpty();
				glyph.SetOutline(emptyOutline);
			}
					
			glyph.SetLeftSidebearingX(leftSideBearings);
			glyph.SetLeftSidebearingY(topSideBearing);
			glyph.SetWidthVectorX(advanceWidth);
			glyph.SetWidthVectorY(dvw);
			glyph.SetGlyphBBox(bBox);
		}

		/// <summary>
		/// Loads a simple (not composite) glyph data from table considering that offset is the certain 
		/// position in table and this portion data really refer to the simple glyph. 
		/// </summary>
		/// <param name="reader">Reader positioned after the glyph header.</param>
		/// <param name="glyphIndex">Index of the glyph.</param>
		/// <param name="glyph">Glyph to fill.</param>
		/// <param name="offset">Offset of the glyph data from the start of the table.</param>
		/// <param name="numcontours">Number of contours.</param>
		private void LoadSimpleGlyph(BinaryFontReader reader, int glyphIndex, Aspose.Font.Glyphs.Glyph glyph, uint offset, short numcontours)
		{
			if (numcontours == 0)
			{
				// zero contour
				var brp = OutlineData.CreateEmpty();
				glyph.SetOutline(brp);
				return;
			}			

			var sp = OutlineData.CreateNew();
			glyph.SetOutline(sp);
			sp.PointCount = numcontours;
			sp.ContourEnds = new UInt16[numcontours];						

			for (int i = 0; i < numcontours; i++)
			{
				sp.ContourEnds[i] = reader.ReadUInt16();
			}

			ushort instructionLength = reader.ReadUInt16();
			sp.Hints = new byte[instructionLength];
			if (instructionLength < 8)
			{
				for (int i = 0; i < instructionLength; i++)
				{
					sp.Hints[i] = reader.ReadUInt8Checked();
				}
			}
			else
			{
				reader.ReadBytesInto(instructionLength, sp.Hints, 0);
			}

			sp.FlagCount = 0;
			foreach (ushort ep in sp.ContourEnds)
			{
				if (sp.FlagCount < ep)
					sp.FlagCount = ep;
			}
			sp.FlagCount++; // starting from zero, but number of points must be number of last point plus one

			sp.IsImplied = new bool[sp.FlagCount];
			sp.IsVisited = new bool[sp.FlagCount];
			sp.PointFlags = new byte[sp.FlagCount];
			for (int i = 0; i < sp.FlagCount; i++)
			{
				byte flags = reader.ReadUInt8Checked();
				sp.PointFlags[i] = flags;
				if ((flags & 8) != 0)
				{                    
					int count = reader.ReadUInt8Checked();                    
					for (int j = 0; j < count && i + 1 < sp.FlagCount; j++)
					{						
						i++;
						sp.PointFlags[i] = flags;
					}
				}
			}

			sp.XCoords = new double[sp.FlagCount];
			short x = 0;
			short delta;
			byte flag;
			for (int i = 0; i < sp.FlagCount; i++)
			{
				flag = sp.PointFlags[i];
				if ((flag & 2) != 0)
				{
					// flag bit controls X sign
					if ((flag & 16) != 0)
					{
						delta = reader.ReadUInt8Checked();
					}
					else
					{
						delta = (short)-reader.ReadUInt8Checked();
					}
				}
				else if ((flag & 16) != 0)
				{
					// flag bit controls do repeat of coordinates
					delta = 0;
				}
				else
				{
					delta = reader.ReadInt16();
				}

				x += delta;
				sp.XCoords[i] = x;
			}

			sp.YCoords = new double[sp.FlagCount];
			x = 0;
			for (int i = 0; i < sp.FlagCount; i++)
			{
				flag = sp.PointFlags[i];
				if ((flag & 4) != 0)
				{
					// flag bit controls Y sign
					if ((flag & 32) != 0)
					{
						delta = reader.ReadUInt8Checked();
					}
					else
					{
						delta = (short)-reader.ReadUInt8Checked();
					}
				}
				else if ((flag & 32) != 0)
				{
					// flag bit controls do repeat of coordinates
					delta = 0;
				}
				else
				{
					delta = reader.ReadInt16();
				}

				x += delta;
				sp.YCoords[i] = x;
			}

			uint currentpos = (uint)reader.GetPosition();
			reader.SeekTo(GetTableOffset() + offset);

			glyph.SetBaseGlyph(new Glyph.SourceDescription(GetOwnerFont(), new Aspose.Font.Glyphs.GlyphUInt32Id((uint)glyphIndex), reader.ReadBytes((int)(currentpos - (GetTableOffset() + offset)))));
		}

		/// <summary>
		/// Loads the components of a composite glyph and, if present, its instructions.
		/// </summary>
		/// <param name="reader">Reader positioned after the glyph header.</param>
		/// <param name="glyphIndex">Index of the composite glyph.</param>
		/// <param name="recursionDepth">Depth of nested composite glyphs.</param>
		/// <param name="compositeGlyph">Glyph the components are added to.</param>
		private void LoadCompositeGlyph(BinaryFontReader reader, int glyphIndex, ref int recursionDepth, CompositeGlyph compositeGlyph)
		{
			recursionDepth = recursionDepth + 1;
			TransformationMatrix matrix;
			ushort flags;
			ushort componentIndex;
			do
			{
				flags = reader.ReadUInt16();
				componentIndex = reader.ReadUInt16();
				matrix = new TransformationMatrix();

				short argument1, argument2;
				if ((flags & 1) != 0)
				{
					// 2 bytes for both arguments
					argument1 = reader.ReadInt16();
					argument2 = reader.ReadInt16();
				}
				else
				{
					// 1 byte for both arguments
					argument1 = reader.ReadInt8();
					argument2 = reader.ReadInt8();
				}

				if ((flags & (1 << 3)) != 0)
				{
					// scale is present
					matrix.A = reader.ReadF2Dot14();
					matrix.D = matrix.A;
				}
				else if ((flags & (1 << 6)) != 0)
				{
					// scale separate in x and y
					matrix.A = reader.ReadF2Dot14();
					matrix.D = reader.ReadF2Dot14();
				}
				else if ((flags & (1 << 7)) != 0)
				{
					// 2x2 matrix
					matrix.A = reader.ReadF2Dot14();
					matrix.B = reader.ReadF2Dot14();
					matrix.C = reader.ReadF2Dot14();
					matrix.D = reader.ReadF2Dot14();
				}

				matrix.TX = Math.Max(Math.Abs(matrix.A), Math.Abs(matrix.B));
				matrix.TY = Math.Max(Math.Abs(matrix.C), Math.Abs(matrix.D));
				if (Math.Abs(Math.Abs(matrix.A) - Math.Abs(matrix.C)) <= 0d)
				{
					matrix.TX = 2d * matrix.TX;
				}
				if (Math.Abs(Math.Abs(matrix.B) - Math.Abs(matrix.D)) <= 0d)
				{
					matrix.TY = 2d * matrix.TY;
				}
				if ((flags & 2) != 0)
				{
					// arguments are offsets
					matrix.TX *= argument1;
					matrix.TY *= argument2;
				}

				long position = reader.GetPosition();
				if (recursionDepth >= 50)
				{
					break;
				}

				if (glyphIndex != componentIndex)
				{
					Glyph componentGlyph = null;
					if (GetOwnerFont() is GlyphDataSource)
					{
						StreamSource componentSource = ((GlyphDataSource)GetOwnerFont()).GetGlyphStream(componentIndex);
						if (componentSource != null)
						{
							BinaryFontReader componentReader = new BinaryFontReader(componentSource);
							try
							{
								LoadGlyph(componentReader, componentIndex, out componentGlyph, ref recursionDepth);
							}
							finally
							{
								((IDisposable)componentReader).Dispose();
							}
						}
					}
					else
					{
						LoadGlyph(reader, componentIndex, out componentGlyph, ref recursionDepth);
					}

					if (componentGlyph != null)
					{
						compositeGlyph.Components.Add(new CompositeGlyphComponent(componentGlyph, matrix, flags, argument1, argument2));
					}
				}

				reader.SeekTo(position);
			}
			while ((flags & (1 << 5)) != 0); // while there's one more component

			if ((flags & (1 << 8)) != 0)
			{
				// instructions follow the last component
				byte[] instructions = new byte[reader.ReadUInt16()];
				for (int i = 0; i < instructions.Length; i++)
				{
					instructions[i] = reader.ReadUInt8Checked();
				}
				((OutlineData)compositeGlyph.GetOutline()).Hints = instructions;

				try
				{
					if (GetOwnerFont().GetFontInfo().IsInstructionsExecutionEnabled())
					{
						var interpreter = new InstructionInterpreter(this.TtfTables.PrepTable.Program, this.TtfTables.PrepTable.GetOwnerFont());
						interpreter.Execute();
						interpreter.state.Attach(compositeGlyph);
						interpreter = new InstructionInterpreter((Glyph)compositeGlyph, GetOwnerFont(), interpreter.state);
						interpreter.Execute();
					}
				}
				catch (Exception ex)
				{
					if (FontEnvironment.Current.Strictness == FontEnvironment.ParsingStrictness.Tolerant)
					{
						ErrorLogger.Instance().GetPrimaryProvider().GetLogger().Debug(ex);
					}
					else
					{
						throw;
					}
				}
			}

			compositeGlyph.SetBaseGlyph(new Glyph.SourceDescription(GetOwnerFont(), new Aspose.Font.Glyphs.GlyphUInt32Id((uint)glyphIndex), null));
		}

		/// <summary>Returns true if the data of the glyph has already been stored in this table.
		/// </summary>
		/// <param name="glyph">The glyph to test.</param>
		/// <returns>True if the glyph has a source and its key is registered.</returns>
		internal bool HasCachedGlyph(Glyph glyph)
		{
			if (!object.ReferenceEquals(glyph.GetBaseGlyph(), Glyph.SourceDescription.Empty))
			{
				string key = GetAltKey(glyph);
				return glyphIndexByKey.ContainsKey(key);
			}
			return false;
		}

		/// <summary>Gets the index under which the glyph data is stored in this table.
		/// Available only if HasCachedGlyph(Glyph) method returns true.</summary>
		/// <param name="glyph">The glyph to get the index of.</param>
		/// <returns>The index of the stored glyph data.</returns>
		internal ushort GetCachedGlyphIndex(Glyph glyph)
		{
			string key = GetAltKey(glyph);
		
			ushort elemIndex = glyphIndexByKey[key];
			return elemIndex;
		}

		/// <summary>Registers the glyph key with the glyph's own id.</summary>
		/// <param name="glyph">The glyph to register.</param>
		/// <returns>The key of the glyph.</returns>
		internal string RegisterGlyphKey(Glyph glyph)
		{
			string key = GetAltKey(glyph);
			glyphIndexByKey[key] = (ushort)((GlyphUInt32Id)glyph.GetBaseGlyph().GetGlyphId()).Value;
			return key;
		}

		/// <summary>Removes the glyph key from the registered keys.</summary>
		/// <param name="key">The key to remove.</param>
		internal void RemoveGlyphKey(string key)
		{
			glyphIndexByKey.Remove(key);
		}

		static void WriteEdge(ContourList contour, int x, int y, byte bflags, ref int cx, ref int cy)
		{
			ContourPoint newpoint = default(ContourPoint);
			newpoint.Flags |= bflags;
			newpoint.DeltaX = x - cx;
			newpoint.DeltaY = y - cy;
			contour.Add(newpoint);
			cx = x;
			cy = y;
		}

		/// <summary>
		/// Sets the output binary data of the glyph in the glyf table format.
		/// Data of a glyph not stored before is added to this table.
		/// </summary>
		/// <param name="glyph">Glyph which should be serialized to the ttf format.</param>
		/// <param name="glyphData">The ttf serialization of the glyph.</param>
		/// <param name="isNewGlyph">Defines whether the glyph data was added to the table by this call.</param>
		internal void GetGlyphData(Glyph glyph, out byte[] glyphData, out bool isNewGlyph)
		{
			string key = GetAltKey(glyph);			
			if (key == null || !glyphIndexByKey.ContainsKey(key))
			{
				if (glyph.State == GlyphState.ParsedWithErrors)
				{
					// Object states that parsing was done with errors, so let's write dummy, empty glyph
					glyphData = new byte[0];					

					this.glyphDataList.Add(glyphData);
					this.glyphStreamSource = null;					
					isNewGlyph = true;

					if (key != null)
					{
						glyphIndexByKey[key] = (ushort)(glyphDataList.Count - 1);				
					}
					return;
				}

				bool hasInstructions = false;
				byte[] instructions = null;
				OutlineData outline = glyph.GetOutline() as OutlineData;
				if (outline != null && outline.Hints != null && outline.Hints.Length != 0)
				{
					hasInstructions = true;
					instructions = outline.Hints;
				}

				Aspose.Font.Glyphs.CompositeGlyph cg = glyph as Aspose.Font.Glyphs.CompositeGlyph;
				if (cg == null
					&& GetOwnerFont().GetOuterSource() != null
					&& !object.ReferenceEquals(glyph.GetBaseGlyph(), Glyph.SourceDescription.Empty)
					&& this.IsSameSourceFont(GetOwnerFont().GetOuterSource(), glyph.GetBaseGlyph().GetSourceRecord()))
				{
					// the glyph comes from the same font source, its original data is reused
					glyphData = glyph.GetBaseGlyph().GetData();
				}
				else if (cg != null && cg.Components.Count > 0)
				{
					using (MemoryStream stream = new MemoryStream())
					{
						using (BigEndianWriter cwriter = new BigEndianWriter(stream))
						{
							cwriter.WriteInt16(-1);
							cwriter.WriteInt16((Int16)glyph.GlyphBBox.XMin);
							cwriter.WriteInt16((Int16)glyph.GlyphBBox.YMin);
							cwriter.WriteInt16((Int16)glyph.GlyphBBox.XMax);
							cwriter.WriteInt16((Int16)glyph.GlyphBBox.YMax);

							for (int i = 0; i < cg.Components.Count; i++)
							{
								var component = cg.Components[i];
								ushort flags = 0;
								if ((component.GetFlags() & 1) != 0)
									flags |= 1;
								flags |= (1 << 7); // the 2x2 matrix is always written
							
								if ((component.GetFlags() & (1 << 1)) != 0)
									flags |= 2;
								if (i < cg.Components.Count - 1)
									flags |= (1 << 5); // more components
								else if (hasInstructions)
									flags |= (1 << 8); // instructions follow

								cwriter.WriteUInt16(flags);
								string compkey = GetAltKey(cg.Components[i].Glyph);
								ushort glyphord = glyphIndexByKey[compkey];
								cwriter.WriteUInt16(glyphord);

								var x = component.GetArgument1();
								var y = component.GetArgument2();
								
								if ((flags & 1) != 0)
								{
									cwriter.WriteInt16(x);
									cwriter.WriteInt16(y);
								}
								else
								{
									cwriter.WriteUInt8((byte)x);
									cwriter.WriteUInt8((byte)y);
								}

								cwriter.WriteF2Dot14(component.Matrix.A);
								cwriter.WriteF2Dot14(component.Matrix.B);
								cwriter.WriteF2Dot14(component.Matrix.C);
								cwriter.WriteF2Dot14(component.Matrix.D);
							}

							if (hasInstructions)
							{							
								cwriter.WriteUInt16((ushort)instructions.Length);
								for (int i = 0; i < instructions.Length; i++)
								{
									cwriter.WriteByte(instructions[i]);
								}
							}
						}
						stream.Close();
						glyphData = stream.ToArray();
					}
				}
				else
				{
					List<ContourList> contours = GetContours(glyph.Path);
					using (MemoryStream stream = new MemoryStream())
					{
						using (BigEndianWriter cwriter = new BigEndianWriter(stream))
						{
							if (contours.Count > 0)
							{
								cwriter.WriteInt16((Int16)contours.Count);
								cwriter.WriteInt16((Int16)glyph.GlyphBBox.XMin);
								cwriter.WriteInt16((Int16)glyph.GlyphBBox.YMin);
								cwriter.WriteInt16((Int16)glyph.GlyphBBox.XMax);
								cwriter.WriteInt16((Int16)glyph.GlyphBBox.YMax);
								int contourPointTotal = 0;
								foreach (ContourList contour in contours)
								{
									contourPointTotal += contour.Count;
									cwriter.WriteUInt16((ushort)(contourPointTotal - 1));
								}

								if (!hasInstructions)
								{
									cwriter.WriteUInt16(0); 
								}
								else
								{
									cwriter.WriteUInt16((ushort)instructions.Length);
									for (int i = 0; i < instructions.Length; i++)
									{
										cwriter.WriteByte(instructions[i]);
									}                            
								}

								// writing flags, then X and Y deltas
								foreach (ContourList contour in contours)
								{
									for (int i = 0; i < contour.Count; i++)
									{
										cwriter.WriteByte(contour[i].Flags);
									}
								}
								foreach (ContourList contour in contours)
								{
									for (int i = 0; i < contour.Count; i++)
									{
										cwriter.WriteInt16((Int16)contour[i].DeltaX);
									}
								}
								foreach (ContourList contour in contours)
								{
									for (int i = 0; i < contour.Count; i++)
									{
										cwriter.WriteInt16((Int16)contour[i].DeltaY);
									}
								}
							}
						}
						stream.Close();
						glyphData = stream.ToArray();
					}
				}
				
				this.glyphDataList.Add(glyphData);
				this.glyphStreamSource = null;				
				isNewGlyph = true;

				if (key != null)
				{
					glyphIndexByKey[key] = (ushort)(glyphDataList.Count - 1);					
				}
				return;
			}
			// it's a copy of early formed glyph
			ushort ind = glyphIndexByKey[key];

			glyphData = glyphDataList[ind];
			isNewGlyph = false;
		}

		/// <summary>Generates string alternative key for safe and exact
		/// determining of glyph being added whether added before.
		/// </summary>
		/// <param name="glyph">Glyph to get string key from.</param>
		/// <returns>The string contains hash code of the glyph source and 
		/// the glyph id, or null if the glyph has no source.</returns>
		static string GetAltKey(Glyph glyph)
		{
			if (!object.ReferenceEquals(glyph.GetBaseGlyph(), Glyph.SourceDescription.Empty))
			{
				int keyHashCode = glyph.GetBaseGlyph().GetSourceRecord().GetHashCode();
				uint glyphId = ((GlyphUInt32Id)glyph.GetBaseGlyph().GetGlyphId()).Value;
				string key = string.Format("{0}_{1}", keyHashCode, glyphId);
				return key;
			}
			else
			{
				return null;
			}
		}

		private uint GetTableOffset()
		{
			if (!IsCompact())
			{
				return this.Offset;
			}
			else return 0;
		}

		/// <summary>
		/// Function for fast writing table into font.
		/// </summary>
		/// <param name="data">Array with glyph table</param>
		/// <param name="newLength">glyph table length</param>
		/// <param name="newCheckSum">glyph table checkSum</param>
		internal override void WriteTableData(out byte[] data, out uint newLength, out uint newCheckSum)
		{
			if (!this.IsCompact())
			{
				base.WriteTableData(out data, out newLength, out newCheckSum);
			}
			else
			{
				using (var stream = new MemoryStream())
				{
					using (var writer = new BigEndianWriter(stream, true))
					{
						foreach (byte[] newBinaryGlyphData in this.glyphDataList)
						{
							writer.WriteBytes(newBinaryGlyphData);
						}

						this.ProcessData(writer, stream, out data, out newLength, out newCheckSum);
					}
				}
			}	
		}

		private StreamSource BuildStreamSource()
		{
			if (glyphStreamSource != null)
				return glyphStreamSource;

			byte[] buff;
			using (var ms = new MemoryStream())
			{
				using (BigEndianWriter writer = new BigEndianWriter(ms, true))
				{
					foreach (byte[] content in glyphDataList)
						writer.WriteBytes(content);
				}
				buff = ms.GetBuffer();
			}
			glyphStreamSource = new ByteContentStreamSource(buff);
			return glyphStreamSource;
		}

		internal StreamSource GetStreamSource()
		{
			if (this.glyphStreamSource == null)
				throw new Exception("internal error");
			return this.glyphStreamSource;
		}

		/// <summary>Determines whether two font records refer to the same font source: the same file,
		/// the same stream length, the same font name and the same number of glyphs.</summary>
		/// <param name="providedGlyf1">The first font record.</param>
		/// <param name="providedGlyf2">The second font record.</param>
		/// <returns>True, if both records refer to the same font source.</returns>
		private bool IsSameSourceFont(TableRecord3 providedGlyf1, TableRecord3 providedGlyf2)
		{
			if (providedGlyf1 == null || providedGlyf2 == null)
				return false;

			var source1 = providedGlyf1.GetFileInfo();
			var source2 = providedGlyf2.GetFileInfo();

			if (source1 == null || source2 == null)
				return false;

			if (!object.Equals(source1.FileName, source2.FileName))
				return false;

			if (!object.Equals(source1.FileExtension, source2.FileExtension))
				return false;

			var stream1 = source1.StreamSource.GetFontStream();
			var stream2 = source2.StreamSource.GetFontStream();

			if (!stream1.CanRead || !stream2.CanRead || !stream1.CanSeek || !stream2.CanSeek)
				return false;

			if (stream1.Length != stream2.Length)
				return false;

			if (!object.Equals(providedGlyf1.GetFontInfo().FontName, providedGlyf2.GetFontInfo().FontName))
				return false;

			if (providedGlyf1.GetFontInfo().NumGlyphs != providedGlyf2.GetFontInfo().NumGlyphs)
				return false;

			return true;
		}
		
		
		/// <summary>TrueType outline point: flags and offsets from the previous point.</summary>
		internal struct ContourPoint
		{
			public byte Flags;
			public int DeltaX;
			public int DeltaY;
		}

		/// <summary>Wraps a single contour consisting of TrueType outline points.
		/// </summary>
		private struct ContourWrapper
		{
			/// <summary>Initialize each instance with the given contour.</summary>
			public ContourWrapper (ContourList edges) 
			{
				this.contour = edges;
			}

			/// <summary>The particular contour description.</summary>
			private ContourList contour;
		}

		/// <summary>Converts a glyph path into TrueType contours; cubic curves are approximated
		/// by two off-curve points.</summary>
		/// <param name="sp">The path to convert.</param>
		/// <returns>The contours of the path.</returns>
		internal static List<ContourList> GetContours(SegmentPath sp)
		{            
			ContourList contour;
			CurveTo cto;

			List<ContourList> contours = new List<ContourList>();
			contour = null;
            
			int x = 0;
			int y = 0;
			foreach (IPathSegment s in sp.Segments)
			{
				if (s is ClosePath)
				{
					contour = null;
				}
				else
				{
					if (contour == null)
					{
						contour = new ContourList();
						contours.Add(contour);
					}
					{
						MoveTo to = s as MoveTo;
						if (to != null)
						{

							WriteEdge(contour, (int)to.X, (int)to.Y, 1, ref x, ref y);
							continue;
						}
					}

					{
						LineTo to2 = s as LineTo;
						if (to2 != null)
						{
							WriteEdge(contour, (int)to2.X, (int)to2.Y, 1, ref x, ref y);
							continue;
						}
					}

					if ((cto = s as CurveTo) != null)
					{
						int current_x = x, current_y = y;
						WriteEdge(contour, (int)(((cto.X1 * 3) + current_x) / 4), (int)(((cto.Y1 * 3) + current_y) / 4), 0, ref x, ref y);
						WriteEdge(contour, (int)(((cto.X2 * 3) + cto.X3) / 4), (int)(((cto.Y2 * 3) + cto.Y3) / 4), 0, ref x, ref y);
						WriteEdge(contour, (int)cto.X3, (int)cto.Y3, 1, ref x, ref y);
						continue;
					}
				}
			}
			return contours;
		}

		/// <summary>Rebuilds the table from two sets of glyphs, storing the glyphs of both
		/// in ascending order of their ids.</summary>
		/// <param name="completedGlyphs">The first set of glyphs.</param>
		/// <param name="cachedGlyphs">The second set of glyphs.</param>
		internal void MergeGlyphs(SortedDictionary<int, Glyph> completedGlyphs, SortedDictionary<int, Glyph> cachedGlyphs)
		{
			this.ResetTables();
			
			IEnumerator<int> enCompleted = (IEnumerator<int>)completedGlyphs.Keys.GetEnumerator();
			IEnumerator<int> enCached = (IEnumerator<int>)cachedGlyphs.Keys.GetEnumerator();

			if (completedGlyphs.Count == 0)
			{
				this.AppendGlyphs(cachedGlyphs);
				return;
			}
			else if (cachedGlyphs.Count == 0)
			{
				this.AppendGlyphs(completedGlyphs);
				return;
			}

			bool completedEnumeratorMovesOk = true;
			bool cachedEnumeratorMovesOk = true;

			int nextGlyphId;
			
			if (!enCompleted.MoveNext())
			{
				completedEnumeratorMovesOk = false;
				nextGlyphId = int.MaxValue;
			}
			else
			{
				nextGlyphId = (int)enCompleted.Current;
			}

			int cachedGlyphsAccessible;
			if (!enCached.MoveNext())
			{
				cachedEnumeratorMovesOk = false;
				cachedGlyphsAccessible = int.MaxValue;
			}
			else
			{
				cachedGlyphsAccessible = (int)enCached.Current;
			}

			// Move through both sets in ascending order of glyph ids
			while (completedEnumeratorMovesOk | cachedEnumeratorMovesOk)
			{
				byte[] gdata;
				bool isNewGlyph;
				if (completedEnumeratorMovesOk && nextGlyphId < cachedGlyphsAccessible)
				{
					if (cachedEnumeratorMovesOk)
						cachedGlyphsAccessible = (int)enCached.Current; 
					while ((int)enCompleted.Current < cachedGlyphsAccessible)
					{
						var currentGlyph = completedGlyphs[enCompleted.Current];
						this.GetGlyphData(currentGlyph, out gdata, out isNewGlyph);
						this.AddGlyphRecords(currentGlyph, gdata);
						if (!enCompleted.MoveNext())
						{
							completedEnumeratorMovesOk = false;
							nextGlyphId = int.MaxValue;
							break;
						}
					}
					if (completedEnumeratorMovesOk)
						nextGlyphId = (int)enCompleted.Current;
				}
				else if (cachedEnumeratorMovesOk)
				{
					if (completedEnumeratorMovesOk)
						nextGlyphId = (int)enCompleted.Current;
					while ((int)enCached.Current < nextGlyphId)
					{
						this.GetGlyphData(cachedGlyphs[enCached.Current], out gdata, out isNewGlyph);
						this.AddGlyphRecords(cachedGlyphs[enCached.Current], gdata);
						if (!enCached.MoveNext())
						{
							cachedEnumeratorMovesOk = false;
							cachedGlyphsAccessible = int.MaxValue;
							break;
						} 
					}
					if (cachedEnumeratorMovesOk)
						cachedGlyphsAccessible = (int)enCached.Current;
				}
			}
		}

		/// <summary>Stores all the given glyphs in ascending order of their ids.</summary>
		/// <param name="goodGlyphs">The glyphs to store.</param>
		private void AppendGlyphs(SortedDictionary<int, Glyph> goodGlyphs)
		{
			int nextGlyphId;
			foreach (var gid in goodGlyphs.Keys)
			{
				nextGlyphId = gid;
				byte[] gdata;
				bool isNewGlyph;
				this.GetGlyphData(goodGlyphs[nextGlyphId], out gdata, out isNewGlyph);
				this.AddGlyphRecords(goodGlyphs[nextGlyphId], gdata);
			}
		}

		/// <summary>Used to insert a glyph into the loca, hhea, hmtx and maxp tables for 
		/// the structures of the tables to be correct.</summary>
		/// <param name="newGlyph">The glyph to add.</param>
		/// <param name="newData">The binary representation of a glyph data as it should look in glyph table's ttf file.</param>
		private void AddGlyphRecords(Glyph newGlyph, byte[] newData)
		{
			// Add the offset to the end of new glyph.			
			uint lastOffset = this.TtfTables.LocaTable.Offsets[this.TtfTables.LocaTable.Offsets.Count - 1];
			TtfTables.LocaTable.Offsets.Add((uint)(lastOffset + newData.Length));
			// Change number of metrics.
			TtfHheaTable hhea = TtfTables.HheaTable;
			hhea.SetNumOfLongHorMetrics((ushort)(hhea.NumOfLongHorMetrics + 1));
			TtfTables.HmtxTable.HMetrics.Add(new TtfHmtxTable.LongHorMetric((ushort)newGlyph.WidthVectorX,
				(Int16)newGlyph.LeftSidebearingX));
			TtfMaxpTable maxp = TtfTables.MaxpTable;
			ushort numGlyphs = maxp.NumGlyphs;
			maxp.SetNumGlyphs((ushort)(numGlyphs + 1));			
		}
	

		/// <summary>
		/// Clears all glyphs of this table and resets the related tables to hold no glyphs.
		/// </summary>
		internal void ResetTables()
		{			
			this.glyphDataList.Clear();
			this.glyphStreamSource = null;
			glyphIndexByKey.Clear();
			TtfTables.LocaTable.ClearMaintainers(true);
			TtfTables.LocaTable.Offsets.GetOffsetsList().Clear();
			TtfTables.LocaTable.Offsets.Add(0); // zero glyph requered by specification
			TtfTables.HheaTable.ClearMaintainers(true);
			TtfTables.HheaTable.SetNumOfLongHorMetrics(0);
			TtfTables.HmtxTable.ClearMaintainers(true);			
			TtfTables.HmtxTable.HMetrics.GetMetricsList().Clear();
			TtfTables.MaxpTable.ClearMaintainers(true);
			TtfTables.MaxpTable.SetNumGlyphs(0);
			TtfTables.HeadTable.ClearMaintainers(true);
			ClearMaintainers(true);
		}

		/// <summary>Drops the stream built from the stored glyph data.</summary>
		internal void ResetStreamSource()
		{
			glyphStreamSource = null;
		}
	}
}
