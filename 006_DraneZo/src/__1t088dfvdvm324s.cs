/*
 * Resolves per-character embedding levels from small integer type codes in stages, and can turn
 * those levels into a visual order. The same code also provides a matcher base that defers
 * containment checks up a parent chain, a small token state, and a host that draws labels from an
 * ordered list of sources. It adds a tag checker that requires two particular values, and a
 * command runner that splits a command line, looks up a handler and runs it, optionally with a
 * stream. These classes share no state with each other. The level classifier does all its work in
 * its constructors, so its results can be read as soon as an instance exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Base for matchers that form a chain through parent; the default containment test is answered
/// entirely by that chain.
/// </summary>
internal abstract class ItemMatcher
{
	// Fields
	protected readonly ItemMatcher parent ;
	/// <summary>
	/// Set once by the constructor and shared read-only with subclasses.
	/// </summary>
	protected readonly PageState2 state ;

	// Constructors
	internal ItemMatcher ( ItemMatcher parent , PageState2 state ) : base ( )
	{
	   this . parent = parent ;
	   this . state = state ;
	}

	// Methods
	internal static void AlignPosition ( PathNode2 node , PageState2 pageState )
	{
	   // Returns without any change when a node, its successor or the page state is missing, so
	   // SetFontSize is only reached with all three present.
	   if ( node == null || node . GetNext ( ) == null || pageState == null )
	   {
	       return ;
	   }
	   PathNode2 next = node . GetNext ( ) ;

	   // The bounds are read twice, once for Right and once for Bottom; together they give the
	   // lower-right corner of this node.
	   System . Drawing . RectangleF rect = node . GetBounds2 ( ) ;
	   float right = rect . Right ;
	   rect = node . GetBounds2 ( ) ;
	   // The successor computes an aligned point from that corner and the page spacing.
	   System . Drawing . PointF pointF = next . GetAlignedPoint ( new System . Drawing . PointF ( right , rect . Bottom ) , pageState . GetSpacing ( ) ) ;

	   // Only the Y of the aligned point is kept, and it is stored through SetFontSize.
	   pageState . SetFontSize ( pointF . Y ) ;
	}

	/// <summary>
	/// Without an override, the answer comes from the parent recursively, so a chain whose root has
	/// no parent ends with false.
	/// </summary>
	internal virtual bool ContainsNode ( PathNode2 node )
	{
	    bool found = false ;
	   if ( this . parent != null )
	   {
	       found = this . parent . ContainsNode ( node ) ;
	   }
	   return found ;
	}

	/// <summary>
	/// Builds a line holding one empty hyperlink run styled with font size 1 and regular position.
	/// </summary>
	internal static SceneNode CreateDefaultRun ( )
	{
	   TextLine5 line = new TextLine5 ( new ObjectMap ( ) , null ) ;
	   ObjectMap style = new ObjectMap ( ) ;
	   style . Store ( StyleKey . FontSize , 1f ) ;
	   style . Store ( StyleKey . Superscript , TextPosition . Regular ) ;
	   line . AddChild ( new HyperlinkRun ( string . Empty , style , ( ElementKey ) null ) ) ;
	   return line ;
	}
}

/// <summary>
/// Holds a mode, a code derived from it, and a payload that is only handed out after SetPayload has
/// been called.
/// </summary>
internal sealed class TokenState
{
	// Fields
	private bool finished ;
	private sbyte [ ] payload ;
	private int code ;
	/// <summary>
	/// Public field: assigning it directly leaves code as it was last computed, while SetMode
	/// recomputes both together.
	/// </summary>
	public int Mode = - 1 ;

	// Constructors
	public TokenState ( int mode ) : base ( )
	{
	   this . Mode = mode ;
	   this . finished = false ;
	   // The code is cached here and only refreshed by SetMode.
	   this . code = this . ComputeCode ( ) ;
	}

	// Methods
	public int GetCode ( )
	{
	   return this . code ;
	}

	public bool IsFinished ( )
	{
	   return this . finished ;
	}

	public int GetMode ( )
	{
	   return this . Mode ;
	}

	/// <summary>
	/// Maps mode 1 to 1, 2 to 3 and 3 to 4; any other mode, including the initial -1, gives 0.
	/// </summary>
	private int ComputeCode ( )
	{
	   if ( this . Mode == 1 )
	   {
	       return 1 ;
	   }
	   if ( this . Mode == 2 )
	   {
	       return 3 ;
	   }
	   if ( this . Mode == 3 )
	   {
	       return 4 ;
	   }
	   return 0 ;
	}

	/// <summary>
	/// Mode 2 and any unlisted mode return the same string.
	/// </summary>
	public string GetModeName ( )
	{
	   if ( this . Mode == 2 )
	   {
	       return StringDecoder2 . GetString ( 1580633129 ) ;
	   }
	   if ( this . Mode == 3 )
	   {
	       return StringDecoder2 . GetString ( 1580633103 ) ;
	   }
	   if ( this . Mode == 1 )
	   {
	       return StringDecoder2 . GetString ( 1580633118 ) ;
	   }
	   return StringDecoder2 . GetString ( 1580633129 ) ;
	}

	/// <summary>
	/// Before SetPayload each call returns a fresh empty array; afterwards it returns the stored
	/// array as given, which may be null.
	/// </summary>
	public sbyte [ ] GetPayload ( )
	{
	   if ( this . finished )
	   {
	       return this . payload ;
	   }
	   return new sbyte [ 0 ] ;
	}

    public void SetMode ( int mode )
    {
        Mode = mode;
        // Recomputed so that GetCode stays consistent with the new mode.
        code = ComputeCode();
    }
    public void SetPayload(sbyte[] data)
    {
        payload = data;
        // Nothing in the class sets finished back to false, so once set the payload stays visible.
        finished = true;
    }
}

/// <summary>
/// Serves labels from an ordered list of sources, advancing to the next source whenever the current
/// one yields no label.
/// </summary>
internal sealed class RuleHost : ReportElement
{
	// Fields
	private LabelBase current ;
	private int index ;
	private ChildHost host ;
	private System . Collections . ArrayList sources ;

	// Constructors
	public RuleHost ( ReportElement parent , StringTable10 table , string name ) : base ( parent , table , name )
	{
	    string.Equals ( parent. ElementName ( ) , StringDecoder2.GetString(1580719530) ) ;
	   // The parent must be a ChildHost; any other element makes this cast throw
	   // InvalidCastException.
	   this . host = ( ChildHost ) ( object ) parent ;
	   // The attribute value is kept only if it is a string, and the element is registered with
	   // the host only when it is non-null.
	   string value = dvit [ StringDecoder2 . GetString ( 1580716034 ) ] as string ;
	   this . froy = value ;
	   if ( this . froy != null )
	   {
	       this . host . __nd059aa9b22eaf4c323ae4c04 ( this . froy , this ) ;
	   }
	   this . sources = new System . Collections . ArrayList ( ) ;
	   // An index of -1 means no source has been taken yet; the first AdvanceSource moves it to 0.
	   this . index = - 1 ;
	   this . current = null ;
	}

	// Methods
	public void AddSource ( ReportElement source )
	{
	   // Entries are cast to LabelBase when taken, so every source added must be one.
	   this . sources . Add ( source ) ;
	}

	public override void Reset ( )
	{
	    LoadBindings ( this ) ;
	}

	public override void __n50b323796cabb963a867b9cc ( LayoutNode6 painter )
	{
	   Painter = painter ;
	}

	public override string ElementName ( ) { return StringDecoder2.GetString(1580717016) ; }
	/// <summary>
	/// Takes the first source lazily and asks it for a label, with started true whenever a source
	/// was just taken. On null it advances; when sources run out it calls
	/// __n3300b3e09d3773907b7a9aa2 on the current source and asks it again. The loop ends only when
	/// some BuildLabel returns non-null. At least one source must be added before the first call,
	/// because current is dereferenced.
	/// </summary>
	public LayoutElement NextElement ( bool firstFlag , bool lastFlag ) { bool started ; started = false; if ( this . current == null ) { this . current = AdvanceSource ( ) ; started = true; } string label = current.BuildLabel(firstFlag,started,lastFlag); while(label==null ){ LabelBase nextSource; nextSource=this . AdvanceSource ( ); started = true; if(nextSource==null){ this.current.__n3300b3e09d3773907b7a9aa2 ( );} else { this . current = nextSource ; } label = current . BuildLabel ( firstFlag, started,lastFlag ); } return host.__n76fc6a9f487d81978cf6d6ee(label);}

	/// <summary>
	/// The index keeps growing past the end, so once the list is exhausted every later call returns
	/// null until ResetAll. With two sources the calls return source 0, source 1, then null.
	/// </summary>
	public LabelBase AdvanceSource ( )
	{
	   this . index ++ ;
	   if ( this . index >= 0 && this . index < this . sources . Count )
	   {
	       return ( LabelBase ) this . sources [ this . index ] ;
	   }
	   return null ;
	}

	/// <summary>
	/// Rewinds the cursor and applies to every source the same call NextElement uses when sources
	/// run out.
	/// </summary>
	public void ResetAll ( )
	{
	   this . index = - 1 ;
	   this . current = null ;
	   for ( int position = 0 ; position < this . sources . Count ; position ++ )
	   {
	       ( ( LabelBase ) this . sources [ position ] ) . __n3300b3e09d3773907b7a9aa2 ( ) ;
	   }
	}
}

/// <summary>
/// Checks one tag name and requires two specific values, each accepted once, before Validate
/// passes.
/// </summary>
internal sealed class ResultType15 : TreeNodeBase
{
	// Fields
	private static bool registered ;
	private bool firstSeen ;
	private bool secondSeen ;

	// Constructors
	public ResultType15 ( Node10 node ) : base ( node )
	{
	   // Static flag: only the first instance ever created registers with ajws; later instances
	   // skip it.
	   if ( ! registered )
	   {
	       this . ajws ( ) . __n12533775e827f670e83fb6a2 ( this , this . ajxd ( ) , this . ajxd ( ) , this . ajwm ( ) ) ;
	       registered = true ;
	   }
	}

	// Methods
	internal override void Validate ( )
	{
	   // Reports an error unless both values have been seen.
	   if ( ! this . firstSeen || ! this . secondSeen )
	   {
	       this . ajww ( StringDecoder2 . GetString ( 1579540728 ) ) ;
	   }
	}

	/// <summary>
	/// Tags with other names are ignored. The first value sets firstSeen and the second sets
	/// secondSeen, and other values go to ajwv. The first value is reported when it arrives after
	/// the second value; the second value is reported when it repeats.
	/// </summary>
	internal override void HandleTag ( IViewportInfo viewport , string name , string value )
	{
	   if ( ! StringDecoder2 . GetString ( 1580666737 ) . Equals ( name ) )
	   {
	       return ;
	   }
	   if ( ! value . Equals ( StringDecoder2 . GetString ( 1580656406 ) ) )
	   {
	       if ( ! value . Equals ( StringDecoder2 . GetString ( 1580693739 ) ) )
	       {
	           this . ajwv ( viewport , name , value ) ;
	       }
	       else if ( this . secondSeen )
	       {
	           this . ajwt ( viewport , StringDecoder2 . GetString ( 1579540667 ) ) ;
	       }
	       else
	       {
	           this . secondSeen = true ;
	       }
	   }
	   else if ( this . secondSeen )
	   {
	       this . ajwu ( viewport , StringDecoder2 . GetString ( 1579540631 ) , StringDecoder2 . GetString ( 1579540667 ) ) ;
	   }
	   else
	   {
	       this . firstSeen = true ;
	   }
	}

	public override string __n3fabb84777053298af0acb1f ( )
	{
	    return StringDecoder2.GetString(1580655766) ;
	}

	/// <summary>
	/// Fixed identifier 46 for this node type.
	/// </summary>
	public override int GetTypeId ( ) { return 46 ; }
}

/// <summary>
/// Each input position carries a type code from 0 to 18. Explicit codes are turned into levels and
/// then removed, and each run of equal level has its weak, neutral and implicit levels resolved.
/// The removed positions are put back afterwards, inheriting the level before them.
/// </summary>
[ComVisible(false)]
internal sealed class DigitClassifier
{
  /// <summary>
  /// Stays as the caller supplied it; later stages consult it to know which positions were explicit
  /// codes.
  /// </summary>
  private sbyte[] initialTypes;
  /// <summary>
  /// Filled by ProcessEmbeddings; bit 128 on an entry marks a level whose type must be forced.
  /// </summary>
  private sbyte[] explicitLevels;
  /// <summary>
  /// Shrinks to the compacted count while runs are resolved and is restored to the full length at
  /// the end.
  /// </summary>
  private int textLength;
  private sbyte[] resultTypes;
  private sbyte[] resultLevels;
  private static sbyte[] typeTable;
  private static char[] typeCodes;
  /// <summary>
  /// -1 means the paragraph level is derived from the first strong type found.
  /// </summary>
  private sbyte paragraphLevel = -1;

  internal DigitClassifier(sbyte[] types)
  {
    ValidateTypes(types);
    // Cloned so the caller's array is never altered by the resolution steps.
    this.initialTypes = (sbyte[]) types.Clone();
    this.RunAlgorithm();
  }

  internal DigitClassifier(sbyte[] types, sbyte paragraphEmbeddingLevel)
  {
    ValidateTypes(types);
    ValidateParagraphLevel(paragraphEmbeddingLevel);
    this.initialTypes = (sbyte[]) types.Clone();
    this.paragraphLevel = paragraphEmbeddingLevel;
    this.RunAlgorithm();
  }

  /// <summary>
  /// Reads limit characters from start and maps each through typeTable; these values skip
  /// ValidateTypes, so their range is not checked.
  /// </summary>
  internal DigitClassifier(char[] text, int start, int limit, sbyte paragraphEmbeddingLevel)
  {
    this.initialTypes = new sbyte[limit];
    for (int index = 0; index < limit; ++index)
      this.initialTypes[index] = DigitClassifier.typeTable[(int) text[start + index]];
    ValidateParagraphLevel(paragraphEmbeddingLevel);
    this.paragraphLevel = paragraphEmbeddingLevel;
    this.RunAlgorithm();
  }

  /// <summary>
  /// Indexes the table by the character's code, so the table must cover every code that can be
  /// passed in.
  /// </summary>
  public static sbyte LookupCode(char text)
  {
    sbyte[] table = DigitClassifier.typeTable;
    char ch = text;
    int index = (int) ch;
    return table[index];
  }

  /// <summary>
  /// Runs the stages in a fixed order. The explicit levels must exist before explicit codes are
  /// removed, and the run loop only works on the compacted prefix. Each run's edge directions come
  /// from the higher of its level and its neighbour's level.
  /// </summary>
  private void RunAlgorithm()
  {
    this.textLength = this.initialTypes.Length;
    this.resultTypes = (sbyte[]) this.initialTypes.Clone();
    if ((int) this.paragraphLevel == -1)
      this.DetermineParagraphLevel();
    this.resultLevels = new sbyte[this.textLength];
    this.SetLevels(0, this.textLength, this.paragraphLevel);
    this.DetermineExplicitLevels();
    this.textLength = this.RemoveExplicitCodes();
    sbyte previousLevel = this.paragraphLevel;
    int runLimit;
    for (int index = 0; index < this.textLength; index = runLimit)
    {
      sbyte level = this.resultLevels[index];
      sbyte sor = DirectionFromLevel(System.Math.Max((int) previousLevel, (int) level));
      runLimit = index + 1;
      while (runLimit < this.textLength && (int) this.resultLevels[runLimit] == (int) level)
        ++runLimit;
      // For levels [0,0,1,1] at paragraph level 0, the first run gets sor from max(0,0)=0, giving
      // 0, and eor from max(1,0)=1, giving 3. The last run compares with the paragraph level, so
      // it gets eor from max(0,1), giving 3.
      int nextLevel = runLimit < this.textLength ? (int) this.resultLevels[runLimit] : (int) this.paragraphLevel;
      sbyte eor = DirectionFromLevel(System.Math.Max(nextLevel, (int) level));
      this.ResolveWeakTypes(index, runLimit, level, sor, eor);
      this.ResolveNeutralTypes(index, runLimit, level, sor, eor);
      this.ResolveImplicitLevels(index, runLimit, level, sor, eor);
      previousLevel = level;
    }
    this.textLength = this.ReinsertExplicitCodes(this.textLength);
  }

  /// <summary>
  /// Uses the first position whose type is 0, 3 or 4. Types 3 and 4 give level 1; type 0 or no such
  /// position gives level 0.
  /// </summary>
  private void DetermineParagraphLevel()
  {
    sbyte strongType = -1;
    int index = 0;
    while (index < this.textLength)
    {
      sbyte type = this.resultTypes[index];
      if ((int) type == 0 || (int) type == 4 || (int) type == 3)
      {
        strongType = type;
        break;
      }
      ++index;
    }
    if ((int) strongType != 0)
    {
      if ((int) strongType == 4 || (int) strongType == 3)
        this.paragraphLevel = (sbyte) 1;
      else
        this.paragraphLevel = (sbyte) 0;
    }
    else
      this.paragraphLevel = (sbyte) 0;
  }

  /// <summary>
  /// Where bit 128 is set, the level is masked to 0..127 and the type is replaced by the direction
  /// of that level.
  /// </summary>
  private void DetermineExplicitLevels()
  {
    this.explicitLevels = DigitClassifier.ProcessEmbeddings(this.resultTypes, this.paragraphLevel);
    for (int index = 0; index < this.textLength; ++index)
    {
      sbyte level = this.explicitLevels[index];
      if (((int) level & 128) != 0)
      {
        level &= 127;
        this.resultTypes[index] = DirectionFromLevel(level);
      }
      this.resultLevels[index] = level;
    }
  }

  /// <summary>
  /// Compacts the three working arrays in place, dropping positions whose initial type is 1, 2, 5,
  /// 6, 7 or 14. For types [0,5,3,7], two entries are kept and 2 is returned.
  /// </summary>
  private int RemoveExplicitCodes()
  {
    int target = 0;
    for (int source = 0; source < this.textLength; ++source)
    {
      switch (this.initialTypes[source])
      {
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
        case 14:
          continue;
        default:
          this.explicitLevels[target] = this.explicitLevels[source];
          this.resultTypes[target] = this.resultTypes[source];
          this.resultLevels[target] = this.resultLevels[source];
          ++target;
          continue;
      }
    }
    return target;
  }

  /// <summary>
  /// Walks backward so each kept entry is copied from the compacted prefix to its final slot before
  /// that source slot is overwritten. Removed positions get their initial type back and level -1,
  /// and each -1 later inherits the level before it.
  /// </summary>
  private int ReinsertExplicitCodes(int count)
  {
    int length = this.initialTypes.Length;
    while (--length >= 0)
    {
      switch (this.initialTypes[length])
      {
        case 1:
        case 2:
        case 5:
        case 6:
        case 7:
        case 14:
          this.explicitLevels[length] = (sbyte) 0;
          this.resultTypes[length] = this.initialTypes[length];
          this.resultLevels[length] = (sbyte) -1;
          break;
        default:
          --count;
          this.explicitLevels[length] = this.explicitLevels[count];
          this.resultTypes[length] = this.resultTypes[count];
          this.resultLevels[length] = this.resultLevels[count];
          break;
      }
    }
    // The first position falls back to the paragraph level; an empty input makes this index throw.
    if ((int) this.resultLevels[0] == -1)
      this.resultLevels[0] = this.paragraphLevel;
    for (int index = 1; index < this.initialTypes.Length; ++index)
    {
      if ((int) this.resultLevels[index] == -1)
        this.resultLevels[index] = this.resultLevels[index - 1];
    }
    return this.initialTypes.Length;
  }

  /// <summary>
  /// Tracks levels with a stack limited to 62 entries. Types 5 and 6 push the next odd level and
  /// types 1 and 2 the next even one, type 7 pops, and type 15 resets everything to the paragraph
  /// level.
  /// </summary>
  private static sbyte[] ProcessEmbeddings(sbyte[] types, sbyte paragraphLevel)
  {
    int length = types.Length;
    sbyte[] levels = new sbyte[length];
    sbyte[] stack = new sbyte[62];
    sbyte stackCounter = 0;
    int overflowEmbeddings = 0;
    int overflowCount = 0;
    sbyte embeddingLevel = paragraphLevel;
    sbyte currentLevel = paragraphLevel;
    for (int index = 0; index < length; ++index)
    {
      levels[index] = currentLevel;
      sbyte type = types[index];
      switch (type)
      {
        case 1:
        case 2:
        case 5:
        case 6:
          if (overflowCount == 0)
          {
            // From level 0, an odd push gives (0+1 & -2) | 1 = 1 and an even push gives 0+2 & -2 =
            // 2. From level 1 they give 3 and 2.
            sbyte newLevel = type == (sbyte) 5 || type == (sbyte) 6 ? (sbyte) ((int) embeddingLevel + 1 & -2 | 1) : (sbyte) ((int) embeddingLevel + 2 & -2);
            if ((int) newLevel < 62)
            {
              stack[(int) stackCounter] = currentLevel;
              ++stackCounter;
              embeddingLevel = newLevel;
              int typeCode = (int) type;
              // Types 2 and 6 get bit 128 set; the sbyte becomes negative, but the later test on
              // bit 128 still detects it.
              sbyte flaggedLevel = typeCode == 2 || typeCode == 6 ? (sbyte) ((int) newLevel | 128) : newLevel;
              currentLevel = flaggedLevel;
              levels[index] = currentLevel;
              continue;
            }
            // At level 60 only an even push can fail, because an odd push to 61 fits; that failure
            // is counted separately so the matching pop can be told apart.
            if ((int) embeddingLevel == 60)
            {
              ++overflowEmbeddings;
              continue;
            }
          }
          ++overflowCount;
          continue;
        case 7:
          // A pop first cancels pushes that overflowed, then those counted at level 60, and only
          // then restores a stacked level with its flag bit intact.
          if (overflowCount > 0)
          {
            --overflowCount;
            continue;
          }
          if (overflowEmbeddings > 0 && (int) embeddingLevel != 61)
          {
            --overflowEmbeddings;
            continue;
          }
          if ((int) stackCounter > 0)
          {
            int top = (int) stackCounter - 1;
            stackCounter = (sbyte) top;
            sbyte restoredLevel = stack[top];
            currentLevel = restoredLevel;
            embeddingLevel = (sbyte) ((int) restoredLevel & 127);
            continue;
          }
          continue;
        case 15:
          stackCounter = (sbyte) 0;
          overflowCount = 0;
          overflowEmbeddings = 0;
          embeddingLevel = paragraphLevel;
          currentLevel = paragraphLevel;
          levels[index] = paragraphLevel;
          continue;
        default:
          continue;
      }
    }
    return levels;
  }

  /// <summary>
  /// Rewrites types within one run in passes, and each pass sees the results of the previous one.
  /// 13 copies the preceding type, and 8 becomes 11 after a nearest strong 4, after which all 4s
  /// become 3. A single 9 or 12 between matching neighbours is absorbed, runs of 10 next to 8 join
  /// it, leftover 9, 10 and 12 become 18, and 8 becomes 0 after a nearest 0.
  /// </summary>
  private void ResolveWeakTypes(int start, int limit, sbyte level, sbyte sor, sbyte eor)
  {
    sbyte previousType = sor;
    for (int index = start; index < limit; ++index)
    {
      sbyte type = this.resultTypes[index];
      if ((int) type == 13)
        this.resultTypes[index] = previousType;
      else
        previousType = type;
    }
    for (int index = start; index < limit; ++index)
    {
      if ((int) this.resultTypes[index] == 8)
      {
        for (int back = index - 1; back >= start; --back)
        {
          sbyte type = this.resultTypes[back];
          if ((int) type == 0 || (int) type == 3 || (int) type == 4)
          {
            if ((int) type == 4)
              this.resultTypes[index] = (sbyte) 11;
            break;
          }
        }
      }
    }
    for (int index = start; index < limit; ++index)
    {
      if ((int) this.resultTypes[index] == 4)
        this.resultTypes[index] = (sbyte) 3;
    }
    // Only interior positions are checked, so both neighbours are inside the run.
    for (int index = start + 1; index < limit - 1; ++index)
    {
      if ((int) this.resultTypes[index] == 9 || (int) this.resultTypes[index] == 12)
      {
        sbyte before = this.resultTypes[index - 1];
        sbyte after = this.resultTypes[index + 1];
        if ((int) before == 8 && (int) after == 8)
          this.resultTypes[index] = (sbyte) 8;
        else if ((int) this.resultTypes[index] == 12 && (int) before == 11 && (int) after == 11)
          this.resultTypes[index] = (sbyte) 11;
      }
    }
    for (int index = start; index < limit; ++index)
    {
      if ((int) this.resultTypes[index] == 10)
      {
        int runStart = index;
        int runEnd = this.FindRunLimit(runStart, limit, new sbyte[1]
        {
          (sbyte) 10
        });
        // The preceding side is checked first and the following side only if it is not 8. For
        // example, a run of 10 at the start with sor 0 followed by 8 becomes all 8.
        sbyte neighbourType = runStart == start ? sor : this.resultTypes[runStart - 1];
        if ((int) neighbourType != 8)
          neighbourType = runEnd == limit ? eor : this.resultTypes[runEnd];
        if ((int) neighbourType == 8)
          this.SetTypes(runStart, runEnd, (sbyte) 8);
        // Skipping to runEnd is safe because the loop increment only passes over a position that
        // is not 10.
        index = runEnd;
      }
    }
    for (int index = start; index < limit; ++index)
    {
      switch (this.resultTypes[index])
      {
        case 9:
        case 10:
        case 12:
          this.resultTypes[index] = (sbyte) 18;
          continue;
        default:
          continue;
      }
    }
    for (int index = start; index < limit; ++index)
    {
      if ((int) this.resultTypes[index] == 8)
      {
        // If no 0 or 3 precedes inside the run, sor decides, so a run starting with direction 0
        // turns such an 8 into 0.
        sbyte strongType = sor;
        for (int back = index - 1; back >= start; --back)
        {
          sbyte type = this.resultTypes[back];
          if ((int) type == 0 || (int) type == 3)
          {
            strongType = type;
            break;
          }
        }
        if ((int) strongType == 0)
          this.resultTypes[index] = (sbyte) 0;
      }
    }
  }

  /// <summary>
  /// Each maximal run of types 15 to 18 takes the direction of its surroundings when both sides
  /// agree, with 8 and 11 counted as 3; otherwise it takes the run level's direction. At level 0, a
  /// run between 3 and 0 becomes 0.
  /// </summary>
  private void ResolveNeutralTypes(int start, int limit, sbyte level, sbyte sor, sbyte eor)
  {
    for (int index = start; index < limit; ++index)
    {
      sbyte type = this.resultTypes[index];
      if ((int) type == 17 || (int) type == 18 || (int) type == 15 || (int) type == 16)
      {
        int runStart = index;
        int runLimit = this.FindRunLimit(runStart, limit, new sbyte[4]
        {
          (sbyte) 15,
          (sbyte) 16,
          (sbyte) 17,
          (sbyte) 18
        });
        sbyte leadingType;
        if (runStart == start)
        {
          leadingType = sor;
        }
        else
        {
          leadingType = this.resultTypes[runStart - 1];
          if ((int) leadingType == 8 || (int) leadingType == 11)
            leadingType = (sbyte) 3;
        }
        sbyte trailingType;
        if (runLimit == limit)
        {
          trailingType = eor;
        }
        else
        {
          trailingType = this.resultTypes[runLimit];
          if ((int) trailingType == 8 || (int) trailingType == 11)
            trailingType = (sbyte) 3;
        }
        sbyte resolvedType = (int) leadingType == (int) trailingType ? leadingType : DirectionFromLevel(level);
        this.SetTypes(runStart, runLimit, resolvedType);
        index = runLimit;
      }
    }
  }

  /// <summary>
  /// On an even level, type 3 rises by 1 and any other type except 0 rises by 2. On an odd level,
  /// every type except 3 rises by 1. For example, 8 at level 0 becomes level 2.
  /// </summary>
  private void ResolveImplicitLevels(int start, int limit, sbyte level, sbyte sor, sbyte eor)
  {
    if (((int) level & 1) == 0)
    {
      for (int index = start; index < limit; ++index)
      {
        sbyte type = this.resultTypes[index];
        if ((int) type != 0)
        {
          if ((int) type == 3)
            this.resultLevels[index] = (sbyte) ((int) this.resultLevels[index] + 1);
          else
            this.resultLevels[index] = (sbyte) ((int) this.resultLevels[index] + 2);
        }
      }
      return;
    }
    for (int index = start; index < limit; ++index)
    {
      if ((int) this.resultTypes[index] != 3)
        this.resultLevels[index] = (sbyte) ((int) this.resultLevels[index] + 1);
    }
  }

  /// <summary>
  /// Treats the whole text as a single line.
  /// </summary>
  internal byte[] Encode() => this.Encode(new int[1]
  {
    this.textLength
  });

  /// <summary>
  /// Copies the levels as bytes, then puts types 15 and 16 back at the paragraph level along with
  /// the whitespace or control positions before them. The same reset is applied to such positions
  /// at the end of each line.
  /// </summary>
  internal byte[] Encode(int[] linebreaks)
  {
    DigitClassifier.ValidateLinebreaks(linebreaks, this.textLength);
    byte[] numArray = new byte[this.resultLevels.Length];
    for (int index = 0; index < this.resultLevels.Length; ++index)
      numArray[index] = (byte) ((int) this.resultLevels[index] & (int) byte.MaxValue);
    for (int index = 0; index < numArray.Length; ++index)
    {
      sbyte type = this.initialTypes[index];
      if ((int) type == 15 || (int) type == 16)
      {
        numArray[index] = (byte) this.paragraphLevel;
        for (int back = index - 1; back >= 0 && DigitClassifier.IsWhitespaceOrControl(this.initialTypes[back]); --back)
          numArray[back] = (byte) this.paragraphLevel;
      }
    }
    int start = 0;
    for (int lineIndex = 0; lineIndex < linebreaks.Length; ++lineIndex)
    {
      int linebreak = linebreaks[lineIndex];
      for (int back = linebreak - 1; back >= start && DigitClassifier.IsWhitespaceOrControl(this.initialTypes[back]); --back)
        numArray[back] = (byte) this.paragraphLevel;
      start = linebreak;
    }
    return numArray;
  }

  /// <summary>
  /// Reorders each line on its own and offsets its indices by the line start, so no position moves
  /// across a line break.
  /// </summary>
  private static int[] ComputeMultilineReordering(sbyte[] text, int[] linebreaks)
  {
    int[] numArray = new int[text.Length];
    int start = 0;
    int lineIndex = 0;
    while (lineIndex < linebreaks.Length)
    {
      int linebreak = linebreaks[lineIndex];
      sbyte[] temp = new sbyte[linebreak - start];
      Array.Copy((Array) text, start, (Array) temp, 0, temp.Length);
      int[] lineOrder = DigitClassifier.ComputeReordering(temp);
      int position = 0;
      while (position < lineOrder.Length)
      {
        numArray[start + position] = lineOrder[position] + start;
        ++position;
      }
      start = linebreak;
      ++lineIndex;
    }
    return numArray;
  }

  /// <summary>
  /// Works from the highest level down to the lowest odd level, reversing every maximal run at or
  /// above each level. For levels [0,1,1,2], level 2 leaves the single-element run alone and level
  /// 1 reverses positions 1 to 3, giving [0,3,2,1]. Without odd levels the result stays the
  /// identity.
  /// </summary>
  private static int[] ComputeReordering(sbyte[] text)
  {
    int length = text.Length;
    int[] numArray = DigitClassifier.IdentityMap(length);
    sbyte highestLevel = 0;
    sbyte lowestOddLevel = 63;
    for (int index = 0; index < length; ++index)
    {
      sbyte level = text[index];
      if ((int) level > (int) highestLevel)
        highestLevel = level;
      if (((int) level & 1) != 0 && (int) level < (int) lowestOddLevel)
        lowestOddLevel = level;
    }
    for (int level = (int) highestLevel; level >= (int) lowestOddLevel; --level)
    {
      int index = 0;
      while (index < length)
      {
        if ((int) text[index] >= level)
        {
          int runStart = index;
          int runLimit = index + 1;
          while (runLimit < length && (int) text[runLimit] >= level)
            ++runLimit;
          int low = runStart;
          int high = runLimit - 1;
          while (low < high)
          {
            int swap = numArray[low];
            numArray[low] = numArray[high];
            numArray[high] = swap;
            ++low;
            --high;
          }
          // Jumping to runLimit before the increment is safe, since that position is below the
          // current level.
          index = runLimit;
        }
        ++index;
      }
    }
    return numArray;
  }

  private static int[] IdentityMap(int count)
  {
    int[] numArray = new int[count];
    for (int index = 0; index < count; ++index)
      numArray[index] = index;
    return numArray;
  }

  internal sbyte GetDefaultLevel() => this.paragraphLevel;

  /// <summary>
  /// Covers the explicit codes removed earlier plus type 17.
  /// </summary>
  private static bool IsWhitespaceOrControl(sbyte type)
  {
    switch (type)
    {
      case 1:
      case 2:
      case 5:
      case 6:
      case 7:
      case 14:
      case 17:
        return true;
      default:
        return false;
    }
  }

  /// <summary>
  /// Even levels map to 0 and odd levels to 3.
  /// </summary>
  private static sbyte DirectionFromLevel(int level)
  {
    return (level & 1) == 0 ? (sbyte) 0 : (sbyte) 3;
  }

  /// <summary>
  /// Returns the first index from start whose type is not in runCheck, or limit when the run
  /// reaches it.
  /// </summary>
  private int FindRunLimit(int start, int limit, sbyte[] runCheck)
  {
    --start;
    while (++start < limit)
    {
      sbyte type = this.resultTypes[start];
      bool matches = false;
      for (int index = 0; index < runCheck.Length; ++index)
      {
        if ((int) type == (int) runCheck[index])
        {
          matches = true;
          break;
        }
      }
      if (!matches)
        return start;
    }
    return limit;
  }

  /// <summary>
  /// Scans backward from before start and returns the first index of the matching run, or 0 when it
  /// reaches the array start.
  /// </summary>
  private int FindRunStart(int start, sbyte[] runCheck)
  {
    while (--start >= 0)
    {
      sbyte type = this.resultTypes[start];
      bool matches = false;
      for (int index = 0; index < runCheck.Length; ++index)
      {
        if ((int) type == (int) runCheck[index])
        {
          matches = true;
          break;
        }
      }
      if (!matches)
        return start + 1;
    }
    return 0;
  }

  private void SetTypes(int start, int limit, sbyte type)
  {
    for (int index = start; index < limit; ++index)
      this.resultTypes[index] = type;
  }

  private void SetLevels(int start, int limit, sbyte type)
  {
    for (int index = start; index < limit; ++index)
      this.resultLevels[index] = type;
  }

  /// <summary>
  /// Rejects a null array and any code outside 0 to 18; type 15 is only allowed in the last
  /// position.
  /// </summary>
  private static void ValidateTypes(sbyte[] t)
  {
    if (t == null)
      throw new ArgumentException(StringDecoder2.GetString(1580906985));
    for (int index = 0; index < t.Length; ++index)
    {
      if ((int) t[index] < 0 || (int) t[index] > 18)
        throw new ArgumentException(StringDecoder2.GetString(1580906997) + index.ToString() + StringDecoder2.GetString(1580445852) + ((int) t[index]).ToString());
    }
    for (int index = 0; index < t.Length - 1; ++index)
    {
      if ((int) t[index] == 15)
        throw new ArgumentException(StringDecoder2.GetString(1580906904) + index.ToString());
    }
  }

  /// <summary>
  /// Only -1, 0 and 1 are accepted.
  /// </summary>
  private static void ValidateParagraphLevel(sbyte val)
  {
    switch (val)
    {
      case -1:
      case 0:
      case 1:
        break;
      default:
        throw new ArgumentException(StringDecoder2.GetString(1580906568) + ((int) val).ToString());
    }
  }

  /// <summary>
  /// Breaks must be positive and strictly increasing, and the last must equal the text length. With
  /// length 10, [4,10] passes while [4,4,10] and [4,9] throw.
  /// </summary>
  private static void ValidateLinebreaks(int[] linebreaks, int textLength)
  {
    int previous = 0;
    for (int index = 0; index < linebreaks.Length; ++index)
    {
      int linebreak = linebreaks[index];
      if (linebreak <= previous)
        throw new ArgumentException(StringDecoder2.GetString(1580906594) + linebreak.ToString() + StringDecoder2.GetString(1580906504) + index.ToString());
      previous = linebreak;
    }
    if (previous != textLength)
      throw new ArgumentException(StringDecoder2.GetString(1580906522) + textLength.ToString());
  }
}

/// <summary>
/// Only sets its inherited fields to active; both overridden operations do nothing.
/// </summary>
internal sealed class NoOpBinding4 : ModelBase
{
	// Constructors
	public NoOpBinding4 ( string name , ReportElement element ) : base ( )
	{
	   eqwd = name ;
	   target = element ;
	   isActive = true ;
	}

	// Methods
	public override void __nf63639a1497252807e5ada94 ( ReportElement element )
	{
	}

	public override void __nb8defe3c7382b964bf469f5e ( ) { }
}

/// <summary>
/// Turns one command line into a status line plus an optional message line, according to the build
/// mode in the settings.
/// </summary>
internal sealed class CommandRunner
{
	// Fields
	private readonly ContextSettings settings ;

	// Constructors
	internal CommandRunner ( ContextSettings settings ) : base ( )
	{
	   this . settings = settings ;
	}

	// Methods
	internal string [ ] RunCommand ( string command )
	{
	   // The format takes three arguments: the command, a status text and a suffix.
	   string format = StringDecoder2 . GetString ( 1579637075 ) ;
	   // The suffix is only non-empty in Limited mode.
	   string suffix = this . settings . GetLevel ( ) == BuildMode . Limited ? StringDecoder2 . GetString ( 1579637104 ) : string . Empty ;
	   bool disabled = this . settings . GetLevel ( ) == BuildMode . None ;
	   string [ ] result ;
	   // In None mode every command is rejected with one line and never parsed.
	   if ( disabled )
	   {
	       result = new string [ ] { string . Format ( format , command , StringDecoder2 . GetString ( 1580461153 ) , suffix ) } ;
	   }
	   else
	   {
	       string text = command . Trim ( ) ;
	       int position = text . IndexOf ( ' ' ) ;
	       // The name is the text before the first space, so "run a b" gives "run"; with no space
	       // the whole trimmed text is the name.
	       string name = position > 0 ? text . Substring ( 0 , position ) : text ;
	       if ( name == string . Empty )
	       {
	           result = new string [ ] { string . Format ( format , string . Empty , StringDecoder2 . GetString ( 1579637020 ) , string . Empty ) } ;
	       }
	       else if ( name . StartsWith ( StringDecoder2 . GetString ( 1580706472 ) ) )
	       {
	           result = new string [ ] { string . Format ( format , command , StringDecoder2 . GetString ( 1579637044 ) , string . Empty ) , StringDecoder2 . GetString ( 1579637189 ) } ;
	       }
	       else
	       {
	           EmbeddedResourceCommand handler ;
	           bool unknown = ! this . settings . GetOptions ( ) . cqyn ( name , out handler ) ;
	           // Unknown names are rejected only at levels up to Limited; higher levels go on past
	           // this check.
	           if ( unknown && this . settings . GetLevel ( ) <= BuildMode . Limited )
	           {
	               return new string [ ] { string . Format ( format , command , StringDecoder2 . GetString ( 1580461153 ) , suffix ) } ;
	           }
	           // The part after the name is split at the first separator; text after it becomes
	           // the target, and a separator at position 0 is not treated as a split.
	           text = position < 0 ? string . Empty : text . Substring ( position + 1 ) . Trim ( ) ;
	           position = text . IndexOf ( StringDecoder2 . GetString ( 1580706472 ) ) ;
	           string target = position > 0 ? text . Substring ( position + 1 ) . Trim ( ) : null ;
	           text = position > 0 ? text . Substring ( 0 , position ) . Trim ( ) : text ;
	           // The second slot is null unless a missing stream or a load error fills it.
	           string [ ] output = new string [ 2 ] { string . Format ( format , command , StringDecoder2 . GetString ( 1579637044 ) , string . Empty ) , null } ;
	           StreamEntry entry = null ;
	           if ( target != null )
	           {
	               entry = this . settings . GetLayout ( ) . __n8003fc88eb319d50622c99b6 ( target ) ;
	               // If the target has no stream, the message is recorded and the handler still
	               // runs without a stream.
	               if ( entry . GetStream ( ) == null )
	               {
	                   output [ 1 ] = string . Format ( StringDecoder2 . GetString ( 1579637243 ) , entry . GetName ( ) ) ;
	               }
	           }
	           string [ ] arguments = this . SplitArguments ( text ) ;
	           try
	           {
	               if ( target == null || entry . GetStream ( ) == null )
	               {
	                   handler . Initialize ( this . settings . GetLayout ( ) , this . settings . GetWriter ( ) , null ) . Run ( arguments ) ;
	               }
	               else
	               {
	                   // The stream is kept so it can be disposed even if the handler throws.
	                   Stream stream = entry . GetStream ( ) ;
	                   try
	                   {
	                       handler . Initialize ( this . settings . GetLayout ( ) , this . settings . GetWriter ( ) , entry . GetStream ( ) ) . Run ( arguments ) ;
	                   }
	                   finally
	                   {
	                       if ( stream != null )
	                       {
	                           stream . Dispose ( ) ;
	                       }
	                   }
	               }
	           }
	           catch ( LoadException2 exception )
	           {
	               output [ 1 ] = string . Format ( StringDecoder2 . GetString ( 1580704128 ) , output [ 1 ] , exception . Message ) ;
	           }
	           result = output ;
	       }
	   }
	   return result ;
	}

	/// <summary>
	/// Splits on single spaces and drops the empty parts that repeated spaces leave, so "a  b"
	/// gives ["a","b"].
	/// </summary>
	private string [ ] SplitArguments ( string text )
	{
	   string [ ] parts = text . Split ( ' ' , StringSplitOptions . None ) ;
	   System . Collections . Generic . List < string > arguments = new System . Collections . Generic . List < string > ( ) ;
	   foreach ( string part in parts )
	   {
	       string trimmed = part . Trim ( ) ;
	       if ( part != string . Empty )
	       {
	           arguments . Add ( trimmed ) ;
	       }
	   }
	   return arguments . ToArray ( ) ;
	}
}
