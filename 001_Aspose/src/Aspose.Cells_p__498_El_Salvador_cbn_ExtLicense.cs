internal partial struct AxisRenderer
{
		/// <summary>
		/// Measures the space the axis labels need inside rectangle g and returns it as a Size.
		/// When o is true, slots are laid out along g.Height; otherwise along g.Width. Besides the
		/// return value, it writes results onto e. bshq and bshr hold the largest single label.
		/// bsho and bshp hold the totals including category levels. bshs and bsht hold the end
		/// offsets. It may also change e's label step through bsjs and the style angle through
		/// adwx, so a later call can start from different state.
		/// </summary>
		internal static System.Drawing.Size MeasureLabels(RenderContext c, SheetComponentSet e, System.Drawing.Rectangle g, int i, bool o, ChartSeries v) 
		{
			// Returns an empty size without writing anything to e when e.bskr() is false, when
			// bslb() equals label position 3, or when g is empty.
			if( !( e.bskr () ) || e.bslb () == ( (LabelPosition) 3 ) ||
				DrawingUtils.IsEmptyRectangle (g) )
				return new System.Drawing.Size (0, 0);

			bool isDateAxis = false;
			// For axis kind 2, isDateAxis makes categoryCount come from the value list instead of
			// i. The step is reset to 1 so the step-growing loops below start from every label.
			if (e.bskl () == ( (AxisKind) 2 ) ) 
			{
				isDateAxis = true;
				e.bsjv (false);
				e.bsjs (1);
			}
			
			// The list is cloned so the replacements made in the loop below change only this local
			// copy, not e.bshk.
			System.Collections.ArrayList values = (System.Collections.ArrayList) e.bshk.Clone ();
			if( e.bskp() ) //Log scale values
			{
				// Each value is replaced by the result of DrawingUtils.PowerOfTen before any label
				// text is formatted from it.
				for(int index = 0; index < values.Count; index ++)
					values[index] = (object)(DrawingUtils.PowerOfTen (System.Convert.ToDouble (values[index])));
			}

			// context supplies the category lists, the print settings used for formatting, and the
			// flags passed to every measuring call.
			ChartContext2 context = e.GetContainer ();
			System.Collections.ArrayList categoryItems;
			System.Collections.ArrayList[] categoryLevels;
			bool hasCategoryFormat = false;
			// e.bskj() picks which pair of category lists and which format flag are read from the
			// meter. A value of 0 uses bqao, bqaq and bqag; anything else uses bqap, bqas and
			// bqah.
			if ((int)e.bskj () == 0) 
			{
				categoryItems = context.GetMeter().bqao ();
				categoryLevels = context.GetMeter().bqaq ();
				hasCategoryFormat = context.GetMeter().bqag;
			} 
			else 
			{
				categoryItems = context.GetMeter().bqap ();
				categoryLevels = context.GetMeter().bqas ();
				hasCategoryFormat = context.GetMeter().bqah;
			}
			
			bool hasSpans = false;
			//The spans
			if( categoryLevels != null && categoryLevels.Length > 0 && categoryItems.Count > 0 && e.bshn != 0) {
				hasSpans = true;
			}
			// The same style object is read for the font and angle throughout. It is also mutated
			// here: adwx may change its angle, and SetScaleFactor is called on e.GetSortState().
			StyleFontColor style = e.GetSortState ();
			// zoom is the divisor when the scale factor is derived from the sample text width
			// further down.
			float zoom = GeometryHelpers.ComputeZoomPercent ((ChartElement)context, o);
			// formatCode and isSourceLinked come from the first axis setting of v. They are used
			// only when v.aqhk() is true and e.bshz is false.
			string formatCode = v.GetAxisSetting ()[0].bcim();
			bool isSourceLinked = v.GetAxisSetting ()[0].bcin();

			string itemFormat = string.Empty;
			bool itemLinked = false;
		
			bool useItemFormat = false;
			// For chart types 60 and 12, only style.adwu() decides. For other types, adwu() with
			// at least one category item, or multi-level lists with items, turns on per-item
			// formats. With it on, a non-date label uses the format of the category item at the
			// same index, or an empty format past the end of that list.
			if (v.aqgw () == ( (ChartType2) 60 ) || v.aqgw () == ( (ChartType2) 12 ) ) {
				if (style.adwu ())
					useItemFormat = true;
			} else {
				if (style.adwu () && categoryItems.Count > 0)
					useItemFormat = true;
				if (categoryLevels != null && categoryLevels.Length > 0 && categoryItems.Count > 0)
					useItemFormat = true;
			}

			int startOffset = 0, endOffset = 0;
			int maxWidth = 0, maxHeight = 0;

            System.Drawing.SizeF labelSize = new System.Drawing.SizeF (0f, 0f);
			int categoryCount;
			// categoryCount is the number of slots the axis extent is divided into. Non-date axes
			// use i when e.bski() or the legend is visible. Otherwise they use i - 1 clamped to at
			// least 1: i = 5 gives 4, and i = 1 gives 0, then 1.
			if (!isDateAxis) 
			{
				if( e.bski() || context.IsLegendVisible())
					categoryCount = i;
				else
				{
					categoryCount = i - 1;
					if (categoryCount == 0)
						categoryCount = 1;
				} 
			} 
			else
				categoryCount = values.Count;
			
			// step is what the auto-grow code adds to e's label step on each retry. It stays 1
			// unless slots are narrower than one pixel; then it becomes 10, or 100 below a tenth
			// of a pixel. For example, g.Width 50 over 600 categories gives 0.083 per slot and
			// scaled 0.83, so step = 100. Series where v.aqhk() is true keep step 1.
			int tickInterval = ComputeTickInterval (e);
            int step = 1;
			if (!v.aqhk ()) {
				if (o) {
					if ( (float) g.Height / (float) categoryCount < 1) {
						float scaled = (float) g.Height / (float) categoryCount* 10;
						step *= 10;
						
						if (scaled < 1) {
							step *= 10;
						}
					}
				} else {
					if ( (float) g.Width / (float) categoryCount < 1) {
						float scaled = (float) g.Width / (float) categoryCount* 10;
						step *= 10;
						
						if (scaled < 1) {
							step *= 10;
						}
					}
				}
			} 

			maxWidth = 0;
			maxHeight = 0;
			startOffset = 0;
			endOffset = 0;
			
			bool shrunk = false;
		
			// Four measuring strategies follow. style.adxd() selects the first. Otherwise the
			// angle from adww() decides: 0 or ±90, then 255, then any other angle.
			if (style.adxd ()) {
				// ratio is the share of g's cross extent a label box may use. Each retry that
				// finds labels far smaller than their box multiplies it by 4/5.
				float ratio = 0.55f;
				// cachedWidth, cachedHeight and cachedExtent remember the measurement that last
				// raised the step, so the grow branch is not taken again when a pass produces
				// identical numbers.
				int cachedWidth = 0;//Cached
				int cachedHeight = 0;//Cached

				float cachedExtent = 0f;//Cached extent

				// sampleSize is the size of a fixed sample string in the label font. It is the
				// threshold for the auto-grow checks and the reference in the rotation tests.
				System.Drawing.Size sampleSize = TextMeasurer2.MeasureTextSize (c, StringTable.xjd (-301288514), style.GetDrawingFont ());
				int pass = 0;
                // textWidths, cachedSizes and cachedTexts keep per-label results from pass 0.
                // Later passes reuse them because only labelSize, ratio, step or angle change
                // between passes.
                float[,] textWidths = new float[values.Count, 2];

				System.Drawing.Size[] cachedSizes = new System.Drawing.Size[values.Count];
				string[] cachedTexts = new string[values.Count];
				// Each pass measures every label against the current step, ratio and angle. A
				// continue retries after the step is raised or lowered, ratio is reduced, or the
				// angle is changed; a break accepts the pass.
				while (true) {
					maxWidth = 0;
					maxHeight = 0;
					startOffset = 0;
					endOffset = 0;
					
					float slotSize = 0f;
					
					// For aqhk series, the extent is split into values.Count - 1 intervals (at
					// least 1) and widened by the rounded-up padding of a sample string. For
					// example, a width of 400 with 5 values gives a label width of 100 plus the
					// padding.
					if (v.aqhk ()) { 

						int intervals = values.Count - 1;
						if (intervals <= 0)
							intervals = 1;

						System.Drawing.SizeF padding = TextMeasurer2.MeasureTextPadding (c, StringTable.xjd (-301262335), style.GetDrawingFont ());
						if (o) { //vertical
							labelSize.Height = (float) g.Height / (float) intervals;
							labelSize.Width = g.Width * ratio;
							labelSize.Height += DrawingUtils.CeilingToInt ((double)padding.Height);
							slotSize = labelSize.Height;
						} else { //horizontal
							labelSize.Width = (float) g.Width / (float) intervals; 
							labelSize.Height = g.Height * ratio;
							labelSize.Width += DrawingUtils.CeilingToInt ((double)padding.Width);
							slotSize = labelSize.Width;
						}
					} else {
						if (o) { //vertical
							// Each label gets g.Height / categoryCount times the current step. For
							// example, a height of 300 with 10 categories and step 2 gives 60.
							labelSize.Height = (float) g.Height / (float) categoryCount* e.bslc ();
							labelSize.Width = g.Width * ratio;
							
							// When the slot is shorter than the sample text, the step grows by
							// step and the pass restarts. At angle 0 the slot is compared with the
							// sample height; at ±90 with the sample width. Vertical growth stops
							// once the step reaches categoryCount.
							if (e.bsld ()) { //Auto grow when display no completely
								if (System.Math.Abs (style.adww () ) == 0) {
									if (labelSize.Height < sampleSize.Height) 
									{
										if (e.bslc () < categoryCount)
										{
											e.bsjs (e.bslc () + step);
											continue;
										}
									}
								} else if (System.Math.Abs (style.adww ()) == 90) {
									if (labelSize.Height < sampleSize.Width) 
									{
										if (e.bslc () < categoryCount)
										{
											e.bsjs (e.bslc () + step);
											continue;
										}
									}
								}
							}

							slotSize = labelSize.Height;
						} else {

							// Horizontal slots use the larger of tickInterval and the current
							// step. For example, a width of 600 with 12 categories, tick interval
							// 3 and step 1 gives 150.
							if (tickInterval > e.bslc ()) {
								labelSize.Width = (float) g.Width / (float) categoryCount * tickInterval;
							} else {
								labelSize.Width = (float) g.Width / (float) categoryCount * e.bslc ();
							}
							labelSize.Height = g.Height * ratio;
							
							// Horizontal slots are compared with the sample width at angle 0 and
							// with the sample height at ±90. A slot that is too small raises the
							// step and restarts the pass.
							if (e.bsld ()) { //Auto grow when display no completely
								if (System.Math.Abs (style.adww () ) == 0) {
									if (labelSize.Width < sampleSize.Width) 
									{
										e.bsjs (e.bslc () + step);
										continue;
									}
								} else if (System.Math.Abs (style.adww()) == 90) {
									if (labelSize.Width < sampleSize.Height) {
										e.bsjs (e.bslc () + step);
										continue;
									}
								}
							}

							slotSize = labelSize.Width;
						}
					}
					// At 45 degrees, slot is the distance between neighbouring label anchors. It
					// uses the interval count for aqhk series and categoryCount otherwise.
					float slot = 0f;
					if (style.adww () == 45) {
						if (v.aqhk ()) { 
							int intervals = values.Count - 1;
							if (intervals <= 0)
								intervals = 1;
							if (o) {
								slot = (float) g.Height / (float) intervals;
							} else {
								slot = (float) g.Width / (float) intervals;
							}
						} else if (o) {
							slot = (float) g.Height / (float) categoryCount;
						} else {
							slot = (float) g.Width / (float) categoryCount;
						}
					}
					float maxUnboundedWidth = 0f;
					float maxLineWidth = 0f;
					for (int index = 0; index < values.Count; index++) {
						int reverseIndex, itemIndex;
						// At 45 degrees, each label box runs from its anchor to the far edge of g:
						// extent - k*slot - slot/2. Here k is index or reverseIndex, chosen by
						// e.bskq() and the sign of the angle. For example, a width of 400 with
						// slot 100 and k = 1 gives 250. Boxes are then raised to at least ratio
						// times g.
						if (style.adww () == 45) {
							reverseIndex = values.Count - 1 - index;
							if (o) {
								if (e.bskq ()) { //Reverse position
									if (style.adww () > 0)
									{
										labelSize.Width = g.Width * ratio;
										labelSize.Height = g.Height - index * slot - slot / (float)2;
									}
									else
									{
										labelSize.Width = g.Width * ratio;
										labelSize.Height = g.Height - reverseIndex * slot - slot / (float)2;
									}
								} else {
									if (style.adww () > 0)
									{
										labelSize.Width = g.Width * ratio;
										labelSize.Height = g.Height - reverseIndex * slot - slot / (float)2;
									}
									else
									{
										labelSize.Width = g.Width * ratio;
										labelSize.Height = g.Height - index * slot - slot / (float)2;
									}
								}
							} else {
								if (e.bskq ()) { //Reverse position
									if (style.adww () > 0)
									{
										labelSize.Width = g.Width - index * slot - slot / (float)2;
										labelSize.Height = g.Height * ratio;
									}
									else
									{
										labelSize.Width = g.Width - reverseIndex * slot - slot / (float)2;
										labelSize.Height = g.Height * ratio;
									}
								} else {
									if (style.adww () > 0)
									{
										labelSize.Width = g.Width - reverseIndex * slot - slot / (float)2;
										labelSize.Height = g.Height * ratio;
									}
									else
									{
										labelSize.Width = g.Width - index * slot - slot / (float)2;
										labelSize.Height = g.Height * ratio;
									}
								}
							}
							
							if( labelSize.Width < g.Width*ratio)
								labelSize.Width = g.Width *ratio;
							
							if( labelSize.Height < g.Height*ratio)
								labelSize.Height = g.Height *ratio;
							
						}
						
						// The scale factor is set only once per call, on the first label of pass
						// 0. It equals the sample width times adwv(), divided by zoom and rounded
						// up.
						if(index == 0 && pass <= 0)
							e.GetSortState ().SetScaleFactor ((float)DrawingUtils.CeilingToInt ((double)(sampleSize.Width*e.GetSortState ().adwv ()/zoom))); //Only calculate one time
						
						string text;
						// Label text is built on pass 0, or later when this index has no cached
						// text yet.
						if(pass <= 0||cachedTexts[index] == null)//Calculate the layout of each label
						{
							text = string.Empty;
							if (isDateAxis) {

								// Date-axis labels default to the axis-formatted value. When item
								// and category formats both apply, the first category item whose
								// key converts to an index equal to the value supplies the format
								// and linked flag instead. Values matching no item keep the
								// default text.
								if (useItemFormat & hasCategoryFormat) {
									text = FormatAxisValue (e, values[index]);
									foreach (CategoryItem item in categoryItems) {
										if (ChartAxisLayout.TryConvertToIndex (item.abdv (), context.IsEnabledFlag (), out itemIndex)) {
											if (itemIndex == System.Convert.ToInt32 (values[index])) {
												itemFormat = item.abdx ();
												itemLinked = item.abdw ();
												text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
												break;
											}
										}
									}
								} else
									text = FormatAxisValue (e, values[index]);
							} else { 
								if (useItemFormat) {
									itemFormat = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdx () : string.Empty;
									itemLinked = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdw () : false;
									if (v.aqhk() && !e.bshz) {
										// The value is multiplied by 10 to the power of
										// e.GetPivots().bwjp() and formatted with the axis format
										// code. For example, 2.5 with bwjp() = 3 is formatted as
										// 2500.
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), (object)(System.Convert.ToDouble (values[index])*System.Math.Pow(10,e.GetPivots().bwjp())), formatCode, isSourceLinked, context.IsEnabledFlag ()); 
									} else
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
								} else
									text = FormatAxisValue (e, values[index]);
							}
							cachedTexts[index] = text;
						}else //Replication categories calculations
						{
							text = cachedTexts[index];
						}

						//Calculate the size of label
						float lineWidth, unboundedWidth;

						// Line width and unbounded width depend only on the text and font, so they
						// are measured on pass 0 and read back on every later pass.
						if( pass <= 0)
						{
							lineWidth = TextMeasurer2.MeasureMaxLineWidth (c, text, style.GetDrawingFont ());
							unboundedWidth = TextMeasurer2.MeasureTextUnbounded (c, text, style.GetDrawingFont ()).Width;
							
							textWidths[index,0] = lineWidth;
							textWidths[index,1] = unboundedWidth;
						}
						else//Replication categories calculations
						{
							lineWidth = textWidths[index,0];
							unboundedWidth = textWidths[index,1];
						}

						if (lineWidth > maxLineWidth)
							maxLineWidth = lineWidth;

						if (unboundedWidth > maxUnboundedWidth)
							maxUnboundedWidth = unboundedWidth;

						// This adds one pixel to the box the first label is measured in. The box
						// is rebuilt at the top of each pass, so the extra pixel does not
						// accumulate across passes.
						if (hasSpans ) { //Span
							if( style.adww () == 0 && !o)
								labelSize.Width += 1;
						}

						System.Drawing.Size size = new System.Drawing.Size (0, 0);
						// Category formats, a non-zero angle, or a non-empty adwt() string require
						// measuring inside labelSize, since wrapping depends on the box. Otherwise
						// the plain text size is measured once on pass 0 and reused.
						if (hasCategoryFormat || style.adww () != 0 || e.GetSortState ().adwt () != string.Empty) {
							size = TextMeasurer2.MeasureText (c, text, style.adww (), style.GetDrawingFont (), labelSize, (TextAlignment)1, (TextAlignment)1, context.IsEnabled ());
						} else {
							if( pass <= 0)
							{
								size = TextMeasurer2.MeasureTextSize (c, text, style.GetDrawingFont ());
								cachedSizes[index] = size;
							}
							else//Replication categories calculations
							{
								size = cachedSizes[index];
							}
						}
						
						if (size.Width > maxWidth) {
							maxWidth = size.Width;
						}
						if (size.Height > maxHeight) {
							maxHeight = size.Height;
						}
						
						// startOffset and endOffset are half the first and last label extent along
						// the axis. This is how far a centred label reaches past each end.
						if (index == 0) {
							if (o) {
								startOffset = size.Height / 2;
							} else {
								startOffset = size.Width / 2;
							}
						}
						
						if (index == values.Count - 1) {
							if (o) {
								endOffset = size.Height / 2;
							} else {
								endOffset = size.Width / 2;
							}
						}

						// With spans, only the first label is measured. Decrementing pass cancels
						// the pass++ that follows, so a retry still measures fresh instead of
						// reading caches that hold only index 0.
						if (hasSpans && index == 0 && style.adww () == 0 && !o) {
							pass--;
							break;
						}
					}

					pass++;

					// The widest and tallest single labels are stored on e before any retry. The
					// values from the last pass therefore remain when the loop ends.
					e.bshq = maxHeight;
					e.bshr = maxWidth;
					
					// Category-formatted labels whose longest line is wider than the slot are
					// rotated in steps. Angle 0 goes to 45 when the wrapped height exceeds 1.5
					// sample heights, and 45 goes to 90 when the rotated footprint still does not
					// fit.
					if (hasCategoryFormat && slotSize < maxLineWidth) {
						if (o) {
							if (style.adww () == 0 && maxHeight > sampleSize.Height * 1.5f) {
								style.adwx (45);
								continue;
							} else if (style.adww () == 45) {
								// The rotated footprint is the unbounded width times cos plus the
								// sample height times sin. For example, a width of 100 and a
								// height of 14 at 45 degrees give about 80.6, which is then
								// compared with maxWidth.
								double angle = System.Math.Abs(style.adww()) / (double) 180 * System.Math.PI;//Convert to angle radian
								if( maxUnboundedWidth * System.Math.Cos (angle) + sampleSize.Height* System.Math.Sin (angle) > maxWidth)
								{
									style.adwx (90);
									continue;
								}
							}
							
						} else {
							if (style.adww() == 0 && maxHeight > sampleSize.Height * 1.5f) {
								style.adwx (45);
								continue;
							} else if (style.adww () == 45) { 
								double angle = System.Math.Abs (style.adww ()) / (double) 180 * System.Math.PI;//Convert to angle radian
								
								if (!hasSpans) {
									// Without spans, rotation goes to 90 in two cases. The first
									// is when the footprint exceeds 30% of g.Height while a slot
									// is wider than 2.5 sample heights. The second is when two
									// sample heights times cos 45 plus 3 exceed the slot.
									if (maxUnboundedWidth * System.Math.Cos (angle) + sampleSize.Height * System.Math.Sin (angle) > g.Height* 0.3f && slotSize > sampleSize.Height * 2.5) {
										style.adwx (90);
										continue;
									} else if (sampleSize.Height * System.Math.Cos (angle) * 2 + 3 > slotSize) {
										style.adwx (90);
										continue;
									}
								} else if (maxUnboundedWidth * System.Math.Cos (angle) + sampleSize.Height * System.Math.Sin (angle) > maxWidth) {
									style.adwx (90);
									continue;
								}
							}
						}
					} else {
						// When no rotation applies, ratio shrinks by 4/5 while labels leave large
						// spare room. Vertically this means the slot is over 2.5 times maxHeight
						// and 4/5 of the box width still holds the longest line, with a floor of
						// 0.2. Horizontally it means the box is over twice maxWidth, with a floor
						// of 0.3. Horizontal shrinking runs 0.55, 0.44, 0.352, 0.2816 and then
						// stops.
						if (o) {
							if (labelSize.Height / maxHeight > 2.5 && ratio > 0.2 && labelSize.Width * 4 / 5 > maxLineWidth) {
								ratio = ratio * 4 / 5;
								continue;
							}
						} else if (labelSize.Width/maxWidth > 2 && ratio > 0.3) {
							ratio = ratio * 4/5;
							continue;
						}
					}

					// If the largest label comes within 5 pixels of its slot and the numbers
					// differ from the last grow, the step is raised. Once no more growth happens,
					// the step is lowered by step (not below 1). shrunk is then set and one final
					// pass runs without this block.
					if (e.bsld () && !shrunk) {
						if (o) {
							if (maxWidth != cachedWidth || maxHeight != cachedHeight || cachedExtent != labelSize.Height) {
								if (maxHeight > labelSize.Height - 5 &&  e.bslc() < categoryCount) {
									cachedWidth = maxWidth;
									cachedHeight = maxHeight;
									cachedExtent = labelSize.Height;
									e.bsjs (e.bslc () + step); 
									continue;
								}
							}
							
							if (e.bslc () > 1) {
								e.bsjs (e.bslc () -  step);
								if (e.bslc () < 1)
									e.bsjs (1);
								shrunk = true;
								continue;
							}
						} else {
							if (maxWidth != cachedWidth || maxHeight != cachedHeight || cachedExtent != labelSize.Width) {
								if (maxWidth > labelSize.Width - 5 &&  e.bslc() < categoryCount) {	
									cachedWidth = maxWidth;
									cachedHeight = maxHeight;
									cachedExtent = labelSize.Width;
									e.bsjs (e.bslc () + step); 
									continue;
								}
							}
							
							if (e.bslc () > 1) {
								e.bsjs (e.bslc () -  step);
								if (e.bslc () < 1)
									e.bsjs (1);
								shrunk = true;
								continue;
							}
						}
						break;
					} else
						break;
				}
				
				// When e.bskq() is true, the first and last labels sit at opposite ends, so the
				// two offsets trade places.
				if( e.bskq () )
				{
					int swap = startOffset;
					startOffset = endOffset;
					endOffset = swap;
				}
			} else if (style.adww () == 0 || style.adww () == 90 || style.adww () == -90) {
				// This strategy handles angles 0 and ±90. It shares the loop shape above but has
				// no size cache and no rotation changes.
				float ratio = 0.5f;
				int cachedWidth = 0;//Cached
				int cachedHeight = 0;//Cached

				bool reduced = false;
				System.Drawing.Size sampleSize = TextMeasurer2.MeasureTextSize (c, StringTable.xjd (-301288514), style.GetDrawingFont ());
				int pass = 0;
				string[] cachedTexts = new string[values.Count];
				
				// maxTextWidth is the widest single line among the labels shown at the step that
				// applies before the loop. It is computed once and never updated when the step
				// later changes.
				float maxTextWidth = 0f;
				for( int position = 0; position < values.Count; position+= e.bslc() )
				{
					string text = string.Empty;
					if (isDateAxis) {

						if (useItemFormat & hasCategoryFormat) {
							text = FormatAxisValue (e, values[position]);
							foreach (CategoryItem item in categoryItems) {
								int itemIndex;
								if (ChartAxisLayout.TryConvertToIndex (item.abdv (), context.IsEnabledFlag (), out itemIndex)) {
									if (itemIndex == System.Convert.ToInt32 (values[position])) {
										itemFormat = item.abdx ();
										itemLinked = item.abdw ();
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[position], itemFormat, itemLinked, context.IsEnabledFlag ());
										break;
									}
								}
							}
						} else
							text = FormatAxisValue (e, values[position]);
					} else { 
                        if (useItemFormat) {
							itemFormat = (position < categoryItems.Count) ? ((CategoryItem)categoryItems[position]).abdx () : string.Empty;
							itemLinked = (position < categoryItems.Count) ? ((CategoryItem)categoryItems[position]).abdw () : false;
							if (v.aqhk() && !e.bshz) {	
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), (object)(System.Convert.ToDouble (values[position])*System.Math.Pow(10,e.GetPivots().bwjp())), formatCode, isSourceLinked, context.IsEnabledFlag ()); 
							} else
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[position], itemFormat, itemLinked, context.IsEnabledFlag ());
						} else
							text = FormatAxisValue (e, values[position]);
					}
					float width = TextMeasurer2.MeasureMaxLineWidth (c, text, style.GetDrawingFont ());
					if (width > maxTextWidth)
					{
						maxTextWidth = width;
					}					
				}
				
				while (true) {
					maxWidth = 0;
					maxHeight = 0;
					startOffset = 0;
					endOffset = 0;
					if (v.aqhk ()) { 
						int intervals = values.Count - 1;
						if (intervals <= 0)
							intervals = 1;

						System.Drawing.SizeF padding = TextMeasurer2.MeasureTextPadding (c, StringTable.xjd (-301262335), style.GetDrawingFont ());
						if (o) { //vertical
							labelSize.Height = (float) g.Height / (float) intervals;
							labelSize.Width = g.Width * ratio;
							labelSize.Height += DrawingUtils.CeilingToInt ((double)padding.Height);
						} else { //horizontal
							labelSize.Width = (float) g.Width / (float) intervals; 
							labelSize.Height = g.Height * ratio;
							labelSize.Width += DrawingUtils.CeilingToInt ((double)padding.Width);
						}
					} else {
						if (o) { //vertical
							labelSize.Height = (float) g.Height / (float) categoryCount* e.bslc ();
							labelSize.Width = g.Width * ratio;

							if (e.bsld ()) { //Auto grow when display no completely
								if (System.Math.Abs (style.adww () ) == 0) {
									if (labelSize.Height < sampleSize.Height) 
									{
										if (e.bslc () < categoryCount)
										{
											e.bsjs (e.bslc () + step);
											continue;
										}
									}
	
								} else if (System.Math.Abs (style.adww ()) == 90) {
									if (labelSize.Height < sampleSize.Width) 
									{
										if (e.bslc () < categoryCount)
										{
											e.bsjs (e.bslc () + step);
											continue;
										}
									}
								}
							}
						} else {

							if (tickInterval > e.bslc ()) {
								labelSize.Width = (float) g.Width / (float) categoryCount * tickInterval;
							} else {
								labelSize.Width = (float) g.Width / (float) categoryCount * e.bslc ();
							}
							labelSize.Height = g.Height * ratio;

							if (e.bsld ()) { //Auto grow when display no completely
								if (System.Math.Abs (style.adww () ) == 0) {
									if (labelSize.Width < sampleSize.Width) 
									{
										e.bsjs (e.bslc () + step);
										continue;
									}
								} else if (System.Math.Abs (style.adww()) == 90) {
									if (labelSize.Width < sampleSize.Height) {
										e.bsjs (e.bslc () + step);
										continue;
									}
								}
							}
							// Unrotated horizontal labels are measured in a box at least as wide
							// as the widest line. This happens when auto-grow is off, or after
							// reduced is set, so the final measurement is not a wrapped one.
							if( System.Math.Abs (style.adww() ) == 0 )
							{
								if( !e.bsld () || (e.bsld () && reduced))
								{
									if (labelSize.Width < maxTextWidth)
										labelSize.Width = maxTextWidth;
								}
							}
						}
					}
					
					for (int index = 0; index < values.Count; index+= e.bslc()) {
						if (index == 0 && pass <= 0)
							e.GetSortState ().SetScaleFactor ((float)DrawingUtils.RoundToInt ((double)(sampleSize.Width*e.GetSortState ().adwv ()/zoom)));
						string text;
						if (pass <= 0||cachedTexts[index] == null)//Calculate the layout of each label
						{
							text = string.Empty;
							if (isDateAxis) {
								if (useItemFormat & hasCategoryFormat) {
									text = FormatAxisValue (e, values[index]);
									foreach (CategoryItem item in categoryItems) {
										int itemIndex;
										if (ChartAxisLayout.TryConvertToIndex (item.abdv (), context.IsEnabledFlag (), out itemIndex)) {
											if (itemIndex == System.Convert.ToInt32 (values[index])) {
												itemFormat = item.abdx ();
												itemLinked = item.abdw ();
												text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
												break;
											}
										}
									}
								} else
									text = FormatAxisValue (e, values[index]);
							} else { 
                        		if (useItemFormat) {
									itemFormat = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdx () : string.Empty;
									itemLinked = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdw () : false;
									if (v.aqhk() && !e.bshz) {
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), (object)(System.Convert.ToDouble (values[index])*System.Math.Pow(10,e.GetPivots().bwjp())), formatCode, isSourceLinked, context.IsEnabledFlag ()); 
									} else
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
								} else
									text = FormatAxisValue (e, values[index]);
							}
							cachedTexts[index] = text;
						}else //Replication categories calculations
						{
							text = cachedTexts[index];
						}
						
						// Every label is measured inside labelSize on each pass. Only the text is
						// cached here, never the size.
						System.Drawing.Size size = TextMeasurer2.MeasureText (c, text, style.adww (), style.GetDrawingFont (), labelSize, (TextAlignment)1, (TextAlignment)1, context.IsEnabled ());
						// At angle 0, a label that wrapped to between 1.5 and 3 font heights is
						// switched to its single-line size when that line fits the box width and
						// is at least as wide.
						if (style.adww () == 0 ) {
							float lineRatio = (float) size.Height / (float)style.GetDrawingFont ().Height;
							if (lineRatio > 1.5f && lineRatio < 3) {
								System.Drawing.SizeF singleLine = TextLayout.MeasureSingleLine (c, text, style.GetDrawingFont ());
								if (singleLine.Width < labelSize.Width && singleLine.Width >= size.Width) {
									size.Width = DrawingUtils.CeilingToInt ((double)singleLine.Width);
									size.Height = DrawingUtils.CeilingToInt ((double)singleLine.Height);
								}
							}
						} else {
							// For ±90, the same test runs on the measured width. The single line's
							// width and height are written back swapped, because the text is
							// turned.
							float lineRatio = (float) size.Width / (float)style.GetDrawingFont ().Height;
							if (lineRatio > 1.4f && lineRatio < 3) {
								System.Drawing.SizeF singleLine = TextLayout.MeasureSingleLine (c, text, style.GetDrawingFont ());
								if (singleLine.Width < labelSize.Height && singleLine.Width >= size.Width) {
									size.Height = DrawingUtils.CeilingToInt ((double)singleLine.Width);
									size.Width = DrawingUtils.CeilingToInt ((double)singleLine.Height);
								}
							}
						}
						
						if (size.Width > maxWidth) {
							maxWidth = size.Width;
						}
						if (size.Height > maxHeight) {
							maxHeight = size.Height;
						}

						if (index == 0) {
							if (o) {
								startOffset = size.Height / 2;
							} else {
								startOffset = size.Width / 2;
							}
						}
						
						if (index == values.Count - 1) {
							if (o) {
								endOffset = size.Height / 2;
							} else {
								endOffset = size.Width / 2;
							}
						}
					}
					
					pass++;
					e.bshq = maxHeight;
					e.bshr = maxWidth;
					// Ratio shrinking is skipped on date axes. The floor is 0.3 in both
					// directions.
					if (!isDateAxis) {
						if (o) {					
							if (labelSize.Height / maxHeight > 2.5 && ratio > 0.3) {
								ratio = ratio * 4 / 5;
								continue;
							}
						} else {
							if (labelSize.Width / maxWidth > 2 && ratio > 0.3) {
								ratio = ratio * 4 / 5;
								continue;
							}
						}
					}

					// This works the same as the grow-then-lower refinement of the first strategy,
					// but without comparing the box extent.
					if (e.bsld () && !reduced) {
						if (o) {
							if (maxWidth != cachedWidth || maxHeight != cachedHeight) {
								if (maxHeight > labelSize.Height - 5 &&  e.bslc() < categoryCount) {
									cachedWidth = maxWidth;
									cachedHeight = maxHeight;
									e.bsjs (e.bslc () + step); 
									continue;
								}
							}
							
							if (e.bslc () > 1) {
								e.bsjs (e.bslc () -  step);
								if (e.bslc () < 1)
									e.bsjs (1);
								reduced = true;
								continue;
							}
						} else {
							if (maxWidth != cachedWidth || maxHeight != cachedHeight) {
								if (maxWidth > labelSize.Width - 5 &&  e.bslc() < categoryCount) {	
									cachedWidth = maxWidth;
									cachedHeight = maxHeight;
									e.bsjs (e.bslc () + step); 
									continue;
								}
							}
							
							if (e.bslc () > 1) {
								e.bsjs (e.bslc () -  step);
								if (e.bslc () < 1)
									e.bsjs (1);
								reduced = true;
								continue;
							}
						}
						break;
					} else
						break;
				}
				
				if( e.bskq () )
				{
					int swap = startOffset;
					startOffset = endOffset;
					endOffset = swap;
				}
			} else if (style.adww () == 255) { //Vertical layout
				System.Drawing.Size sampleSize = TextMeasurer2.MeasureTextSize (c, StringTable.xjd (-301457173), style.GetDrawingFont ());
				
				string longestText = string.Empty;
				for (int index = 0; index < values.Count; index+= e.bslc()) {
					if (index == 0) {
						e.GetSortState ().SetScaleFactor ((float)DrawingUtils.RoundToInt ((double)(sampleSize.Width*e.GetSortState ().adwv ()/zoom)));
					}
					
					string text = string.Empty;

					if (isDateAxis) {

						if (useItemFormat & hasCategoryFormat) {
							text = FormatAxisValue (e, values[index]);
							foreach (CategoryItem item in categoryItems) {
								int itemIndex;
								if (ChartAxisLayout.TryConvertToIndex (item.abdv (), context.IsEnabledFlag (), out itemIndex)) {
									if (itemIndex == System.Convert.ToInt32 (values[index])) {
										itemFormat = item.abdx ();
										itemLinked = item.abdw ();
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
										break;
									}
								}
							}
						} else
							text = FormatAxisValue (e, values[index]);
					} else { 
                        if (useItemFormat) {
							itemFormat = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdx () : string.Empty;
							itemLinked = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdw () : false;
							if (v.aqhk() && !e.bshz) {
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), (object)(System.Convert.ToDouble (values[index])*System.Math.Pow(10,e.GetPivots().bwjp())), formatCode, isSourceLinked, context.IsEnabledFlag ()); 
							} else
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
						} else
							text = FormatAxisValue (e, values[index]);
					}
					
					// The longest label is picked by character count, not by measured width.
					if (text.Length > longestText.Length) {
						longestText = text;
					}
				}
				maxWidth = sampleSize.Width;
				maxHeight = longestText.Length * sampleSize.Height;

				if (maxHeight > g.Height / 2)
					maxHeight = g.Height / 2;
				
				e.bshq = maxHeight;
				e.bshr = maxWidth;
			} else {
				// The fourth strategy covers the remaining angles. It first fixes the slot length,
				// then measures each label in a box from its anchor to g's edge and records how
				// far labels overhang the axis ends.
				float ratio = 0.5f;
				System.Drawing.Size sampleSize = TextMeasurer2.MeasureTextSize (c, StringTable.xjd (-301288514), style.GetDrawingFont ());
				float slot = 0f;
				while (true) {
					// For aqhk series, the slot is taken from the interval count plus the
					// unrounded padding, and the loop exits at once. Other series use the
					// step-sized slot, which grows while it is shorter than the sample height and
					// the step is below categoryCount.
					if (v.aqhk ()) { 
						int intervals = values.Count - 1;
						if (intervals <= 0)
							intervals = 1;

						System.Drawing.SizeF padding = TextMeasurer2.MeasureTextPadding (c, StringTable.xjd (-301262335), style.GetDrawingFont ());
						if (o) { //vertical
							slot = (float) g.Height / (float) intervals;
							slot += padding.Height;
							break;
						} else { //horizontal
							slot = (float) g.Width / (float) intervals; 
							slot += padding.Width;
							break;
						}
					} else {
						if (o) { //vertical
							slot = (float) g.Height / (float) categoryCount* e.bslc ();
						} else {
							slot = (float) g.Width / (float) categoryCount* e.bslc ();
						}
						
						if (e.bsld ()) { //Auto grow when display no completely
							if (e.bslc () < categoryCount)  //Not the last label
							{
								if (slot < sampleSize.Height) {
									e.bsjs (e.bslc () + step);
									continue;
								}
							}
						}
					}
					break;
				}
				
				// ratio stays 0.5 in this strategy. The per-label box uses the same edge-distance
				// formula as the 45-degree branch above.
				for (int index = 0; index < values.Count; index++) {
					int reverseIndex = values.Count - 1 - index;
					if (o) { //vertical
						if (e.bskq ()) { //Reverse position
							if (style.adww () > 0)
							{
								labelSize.Width = g.Width * ratio;
								labelSize.Height = g.Height - index * slot - slot / (float)2;
							}
							else
							{
								labelSize.Width = g.Width * ratio;
								labelSize.Height = g.Height - reverseIndex * slot - slot / (float)2;
							}
						} else {
							if (style.adww () > 0)
							{
								labelSize.Width = g.Width * ratio;
								labelSize.Height = g.Height - reverseIndex * slot - slot / (float)2;
							}
							else
							{
								labelSize.Width = g.Width * ratio;
								labelSize.Height = g.Height - index * slot - slot / (float)2;
							}
						}
					} else {
						if (e.bskq ()) { //Reverse position
							if (style.adww () > 0)
							{
								labelSize.Width = g.Width - index * slot - slot / (float)2;
								labelSize.Height = g.Height * ratio;
							}
							else
							{
								labelSize.Width = g.Width - reverseIndex * slot - slot / (float)2;
								labelSize.Height = g.Height * ratio;
							}
						} else {
							if (style.adww () > 0)
							{
								labelSize.Width = g.Width - reverseIndex * slot - slot / (float)2;
								labelSize.Height = g.Height * ratio;
							}
							else
							{
								labelSize.Width = g.Width - index * slot - slot / (float)2;
								labelSize.Height = g.Height * ratio;
							}
						}
					}
					
					if( labelSize.Width < g.Width*ratio)
						labelSize.Width = g.Width * ratio;
					
					if( labelSize.Height < g.Height*ratio)
						labelSize.Height = g.Height * ratio;
					
					if (index == 0) {
						// The scale factor is set from the first label only, rounded up as in the
						// first strategy.
						e.GetSortState ().SetScaleFactor ((float)DrawingUtils.CeilingToInt ((double)(sampleSize.Width*e.GetSortState ().adwv ()/zoom))); //Only calculate one time
					}
					
					string text = string.Empty;
					if (isDateAxis) {
						if (useItemFormat & hasCategoryFormat) {
							text = FormatAxisValue (e, values[index]);
							foreach (CategoryItem item in categoryItems) {
								int itemIndex;
								if (ChartAxisLayout.TryConvertToIndex (item.abdv (), context.IsEnabledFlag (), out itemIndex)) {
									if (itemIndex == System.Convert.ToInt32 (values[index])) {
										itemFormat = item.abdx ();
										itemLinked = item.abdw ();
										text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
										break;
									}
								}
							}
						} else
							text = FormatAxisValue (e, values[index]);
					} else { 
                        if (useItemFormat) {
							itemFormat = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdx () : string.Empty;
							itemLinked = (index < categoryItems.Count) ? ((CategoryItem)categoryItems[index]).abdw () : false;
							if (v.aqhk() && !e.bshz) {	
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), (object)(System.Convert.ToDouble (values[index])*System.Math.Pow(10,e.GetPivots().bwjp())), formatCode, isSourceLinked, context.IsEnabledFlag ()); 
							} else
								text = CellRenderer.FormatValue (e.GetContainer ().GetPrintSettings (), values[index], itemFormat, itemLinked, context.IsEnabledFlag ());
						} else
							text = FormatAxisValue (e, values[index]);
					}
					{
						System.Drawing.Size size = TextMeasurer2.MeasureText (c, text, style.adww (), style.GetDrawingFont (), labelSize, (TextAlignment)1, (TextAlignment)1, context.IsEnabled ());
						
						if (size.Width > maxWidth) {
							maxWidth = size.Width;
						}
						if (size.Height > maxHeight) {
							maxHeight = size.Height;
						}
						
						// extent is the running maximum label size along the axis (height when o
						// is true, width otherwise), not the current label's size alone.
						int extent;
						if (o) {
							extent = maxHeight;
						} else {
							extent = maxWidth;
						}
						// The anchor of label k lies k*slot + slot/2 from one axis end. Any part
						// of extent beyond that distance becomes startOffset or endOffset, keeping
						// the largest. For example, slot 40, k = 0 and extent 50 give a distance
						// of 20 and an overhang of 30. Values 0 and 1 of e.bskd() test for angle >
						// 0, while 2 and 3 test for angle < 0. Any other value leaves both offsets
						// at 0.
						if( e.bskd () == ( (AxisRef) 0 ) ) {
							if (e.bskq ()) { //Reverse position
								if (style.adww () > 0) {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							} else {
								if (style.adww () > 0) {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							}
						} else if ( e.bskd () == ( (AxisRef) 3 ) ) {
							if (e.bskq ()) { //Reverse position
								if (style.adww () < 0) {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							} else {
								if (style.adww () < 0) {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							}
						}
						else if( e.bskd () == ( (AxisRef) 1 ) ) {
							if (e.bskq ()) { //Reverse position
								if (style.adww () > 0) {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							} else {
								if (style.adww () > 0) {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							}
						}
						else if (  e.bskd () == ( (AxisRef) 2 ) ) { 
							if (e.bskq ()) { //Reverse position
								if (style.adww () < 0) {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							} else {
								if (style.adww () < 0) {
									float distance = index * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > startOffset) {
											startOffset = (int) overflow;
										}
									}
								} else {
									float distance = reverseIndex * slot + slot / 2;
									if (extent > distance) {
										float overflow = extent - distance;
										if (overflow > endOffset) {
											endOffset = (int) overflow;
										}
									}
								}
							}
						}
					}
				}
				
				e.bshr = maxWidth;
				e.bshq = maxHeight;
			}

			// With multi-level categories, the step is reset to 1 and each level's size from
			// MeasureLabelGroup is added across the axis. Levels add to the width when o is true
			// and to the height otherwise. Each level's slot is g's extent divided by that level's
			// item count, and levels are measured at 90 degrees when o is true.
			if (categoryLevels != null && categoryLevels.Length > 0 && categoryItems.Count > 0) {
				e.bsjs (1);
				int levelAngle = 0;
				if (o)
					levelAngle = 90;
				for (int level = 0; level < categoryLevels.Length; level++) {
					
					System.Collections.IList levelItems = categoryLevels[level];
					if (o) {
						labelSize.Height = (float) g.Height / (float) levelItems.Count;
						labelSize.Width = g.Width * 0.5f;
					} else {
						labelSize.Width = (float) g.Width / (float) levelItems.Count;
						labelSize.Height = g.Height * 0.5f;
					}
					
					System.Drawing.Size levelSize = MeasureLabelGroup (c, levelItems, levelAngle, style, labelSize);
					if (o) {
						maxWidth += levelSize.Width;
					} else {
						maxHeight += levelSize.Height;
					}
				}
			}
			
			// bsho and bshp are the totals including category levels, while bshq and bshr keep
			// only the largest single label.
			e.bsho = maxWidth;
			e.bshp = maxHeight;
			
			// When ShouldHideLabel holds, both offsets become half of the total height or width.
			// When ShouldRotateLabel holds, the measured offsets are used instead. Otherwise bshs
			// and bsht are left as they were.
			if (ShouldHideLabel (e, v)) {
				if (o) {
					e.bshs = maxHeight / 2f;
				} else {
					e.bshs = maxWidth / 2f;
				}
				
				e.bsht = e.bshs;
			} else if (ShouldRotateLabel (e, v)) {
				e.bshs = startOffset;
				e.bsht = endOffset;
			}
			
			// The returned size is the same total stored in bsho and bshp, including any category
			// levels.
			return new System.Drawing.Size (maxWidth, maxHeight);
		}
}
