/*
 * Binds an Aspose.Diagram.Connection to the ElementBase read and write passes. Seven table-string
 * keys link the connection's X, Y, DirX, DirY, Type, AutoGen and Prompt. RegisterPropertyHandlers
 * gives each key two MethodInvoker entries. ReadFields turns each key read from abap() into an
 * index through a shared, lazily built dictionary and calls the matching parameterless Sync
 * method. WriteFields calls the string overloads with the same keys in the same order. ReadValues
 * and WriteValues copy Name, NameU, ID and Del (plus IX when reading) through abap() and abaq().
 */
using System;
using System.Collections.Generic;


internal sealed class ConnectionBinding : ElementBase {
    /// <summary>
    /// Target object that the Sync methods, ReadValues and WriteValues read from or update; set
    /// once in the constructor.
    /// </summary>
    private Aspose.Diagram.Connection connection;
    /// <summary>
    /// connection.adbb() is evaluated for the base constructor, so a null connection throws
    /// NullReferenceException before the field is assigned.
    /// </summary>
    public ConnectionBinding(Aspose.Diagram.Connection connection, DisposableBase2 indicator)
      : base(connection.adbb(), indicator) {
      this.connection = connection;
    }

    /// <summary>
    /// Each block registers one key with two MethodInvoker entries built from table strings; the
    /// keys are the same seven, in the same order, that ReadFields and WriteFields use.
    /// </summary>
    protected override void RegisterPropertyHandlers() {
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231420291);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231420299));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231420343));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231420323);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231420331));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231420375));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231412298);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231413659));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231413644));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231412343);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231413685));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231413670));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231412324);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231413719));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231413704));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231412329);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231413745));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231413735));
        registry.Register(key, handlers);
      }
      {
        HandlerRegistry registry = this.abar();
        string key = StringTable.GetString2(-231412635);
        MethodInvoker[] handlers = new MethodInvoker[2];
        handlers[0] = new MethodInvoker(this, StringTable.GetString2(-231413525));
        handlers[1] = new MethodInvoker(this, StringTable.GetString2(-231413516));
        registry.Register(key, handlers);
      }
    }

    /// <summary>
    /// Consumes keys while abap().eyo accepts the TokenReader against a table string; a null key is
    /// skipped, and so is any key missing from the table, so unknown keys are ignored rather than
    /// failing.
    /// </summary>
    protected override void ReadFields() {
      TokenReader keyPtr=new TokenReader();
      while (this.abap().eyo(keyPtr, StringTable.GetString2(-231413361)))
      {
        String text;
        if ((text = keyPtr.ooh()) != null)
        {
          // Built once and shared by every ConnectionBinding through LookupTables; the dictionary
          // is filled completely before it is stored, and its indexes 0 to 6 follow the
          // registration order.
          if (LookupTables.LookupTable082 == null) {
            Dictionary<String, int> strings = new Dictionary<String, int>(7);

            strings.Add(StringTable.GetString2(-231420291), 0);
            strings.Add(StringTable.GetString2(-231420323), 1);
            strings.Add(StringTable.GetString2(-231412298), 2);
            strings.Add(StringTable.GetString2(-231412343), 3);
            strings.Add(StringTable.GetString2(-231412324), 4);
            strings.Add(StringTable.GetString2(-231412329), 5);
            strings.Add(StringTable.GetString2(-231412635), 6);

            LookupTables.LookupTable082 = strings;
          }

          int index;
          if (LookupTables.LookupTable082.TryGetValue(text, out index))
          {
            // Index to reader: 0 X, 1 Y, 2 DirX, 3 DirY, 4 Type, 5 AutoGen, 6 Prompt.
            switch (index)
            {
              case 0:
                SyncX();
                break;
              case 1:
                SyncY();
                break;
              case 2:
                SyncDirX();
                break;
              case 3:
                SyncDirY();
                break;
              case 4:
                SyncType();
                break;
              case 5:
                SyncAutoGen();
                break;
              case 6:
                SyncPrompt();
                break;
            }
          }

        }
      }
    }

        /// <summary>
        /// Writes in the fixed key order X, Y, DirX, DirY, Type, AutoGen, Prompt, each string
        /// overload pairing a key with its connection field.
        /// </summary>
        protected override void WriteFields() {
            SyncX(StringTable.GetString2(-231420291));
            SyncY(StringTable.GetString2(-231420323));
            SyncDirX(StringTable.GetString2(-231412298));
            SyncDirY(StringTable.GetString2(-231412343));
            SyncType(StringTable.GetString2(-231412324));
            SyncAutoGen(StringTable.GetString2(-231412329));
            SyncPrompt(StringTable.GetString2(-231412635));
		}
		
		/// <summary>
		/// Each read passes the connection's current value alongside the key and stores the result
		/// back into that same property.
		/// </summary>
		protected override void ReadValues() {
            connection.IX = this.abap().eyo(StringTable.GetString2(-231419198), connection.IX);
            connection.Name = this.abap().eyo(StringTable.GetString2(-231419173), connection.Name);
            connection.NameU = this.abap().eyo(StringTable.GetString2(-231419218), connection.NameU);
            connection.ID = this.abap().eyo(StringTable.GetString2(-231419230), connection.ID);
            connection.Del = this.abap().eyo(StringTable.GetString2(-231419205), connection.Del);
		}
		
        /// <summary>
        /// Writes Name, NameU, ID and Del under the same keys ReadValues reads them from.
        /// </summary>
        protected override void WriteValues() {
            this.abaq().snw(StringTable.GetString2(-231419173), connection.Name);
            this.abaq().snw(StringTable.GetString2(-231419218), connection.NameU);
            this.abaq().snw(StringTable.GetString2(-231419230), connection.ID);
            this.abaq().snw(StringTable.GetString2(-231419205), connection.Del);
        }

	    /// <summary>
	    /// The parameterless Sync methods form the read side, each handing one connection field to
	    /// fuq.
	    /// </summary>
	    public void SyncX() {
        this.fuq(connection.X);
     }

	    public void SyncY() {
        this.fuq(connection.Y);
     }

	    public void SyncDirX() {
        this.fuq(connection.DirX);
     }

	    public void SyncDirY() {
        this.fuq(connection.DirY);
     }

	    /// <summary>
	    /// Type is read in two steps: fuq takes its Ufe part, then the int from abap().eyv() is
	    /// cast to TypeConnectionValue; C# accepts any int in that cast, so unnamed values are
	    /// stored as they come.
	    /// </summary>
	    public void SyncType() {
        this.fuq(connection.Type.Ufe);
        connection.Type.Value = (Aspose.Diagram.TypeConnectionValue)this.abap().eyv();
     }

	    public void SyncAutoGen() {
        this.fuq(connection.AutoGen);
     }

	    public void SyncPrompt() {
        this.fuq(connection.Prompt);
     }


	    /// <summary>
	    /// The string overloads form the write side, each passing the key given by WriteFields
	    /// together with the matching field.
	    /// </summary>
	    public void SyncX(string text) {
        this.fuq(text,connection.X);
     }

	    public void SyncY(string text) {
        this.fuq(text,connection.Y);
     }

	    public void SyncDirX(string text) {
        this.fuq(text,connection.DirX);
     }

	    public void SyncDirY(string text) {
        this.fuq(text,connection.DirY);
     }

	    /// <summary>
	    /// Type is written as its Ufe part plus the enum value cast to int.
	    /// </summary>
	    public void SyncType(string text) {
        this.fuq(text,connection.Type.Ufe, (int)connection.Type.Value);
     }

	    public void SyncAutoGen(string text) {
        this.fuq(text,connection.AutoGen);
     }

	    public void SyncPrompt(string text) {
        this.fuq(text,connection.Prompt);
     }
     

}
