/*
 * One state of a character-by-character URI scanner, handling the path. A terminator ends the
 * buffered segment: end of input, '/', '\' when the root token's cqxx() holds, or '?' and '#' when
 * there is no initial state. The segment then goes into the root token's cqxs list, an empty
 * segment is added instead, or an Sftp segment is adjusted first. The buffer is then cleared, and
 * '?' or '#' moves the parser to state etri or etra. Any other character is escaped with
 * DelimiterFilter and appended to the buffer, after Send reports characters outside hakq.
 */
using System;
using System.Text;

///Implements the path state of the URI scanning automaton.
internal sealed class UriPathState : CommandBase4 {
  ///Checks the incoming character and performs appropriate actions.
  ///working context
  ///checked character
  public override void Apply(TemplateParser parser, CharCursor3 cursor) {
    if (cursor.AtEnd() || cursor.CurrentCodePoint() == '/' || (parser.GetRootToken().cqxx() && cursor.CurrentCodePoint() == '\\') || (parser.GetInitialState() == null && CharClass.hakd(cursor.CurrentCodePoint(), '?', '#'))) {
      // Inside an escaped attribute, '#' is appended escaped with AllFilter and returns, so it
      // does not end the path.
      if (cursor.CurrentCodePoint() == '#' && parser.IsEscaped() && parser.IsInAttribute()) {
        parser.AppendText(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.AllFilter));
        return;
      }

      if (parser.GetRootToken().cqxx() && cursor.CurrentCodePoint() == '\\') {
        parser.Send(StringDecoder2.GetString(1580254441));
      }

      // For a buffer matching IsLegacyLocaleTag, cqye() is called. An empty segment is added only
      // when the terminator is not a separator ('/' or an accepted '\').
      if (LocaleChecks.IsLegacyLocaleTag(parser.GetBufferText())) {
        parser.GetRootToken().cqye();

        if (cursor.CurrentCodePoint() != '/' && (!parser.GetRootToken().cqxx() || cursor.CurrentCodePoint() != '\\')) {
          parser.GetRootToken().cqxs.Add(new StringBuilder());
        }
      }
      else if (LocaleChecks.IsNoLinguisticTag(parser.GetBufferText()) && cursor.CurrentCodePoint() != '/' ) {
        if (!parser.GetRootToken().cqxx() || cursor.CurrentCodePoint() != '\\') {
          parser.GetRootToken().cqxs.Add(new StringBuilder());
        }
      }
      else if (!LocaleChecks.IsNoLinguisticTag(parser.GetBufferText())) {
        // For Sftp, when no segment is stored yet and the buffer matches IsShortRegionCode, its
        // second character becomes ':' before it is stored.
        if (parser.GetRootToken().cqxt.Equals(Config2.Protocols.Sftp) && parser.GetRootToken().cqxs.Count == 0 && LocaleChecks.IsShortRegionCode(parser.GetBufferText())) {
          if (parser.GetRootToken().cqxo != null && parser.GetRootToken().cqxo.GetReader() != ErrorCategory.Warning) {
            parser.Send(StringDecoder2.GetString(1580254441));
            parser.GetRootToken().cqxo = new TypedKey();
          }

          parser.SetCharAt(1, ':');
        }

        parser.GetRootToken().cqxs.Add(new StringBuilder(parser.GetBufferText()));
      }

      // Cleared so the next segment starts empty.
      parser.ClearBuffer();

      if (parser.GetRootToken().cqxt.Equals(Config2.Protocols.Sftp)) {
        // The cursor does not move in this loop, so it only strips leading empty segments while
        // more than one remains. ["", "", "a"] becomes ["a"], with one Send per removal.
        while (cursor.AtEnd() || CharClass.hakd(cursor.CurrentCodePoint(), '?', '#')) {
          if (parser.GetRootToken().cqxs.Count > 1 && string.IsNullOrEmpty(parser.GetRootToken().cqxs[0].ToString())) {
            parser.Send(StringDecoder2.GetString(1580254441));
            parser.GetRootToken().cqxs.RemoveAt(0);
          }
          else {
            break;
          }
        }
      }

      if (cursor.CurrentCodePoint() == '?') {
        parser.GetRootToken().cqxm = string.Empty;
        parser.SetCurrentState(CommandBase4.etri);
      }

      if (cursor.CurrentCodePoint() == '#') {
        parser.GetRootToken().cqxn = string.Empty;
        parser.SetCurrentState(CommandBase4.etra);
      }
    }
    else {
      // Such characters are reported but still appended below.
      if (!CharClass.hakq(cursor.CurrentCodePoint()) && cursor.CurrentCodePoint() != '%') {
        parser.Send(StringDecoder2.GetString(1580254441));
      }

      if (cursor.CurrentCodePoint() == '%' && cursor.MatchClass(16, false, 2)) {
        parser.Send(StringDecoder2.GetString(1580254441));

        if (parser.IsEscaped() && parser.IsInAttribute()) {
          parser.AppendText(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.AllFilter));
          return;
        }
      }

      parser.AppendText(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.DelimiterFilter));
    }
  }
 }
