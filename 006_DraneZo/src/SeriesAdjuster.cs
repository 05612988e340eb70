/// <summary>
/// Checks each font character key of the owner's source, comparing a number derived from its
/// glyph's text against a stored value, reporting mismatches and correcting them when fixing is
/// enabled. It needs both the source's metrics as TextMeasurer7 and its session as ScriptSession,
/// and otherwise does nothing. Keys whose offset from the series start falls inside the series
/// children are compared with that child's numeric precision. Keys outside that range fall back to
/// the Mcid entry of the series properties, which may be added or may trigger a re-render.
/// </summary>
internal sealed class SeriesAdjuster : OperationBase {
    public override void Run()
    {
        TextMeasurer7 series = owner.Source.GetMetrics() as TextMeasurer7;
        ScriptSession session = owner.Source.GetSession() as ScriptSession;

        if ((series == null) || (session == null))
        {
            return;
        }

        {
            foreach (FontCharacterKey key in owner.Source.GetKeys())
            {
                int keyIndex = (int)key.GetFontId();
                // The style is taken from the text layout's glyph at the key's font id and cached
                // on the key, so later runs reuse it.
                if (key.GetStyle() == null)
                {
                    key.SetStyle(series.GetTextLayout().GetGlyph(keyIndex));
                }

                LabelValue2 se = key.GetStyle() as LabelValue2;
                if (GlyphHelper.IsMissingOrBlank(se))
                {
                    continue;
                }

                int offset = keyIndex - series.GetStartIndex();
                int textIndex = session.FindIndex(se.GetText());
                // A text index of zero or less gives -1, which the tolerance checks below treat as
                // no value. For example, index 0 yields -1, and the mismatch checks then skip the
                // key.
                double value = (textIndex > 0)
                    ? UnitMath.MeasureRate(session, (uint)textIndex)
                    : -1.0;

                if ((offset < 0) || (offset >= series.GetChildren().Count))
                {
                    // With no Mcid entry the issue is reported anyway, and its last argument says
                    // whether a usable value exists. An entry is written only when fixing is
                    // enabled and such a value exists.
                    if (series.GetProperties().GetMcid() == null)
                    {
                        var missingMcidDiff = !CommonHelpers.IsWithinTolerance(value, -1, 0.1);
                        owner.Reporter.ReportIssue(StringDecoder2.GetString(1580487510), resourceName, series.GetObjectNumber(), owner.CheckId, string.Format(StringDecoder2.GetString(1581145485), series.GetLayer()), missingMcidDiff);

                        if (!(owner.Options.IsFixEnabled() && (missingMcidDiff)))
                        {
                            continue;
                        }

                        series.GetProperties().GetEntries().Add(StringDecoder2.GetString(1581149257), (IStreamObject)PdfObjectFactory.CreateRealNumber(value));
                    }

                    // Reached with an existing Mcid or just after one was added. A differing Mcid
                    // is reported, and fixing re-renders the series instead of editing the number.
                    if (!CommonHelpers.IsWithinTolerance(value, -1, 0.1) && (series.GetProperties().GetMcid() != null) && !UnitMath.AreEqual(series.GetProperties().GetMcid().DoubleValue(), value))
                    {
                        owner.Reporter.ReportIssue(StringDecoder2.GetString(1580487510), resourceName, series.GetObjectNumber(), owner.CheckId, string.Format(StringDecoder2.GetString(1581145485), series.GetLayer()), true);

                        if (owner.Options.IsFixEnabled())
                        {
                            GlyphHelper.ConvertAndRender(series, owner);
                        }
                    }

                    // Out-of-range keys never reach the child comparison below, whose index would
                    // be invalid for them.
                    continue;
                }

                INumericValue cell = series.GetChildren()[offset].GetSm();
                double pdfpageNum = cell.Precision();
                // For in-range keys, a usable value that differs from the child's precision is
                // reported and, with fixing enabled, written back into that child.
                if (!CommonHelpers.IsWithinTolerance(value, -1, 0.1) && !UnitMath.AreEqual(pdfpageNum, value))
                {
                    owner.Reporter.ReportIssue(StringDecoder2.GetString(1580487510), resourceName, series.GetObjectNumber(), owner.CheckId, string.Format(StringDecoder2.GetString(1581145485), series.GetLayer()), true);

                    if (owner.Options.IsFixEnabled())
                    {
                        cell.SetPrecision(value);
                    }
                }
            }
        }
    }
}
