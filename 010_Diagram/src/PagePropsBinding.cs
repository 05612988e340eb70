/*
 * Binds an Aspose.Diagram.PageProps to the ElementBase read and write passes, following the
 * ConnectionBinding pattern with fourteen lookup keys. RegisterPropertyHandlers gives the first
 * thirteen keys two MethodInvoker entries each. ReadFields maps keys read from abap() through a
 * shared, lazily built dictionary to parameterless Sync methods that fill the page properties.
 * WriteFields calls the string overloads with the same thirteen keys. On the write side, go by key
 * rather than method name: the overload called with a key writes the property that ReadFields
 * reads for that key, which is the one after the property its name gives. ReadValues and
 * WriteValues carry only Del.
 */
using System;
using System.Collections.Generic;

internal class PagePropsBinding : ElementBase {
    /// <summary>
    /// Target PageProps that every Sync method reads from or writes into; set once in the
    /// constructor.
    /// </summary>
    private Aspose.Diagram.PageProps pageProps;
    /// <summary>
    /// pageProps.aerm() is evaluated for the base constructor, so a null pageProps throws
    /// NullReferenceException.
    /// </summary>
    public PagePropsBinding(Aspose.Diagram.PageProps pageProps, DisposableBase2 indicator)
      : base(pageProps.aerm(), indicator) {
      this.pageProps = pageProps;
    }

