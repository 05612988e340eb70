/// <summary>
/// Parser step for one segment. It hands code points accepted by CharClass.hakf to WriteToken, and
/// at a delimiter or at the end it parses the buffer as an unsigned 16-bit number and stores it in
/// the root token's cqxq. A bad number or an unexpected code point sends a fixed message and
/// reinitializes the tokens.
/// </summary>
internal sealed class PortSegmentHandler : CommandBase4 {
    public override void Apply(TemplateParser parser, CharCursor3 cursor) {
        if (CharClass.hakf(cursor.CurrentCodePoint())) {
            parser.WriteToken(cursor);
            return;
        }
        // The segment ends at end of input, at code points 47, 63 or 35, at 92 when the root
        // token's cqxx is true, or at any code point when an initial state is set.
        if (cursor.AtEnd() || CharClass.hakd(cursor.CurrentCodePoint(), 47, 63, 35) || (parser.GetRootToken().cqxx() && cursor.CurrentCodePoint() == 92 || parser.GetInitialState() != null)) {
            if (!parser.IsBufferEmpty()) {
                ushort port;
                // NumberStyles.None with the invariant culture accepts digits only, with no sign
                // or whitespace, and ushort rejects anything above 65535, so 70000 fails here.
                if (!ushort.TryParse(parser.GetBufferText(), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out port)) {
                    parser.Send(StringDecoder2.GetString(1580254441));
                    parser.InitializeTokens();
                    return;
                }
                // A number equal to the default for the root token's cqxt is stored as null, and
                // any other number is stored as given.
                if (Config2.Protocols.IsDefaultPort(parser.GetRootToken().cqxt, port)) {
                    parser.GetRootToken().cqxq = default(System.Nullable<ushort>);
                } else {
                    parser.GetRootToken().cqxq = new System.Nullable<ushort>(port);
                }
                parser.ClearBuffer();
            }
            // With an initial state set, parsing finishes here. Otherwise the state moves to etrf
            // and the cursor steps back, so that state reads the ending code point again.
            if (parser.GetInitialState() != null) {
                parser.SetFinished();
                return;
            }
            parser.SetCurrentState(CommandBase4.etrf);
            cursor.Retreat();
            return;
        }
        parser.Send(StringDecoder2.GetString(1580254441));
        parser.InitializeTokens();
    }
}
