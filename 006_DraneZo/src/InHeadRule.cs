/// <summary>
/// Handles each token in one tree-building insertion mode by its kind, and for tags by name.
/// Depending on the token it inserts nodes, switches the tokenizer state or the builder's insertion
/// mode, or raises a parse error. Tokens not handled here go to IsAllowed, which pops the current
/// element, changes the mode and hands the token back to the builder.
/// </summary>
internal sealed class InHeadRule : RuleBase {
  public override bool Matches(HtmlToken token, HtmlTreeBuilder builder) {
    // Whitespace characters are handled here, before the kind switch. Other characters reach
    // IsAllowed.
    if (token.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace()) {
      builder.InsertComment((HtmlToken.CharacterToken)token);
      return (true);
    }
    NullableText name;
    switch (token.GetKind()) {
      case DomTokenKind.Comment:
        builder.InsertCharacter((HtmlToken.CommentToken)token);
        break;
      case DomTokenKind.Doctype:
        builder.RaiseParseError(this);
        return (false);
      case DomTokenKind.StartTag:
        HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
        name = startTag.GetName(builder.nameTable);
        if (Config2.ActionKeys.ActionKey001.Equals(name)) {
          return (RuleBase.RuleInstance07.Matches(token, builder));
        }
        // These five names are inserted and popped at once, so they never stay open. Pending text
        // is then flushed.
        if (Config2.ActionKeys.ActionKey004.Equals(name) || Config2.ActionKeys.ActionKey122.Equals(name) || Config2.ActionKeys.ActionKey123.Equals(name) || Config2.ActionKeys.ActionKey125.Equals(name) || Config2.ActionKeys.ActionKey005.Equals(name)) {
          builder.InsertElement(startTag);
          builder.PopOpenElement();
          builder.FlushPendingText();
        } else if (Config2.ActionKeys.ActionKey006.Equals(name)) {
          builder.InsertElement(startTag);
          builder.PopOpenElement();
          builder.ProcessNothing();
        } else if (Config2.ActionKeys.ActionKey003.Equals(name)) {
          // These names are reprocessed with the tokenizer in Rcdata or Rawtext state.
          builder.ReprocessWithState(TokenizerState.Rcdata);
        } else if (Config2.ActionKeys.ActionKey110.Equals(name) || Config2.ActionKeys.ActionKey007.Equals(name)) {
          builder.ReprocessWithState(TokenizerState.Rawtext);
        } else if (Config2.ActionKeys.ActionKey106.Equals(name)) {
          // IsUnsecured decides between raw-text handling and inserting the element and entering
          // RuleInstance05.
          if (builder.IsUnsecured()) {
            builder.ReprocessWithState(TokenizerState.Rawtext);
          } else {
            builder.InsertElement(startTag);
            builder.SetInsertionMode(RuleBase.RuleInstance05);
          }
        } else if (Config2.ActionKeys.ActionKey105.Equals(name)) {
          // The element is created with the blocked flag set, the allowed flag cleared, and the
          // skipped flag set during fragment parsing. The tokenizer switches to script data before
          // the element is inserted, and the current mode is saved before the switch to
          // RuleInstance08.
          Element6 element = builder.CreateElement(startTag);
          element.UserData.SetFlag(ScriptRunner.ScriptFlags.BlockedFlag);
          element.UserData.ClearFlag(ScriptRunner.ScriptFlags.AllowedFlag);
          if (builder.IsFragmentParsing()) {
            element.UserData.SetFlag(ScriptRunner.ScriptFlags.SkippedFlag);
          }
          builder.GetTokenizer().SetState(TokenizerState.ScriptData);
          builder.InsertNode(element);
          builder.SaveInsertionMode();
          builder.SetInsertionMode(RuleBase.RuleInstance08);
        } else if (Config2.ActionKeys.ActionKey107.Equals(name)) {
          // Inserts a formatting marker and clears frameset-ok. RuleInstance18 is set as the
          // current mode and also pushed onto the template mode stack.
          builder.InsertElement(startTag);
          builder.InsertFormattingMarker();
          builder.SetFramesetOk(false);
          builder.SetInsertionMode(RuleBase.RuleInstance18);
          builder.TemplateInsertionModes().Push(RuleBase.RuleInstance18);
        } else {
          if (Config2.ActionKeys.ActionKey002.Equals(name)) {
            builder.RaiseParseError(this);
            return (false);
          }
          return (IsAllowed(token, builder));
        }
        break;
      case DomTokenKind.EndTag:
        name = ((HtmlToken.EndTagToken)token).GetName(builder.nameTable);
        if (Config2.ActionKeys.ActionKey002.Equals(name)) {
          builder.PopOpenElement();
          builder.SetInsertionMode(RuleBase.RuleInstance06);
        } else {
          if (Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ActionKey001.Equals(name) || Config2.ActionKeys.ActionKey065.Equals(name)) {
            return (IsAllowed(token, builder));
          }
          if (Config2.ActionKeys.ActionKey107.Equals(name)) {
            // With an empty template mode stack the end tag is dropped after a parse error, and
            // true is still returned.
            if (builder.GetTemplateInsertionMode() == null) {
              builder.RaiseParseError(this);
              return (true);
            }
            // Implied end tags are generated first, so the current node check sees what is left. A
            // mismatch raises an error, but the marker clearing, stack pop and mode reset still
            // run.
            builder.GenerateImpliedEndTags();
            if (!builder.CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey107)) {
              builder.RaiseParseError(this);
            }
            builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey107 });
            builder.ClearActiveFormattingToMarker();
            builder.TemplateInsertionModes().Pop();
            builder.ResetInsertionMode(false);
          } else {
            builder.RaiseParseError(this);
            return (false);
          }
        }
        break;
      case DomTokenKind.Character:
      default:
        return (IsAllowed(token, builder));
    }
    return (true);
  }
  /// <summary>
  /// The token's result comes from the new mode, because the builder processes the token again
  /// after the pop and mode change.
  /// </summary>
  public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder) {
    builder.PopOpenElement();
    builder.SetInsertionMode(RuleBase.RuleInstance06);
    return (builder.ProcessToken(token));
  }
}
