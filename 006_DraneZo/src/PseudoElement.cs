/// <summary>Contains constants that specify element pseudo-types.</summary>
internal enum PseudoElement
  {
    /// <summary>
    /// Unknown is 0, the default of an unset enum field, so an unassigned value reads as Unknown.
    /// The named pseudo-elements run from 1 to 11 without gaps.
    /// </summary>
    Unknown = 0,
    /// <summary>Add to existing HTML or XML element.</summary>
    FirstLine = 1,
    /// <summary>Add to existing HTML or XML element.</summary>
    FirstLetter = 2,
    /// <summary>Add to existing HTML or XML element.</summary>
    Selection = 3,
    /// <summary>Add to existing HTML or XML element.</summary>
    Before = 4,
    /// <summary>Add to existing HTML or XML element.</summary>
    After = 5,
    /// <summary>Add to existing HTML or XML element.</summary>
    TargetText = 6,
    /// <summary>Add to existing HTML or XML element.</summary>
    SpellingError = 7,
    /// <summary>Add to existing HTML or XML element.</summary>
    GrammarError = 8,
    /// <summary>Add to existing HTML or XML element.</summary>
    Placeholder = 9,
    /// <summary>Add to existing HTML or XML element.</summary>
    Marker = 10,
    /// <summary>Add to existing HTML or XML element.</summary>
    FileSelectorButton = 11,
  }