    /// <summary>
    /// Registers keys 0 through 12 of the ReadFields table in the same order, each with two
    /// MethodInvoker entries from table strings; key 13, which ReadFields maps to
    /// DrawingResizeType, is not registered.
    /// </summary>
    protected override void RegisterPropertyHandlers() {
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231455849);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394045));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394087));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456153);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393809));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394139));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456144);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393804));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394126));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456190);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393854));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394152));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456212);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393880));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394458));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456196);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393868));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394446));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456241);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231393917));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394471));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456235);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394203));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394525));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456004);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394232));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394554));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456050);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394218));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394324));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456039);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394243));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394309));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456088);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394296));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394362));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231456073);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231394285));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231394391));
        registry.Register(key, handlers);
      }
    }
		
    /// <summary>
    /// Loops while abap().eyo accepts the TokenReader against a table string, dispatching each
    /// non-null key; keys outside the fourteen known ones are skipped without error.
    /// </summary>
    protected override void ReadFields() {
      TokenReader keyPtr=new TokenReader();
      while (this.abap().eyo(keyPtr, StringTable.GetString2(-231393997)))
      {
        String text;
        if ((text = keyPtr.ooh()) != null)
        {
          // Built once and shared through LookupTables by every PagePropsBinding; capacity 14
          // matches the entry count, and the dictionary is stored only after it is fully filled. A
          // repeated key string would make Add throw ArgumentException.
          if (LookupTables.LookupTable027 == null) {
            Dictionary<String, int> strings = new Dictionary<String, int>(14);

            strings.Add(StringTable.GetString2(-231455849), 0);
            strings.Add(StringTable.GetString2(-231456153), 1);
            strings.Add(StringTable.GetString2(-231456144), 2);
            strings.Add(StringTable.GetString2(-231456190), 3);
            strings.Add(StringTable.GetString2(-231456212), 4);
            strings.Add(StringTable.GetString2(-231456196), 5);
            strings.Add(StringTable.GetString2(-231456241), 6);
            strings.Add(StringTable.GetString2(-231456235), 7);
            strings.Add(StringTable.GetString2(-231456004), 8);
            strings.Add(StringTable.GetString2(-231456050), 9);
            strings.Add(StringTable.GetString2(-231456039), 10);
            strings.Add(StringTable.GetString2(-231456088), 11);
            strings.Add(StringTable.GetString2(-231456073), 12);
            strings.Add(StringTable.GetString2(-231456099), 13);

            LookupTables.LookupTable027 = strings;
          }

          int index;
          if (LookupTables.LookupTable027.TryGetValue(text, out index))
          {
            // Index to reader: 0 PageWidth, 1 PageHeight, 2 ShdwOffsetX, 3 ShdwOffsetY, 4
            // PageScale, 5 DrawingScale, 6 DrawingSizeType, 7 DrawingScaleType, 8 InhibitSnap, 9
            // UIVisibility, 10 ShdwType, 11 ShdwObliqueAngle, 12 ShdwScaleFactor, 13
            // DrawingResizeType.
            switch (index)
            {
              case 0:
                SyncPageWidth();
                break;
              case 1:
                SyncPageHeight();
                break;
              case 2:
                SyncShdwOffsetX();
                break;
              case 3:
                SyncShdwOffsetY();
                break;
              case 4:
                SyncPageScale();
                break;
              case 5:
                SyncDrawingScale();
                break;
              case 6:
                SyncDrawingSizeType();
                break;
              case 7:
                SyncDrawingScaleType();
                break;
              case 8:
                SyncInhibitSnap();
                break;
              case 9:
                SyncUIVisibility();
                break;
              case 10:
                SyncShdwType();
                break;
              case 11:
                SyncShdwObliqueAngle();
                break;
              case 12:
                SyncShdwScaleFactor();
                break;
              case 13:
                SyncDrawingResizeType();
                break;
            }
          }

        }
      }
    }

		/// <summary>
		/// Each call passes key n of the table to the overload whose body writes the property that
		/// index n reads. For example, key 0 goes to SyncDrawingResizeType(string), which writes
		/// PageWidth, and key 12 goes to SyncShdwObliqueAngle(string), which writes
		/// ShdwScaleFactor. Index 13 has no write call. When reordering or renaming, keep each key
		/// paired with the property written, not with the method name.
		/// </summary>
		protected override void WriteFields() {
      SyncDrawingResizeType(StringTable.GetString2(-231455849));
      SyncPageWidth(StringTable.GetString2(-231456153));
      SyncPageHeight(StringTable.GetString2(-231456144));
      SyncShdwOffsetX(StringTable.GetString2(-231456190));
      SyncShdwOffsetY(StringTable.GetString2(-231456212));
      SyncPageScale(StringTable.GetString2(-231456196));
      SyncDrawingScale(StringTable.GetString2(-231456241));
      SyncDrawingSizeType(StringTable.GetString2(-231456235));
      SyncDrawingScaleType(StringTable.GetString2(-231456004));
      SyncInhibitSnap(StringTable.GetString2(-231456050));
      SyncUIVisibility(StringTable.GetString2(-231456039));
      SyncShdwType(StringTable.GetString2(-231456088));
      SyncShdwObliqueAngle(StringTable.GetString2(-231456073));
		}
		
		/// <summary>
		/// Del is the only value read here, under the same table key ConnectionBinding uses for its
		/// Del; the current value goes in alongside the key, and the result is stored back.
		/// </summary>
		protected override void ReadValues() {
      pageProps.Del = this.abap().eyo(StringTable.GetString2(-231419205), pageProps.Del);
		}

		/// <summary>
		/// Writes Del under the key ReadValues reads it from.
		/// </summary>
		protected override void WriteValues() {
      this.abaq().snw(StringTable.GetString2(-231419205), pageProps.Del);
    }

	    /// <summary>
	    /// The enum-backed readers (DrawingResizeType, DrawingSizeType, DrawingScaleType,
	    /// UIVisibility, ShdwType) first pass the Ufe part to fuq and then cast the int from
	    /// abap().eyv() to the enum; C# accepts any int in that cast, so unnamed values are stored
	    /// as they come.
	    /// </summary>
	    public void SyncDrawingResizeType() {
      this.fuq(pageProps.DrawingResizeType.Ufe);
      pageProps.DrawingResizeType.Value = (Aspose.Diagram.DrawingResizeTypeValue)this.abap().eyv();
     }

	    /// <summary>
	    /// The plain readers each hand a single PageProps field to fuq.
	    /// </summary>
	    public void SyncPageWidth() {
      this.fuq(pageProps.PageWidth);
     }

	    public void SyncPageHeight() {
      this.fuq(pageProps.PageHeight);
     }

	    public void SyncShdwOffsetX() {
      this.fuq(pageProps.ShdwOffsetX);
     }

	    public void SyncShdwOffsetY() {
      this.fuq(pageProps.ShdwOffsetY);
     }

	    public void SyncPageScale() {
      this.fuq(pageProps.PageScale);
     }

	    public void SyncDrawingScale() {
      this.fuq(pageProps.DrawingScale);
     }

	    public void SyncDrawingSizeType() {
      this.fuq(pageProps.DrawingSizeType.Ufe);
      pageProps.DrawingSizeType.Value = (Aspose.Diagram.DrawingSizeTypeValue)this.abap().eyv();
     }

	    public void SyncDrawingScaleType() {
      this.fuq(pageProps.DrawingScaleType.Ufe);
      pageProps.DrawingScaleType.Value = (Aspose.Diagram.DrawingScaleTypeValue)this.abap().eyv();
     }

	    public void SyncInhibitSnap() {
      this.fuq(pageProps.InhibitSnap);
     }

	    public void SyncUIVisibility() {
      this.fuq(pageProps.UIVisibility.Ufe);
      pageProps.UIVisibility.Value = (Aspose.Diagram.UIVisibilityValue)this.abap().eyv();
     }

	    public void SyncShdwType() {
      this.fuq(pageProps.ShdwType.Ufe);
      pageProps.ShdwType.Value = (Aspose.Diagram.ShdwTypeValue)this.abap().eyv();
     }

	    public void SyncShdwObliqueAngle() {
      this.fuq(pageProps.ShdwObliqueAngle);
     }

	    public void SyncShdwScaleFactor() {
      this.fuq(pageProps.ShdwScaleFactor);
     }


	    /// <summary>
	    /// Writes PageWidth; WriteFields calls it with key 0, the key ReadFields maps to
	    /// SyncPageWidth.
	    /// </summary>
	    public void SyncDrawingResizeType(string text) {
      this.fuq(text,pageProps.PageWidth);
     }

	    /// <summary>
	    /// Writes PageHeight under key 1.
	    /// </summary>
	    public void SyncPageWidth(string text) {
      this.fuq(text,pageProps.PageHeight);
     }

	    /// <summary>
	    /// Writes ShdwOffsetX under key 2.
	    /// </summary>
	    public void SyncPageHeight(string text) {
      this.fuq(text,pageProps.ShdwOffsetX);
     }

	    /// <summary>
	    /// Writes ShdwOffsetY under key 3.
	    /// </summary>
	    public void SyncShdwOffsetX(string text) {
      this.fuq(text,pageProps.ShdwOffsetY);
     }

	    /// <summary>
	    /// Writes PageScale under key 4.
	    /// </summary>
	    public void SyncShdwOffsetY(string text) {
      this.fuq(text,pageProps.PageScale);
     }

	    /// <summary>
	    /// Writes DrawingScale under key 5.
	    /// </summary>
	    public void SyncPageScale(string text) {
      this.fuq(text,pageProps.DrawingScale);
     }

	    /// <summary>
	    /// Writes DrawingSizeType as its Ufe part plus the enum cast to int; it receives key 6,
	    /// which ReadFields maps to SyncDrawingSizeType.
	    /// </summary>
	    public void SyncDrawingScale(string text) {
      this.fuq(text,pageProps.DrawingSizeType.Ufe, (int)pageProps.DrawingSizeType.Value);
     }

	    /// <summary>
	    /// Writes DrawingScaleType, Ufe part plus int value, under key 7.
	    /// </summary>
	    public void SyncDrawingSizeType(string text) {
      this.fuq(text,pageProps.DrawingScaleType.Ufe, (int)pageProps.DrawingScaleType.Value);
     }

	    /// <summary>
	    /// Writes InhibitSnap under key 8.
	    /// </summary>
	    public void SyncDrawingScaleType(string text) {
      this.fuq(text, pageProps.InhibitSnap);
     }

	    /// <summary>
	    /// Writes UIVisibility, Ufe part plus int value, under key 9.
	    /// </summary>
	    public void SyncInhibitSnap(string text) {
      this.fuq(text,pageProps.UIVisibility.Ufe, (int)pageProps.UIVisibility.Value);
     }

	    /// <summary>
	    /// Writes ShdwType, Ufe part plus int value, under key 10.
	    /// </summary>
	    public void SyncUIVisibility(string text) {
      this.fuq(text,pageProps.ShdwType.Ufe, (int)pageProps.ShdwType.Value);
     }

	    /// <summary>
	    /// Writes ShdwObliqueAngle under key 11.
	    /// </summary>
	    public void SyncShdwType(string text) {
      this.fuq(text, pageProps.ShdwObliqueAngle);
     }

	    /// <summary>
	    /// Writes ShdwScaleFactor under key 12, the last key WriteFields uses.
	    /// </summary>
	    public void SyncShdwObliqueAngle(string text) {
      this.fuq(text,pageProps.ShdwScaleFactor);
     }
     

}
