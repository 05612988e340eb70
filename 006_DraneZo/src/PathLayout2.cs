/// <summary>
/// Path element that carries its keyword lists and a private outline and fill style. Both accessors
/// return the live fields, so callers that change them change this node.
/// </summary>
internal sealed class PathLayout2 : TreeNode9 {
    private                             FillStyle5       fillStyle;
                              System.Drawing.Drawing2D.GraphicsPath  outline =  new System.Drawing.Drawing2D.GraphicsPath();
	/// <summary>
	/// Every keyword list is built once per instance, so every node gets its own mutable lists.
	/// Changing one node's list never touches another's.
	/// </summary>
	public PathLayout2() {
		// The keywords are resolved through StringDecoder2 at construction time. The order of
		// entries in each list is kept as written.
		this.Classes   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580374427), StringDecoder2.GetString( 1580318984), StringDecoder2.GetString( 1580374441), 
			StringDecoder2.GetString( 1580374453), StringDecoder2.GetString( 1580438273)
		});
		this.Groups   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580374099), StringDecoder2.GetString( 1580670177), StringDecoder2.GetString( 1580717654)
		});
		this.Styles   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580584386), StringDecoder2.GetString( 1580454141), StringDecoder2.GetString( 1580697464), 
			StringDecoder2.GetString( 1580455488), StringDecoder2.GetString( 1580374483), StringDecoder2.GetString( 1580374497), 
			StringDecoder2.GetString( 1580453923)
		});
		this.Imports   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580467251), StringDecoder2.GetString( 1580707625), StringDecoder2.GetString( 1580724941), 
			StringDecoder2.GetString( 1580665779), StringDecoder2.GetString( 1580374556)
		});
		this.Includes   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580374606), StringDecoder2.GetString( 1580374633)
		});
		this.Headers   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580386483), StringDecoder2.GetString( 1580387160), StringDecoder2.GetString( 1580387171)
		});
		this.Footers   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580718051), StringDecoder2.GetString( 1579631223), StringDecoder2.GetString( 1580670569), 
			StringDecoder2.GetString( 1580716290)
		});
		this.Attributes   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1579631108), StringDecoder2.GetString( 1579631124), StringDecoder2.GetString( 1579631143), 
			StringDecoder2.GetString( 1580445903), StringDecoder2.GetString( 1580445711), StringDecoder2.GetString( 1580445737), 
			StringDecoder2.GetString( 1580445932), StringDecoder2.GetString( 1579631158), StringDecoder2.GetString( 1580445950), 
			StringDecoder2.GetString( 1579631296)
		});
		// This is the longest list. Its order follows the array literal, and duplicates are kept
		// exactly as StringDecoder2 returns them.
		this.Keys   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580691507), StringDecoder2.GetString( 1580671911), StringDecoder2.GetString( 1580726051), 
			StringDecoder2.GetString( 1580376289), StringDecoder2.GetString( 1580376305), StringDecoder2.GetString( 1580696711), 
			StringDecoder2.GetString( 1580376227), StringDecoder2.GetString( 1580376193), StringDecoder2.GetString( 1580679896), 
			StringDecoder2.GetString( 1580376901), StringDecoder2.GetString( 1580726068), StringDecoder2.GetString( 1580726219), 
			StringDecoder2.GetString( 1580726235), StringDecoder2.GetString( 1580633191), StringDecoder2.GetString( 1580376629), 
			StringDecoder2.GetString( 1580674877), StringDecoder2.GetString( 1580376797), StringDecoder2.GetString( 1580376814), 
			StringDecoder2.GetString( 1580726249), StringDecoder2.GetString( 1580379478), StringDecoder2.GetString( 1580379488), 
			StringDecoder2.GetString( 1580726268), StringDecoder2.GetString( 1580726158), StringDecoder2.GetString( 1580691674), 
			StringDecoder2.GetString( 1580655372), StringDecoder2.GetString( 1580726174), StringDecoder2.GetString( 1580726185), 
			StringDecoder2.GetString( 1580726202), StringDecoder2.GetString( 1580655398), StringDecoder2.GetString( 1580655555), 
			StringDecoder2.GetString( 1580380133), StringDecoder2.GetString( 1580379753), StringDecoder2.GetString( 1580724309), 
			StringDecoder2.GetString( 1580379775), StringDecoder2.GetString( 1580379808), StringDecoder2.GetString( 1580379827), 
			StringDecoder2.GetString( 1580378434), StringDecoder2.GetString( 1580669385), StringDecoder2.GetString( 1580378549), 
			StringDecoder2.GetString( 1580725924), StringDecoder2.GetString( 1580724505), StringDecoder2.GetString( 1580378963), 
			StringDecoder2.GetString( 1580378882), StringDecoder2.GetString( 1580378925), StringDecoder2.GetString( 1580455509), 
			StringDecoder2.GetString( 1580378942), StringDecoder2.GetString( 1580379079), StringDecoder2.GetString( 1580379119), 
			StringDecoder2.GetString( 1580379130), StringDecoder2.GetString( 1580379008), StringDecoder2.GetString( 1580379048), 
			StringDecoder2.GetString( 1580377686), StringDecoder2.GetString( 1580378650), StringDecoder2.GetString( 1580724676), 
			StringDecoder2.GetString( 1580381690), StringDecoder2.GetString( 1580657408), StringDecoder2.GetString( 1580724613), 
			StringDecoder2.GetString( 1580724296), StringDecoder2.GetString( 1580657631)
		});
		this.Values   =  new                                                              System.Collections.Generic.List<string> ((
                              System.Collections.Generic.IEnumerable<string>)                 new string[] { 
			StringDecoder2.GetString( 1580336679), StringDecoder2.GetString( 1579631319), StringDecoder2.GetString( 1579631334), 
			StringDecoder2.GetString( 1579631346), StringDecoder2.GetString( 1579631261), StringDecoder2.GetString( 1579631276), 
			StringDecoder2.GetString( 1579631288)
		});
	}

/// <summary>
/// Returns the field itself, not a copy. It stays null unless something assigns fillStyle, because
/// the constructor never sets it.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
	public override FillStyle5                                           GetData() { return fillStyle; }


/// <summary>
/// Returns the shared GraphicsPath created with the node. Callers must not dispose it while this
/// node is still in use.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
	public override System.Drawing.Drawing2D.GraphicsPath           GetOutline() { return outline; }
}
