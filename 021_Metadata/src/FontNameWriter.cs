/*
 * Copies metadata from parsed font tables onto an OpenTypeFont. Font must be assigned first,
 * because every ReadTable branch writes to it. Each ReadTable call dispatches on the table's
 * signature and casts the table to OpenTypeHeader, ItemTableRecord, Os2Table or
 * DigitalSignatureTable, copying values onto the font or into DigitalSignatureFlags and
 * Signatures. Name records collect in a private list until ApplyNameRecords hands them to the font
 * in one call, so it belongs after the name records have been read.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Formats.Font;
using GalnoRas.Metadata.Standards.Pkcs;

internal sealed class FontNameWriter
{
    #region Private Fields

    private OpenTypeFont font;
    private List<OpenTypeBaseNameRecord> records = new List<OpenTypeBaseNameRecord>();

    /// <summary>
    /// Stays null until a DigitalSignatureTable is read.
    /// </summary>
    private OpenTypeDigitalSignatureFlags? signatureFlags;
    private Cms[] signatures;

    #endregion Private Fields

    #region Public Properties

    public OpenTypeDigitalSignatureFlags? DigitalSignatureFlags
    {
        get
        {
            return signatureFlags;
        }
        set
        {
            signatureFlags = value;
        }
    }

    public Cms[] Signatures
    {
        get
        {
            return signatures;
        }
        set
        {
            signatures = value;
        }
    }

    public OpenTypeFont Font
    {
        set
        {
            font = value;
            // Starting a fresh list keeps name records gathered for a previously assigned font out
            // of the next ApplyNameRecords call.
            records = new List<OpenTypeBaseNameRecord>();
        }
    }

    #endregion Public Properties

    #region Public Methods

    public void ReadTable(RecordWriterBase table)
    {
        string signature = table.Signature;

        // Signatures are tested in this order and the first match wins; a table matching none of
        // the four is ignored.
        if (signature == StringTable.GetTagName(-510295266))
        {
            // Casting through object always compiles and throws InvalidCastException at run time
            // if the table isn't really this type.
            var header = (OpenTypeHeader)(object)table;

            font.FormatVersion = header.GetFormatVersion();
            font.FontRevision = header.GetFontRevision();
            font.SizeFactor = header.GetSizeFactor();
            font.Flags = header.GetFlags();
            font.Created = header.GetCreated();
            font.Modified = header.GetModified();
            font.Bounds = header.GetBounds();
            font.MacStyle = header.GetMacStyle();
            font.FontDirectionHint = header.GetFontDirectionHint();
        }
        else if (signature == StringTable.GetTagName(-510273892))
        {
            foreach (OpenTypeNameRecord nameRecord in ((ItemTableRecord)(object)table).Items)
            {
                // Records for the Iso platform, or any platform value not listed, are not added to
                // the list, yet the name-ID switch below still runs for them.
                switch (nameRecord.GetPlatform())
                {
                    case OpenTypePlatform.Windows:
                        records.Add(new OpenTypeWindowsNameRecord(nameRecord.GetNameId(), (OpenTypeWindowsEncoding)nameRecord.GetEncodingId(), (OpenTypeWindowsLanguage)nameRecord.GetLanguageId(), nameRecord.Value));
                        break;

                    case OpenTypePlatform.Macintosh:
                        records.Add(new OpenTypeMacintoshNameRecord(nameRecord.GetNameId(), (OpenTypeMacintoshEncoding)nameRecord.GetEncodingId(), (OpenTypeMacintoshLanguage)nameRecord.GetLanguageId(), nameRecord.Value));
                        break;

                    case OpenTypePlatform.Unicode:
                        records.Add(new OpenTypeUnicodeNameRecord(nameRecord.GetNameId(), (OpenTypeUnicodeEncoding)nameRecord.GetEncodingId(), nameRecord.Value));
                        break;

                    case OpenTypePlatform.Iso:
                        break;
                }

                // A matching ID overwrites the font property, so when several platforms or
                // languages carry the same ID the last one in Items wins; UniqueFontIdentifier and
                // unlisted IDs leave the font unchanged.
                switch (nameRecord.GetNameId())
                {
                    case OpenTypeName.UniqueFontIdentifier:
                        break;

                    case OpenTypeName.FontFamilyName:
                        font.Family = nameRecord.Value;
                        break;

                    case OpenTypeName.FontSubfamilyName:
                        font.Subfamily = nameRecord.Value;
                        break;

                    case OpenTypeName.FullFontName:
                        font.FullName = nameRecord.Value;
                        break;

                    case OpenTypeName.TypographicFamily:
                        font.TypographicFamily = nameRecord.Value;
                        break;

                    case OpenTypeName.TypographicSubfamily:
                        font.TypographicSubfamily = nameRecord.Value;
                        break;
                }
            }
        }
        else if (signature == StringTable.GetTagName(-510295317))
        {
            var os2 = (Os2Table)(object)table;

            font.WeightClass = os2.GetWeightClass();
            font.WidthClass = os2.GetWidthClass();
            font.LicensingRights = os2.GetLicensingRights();
        }
        else if (signature == StringTable.GetTagName(-510295312))
        {
            var signatureTable = (DigitalSignatureTable)(object)table;

            // Both properties are replaced, not merged, so a later signature table overwrites an
            // earlier one.
            DigitalSignatureFlags = new OpenTypeDigitalSignatureFlags?(signatureTable.GetFlags());

            var cmsList = new List<Cms>();
            foreach (var signatureRecord in signatureTable.GetSignatures())
            {
                cmsList.Add(signatureRecord.GetCms());
            }

            Signatures = cmsList.ToArray();
        }
    }

    public void ApplyNameRecords()
    {
        // Passes a copied array, so records added later reach the font only if this is called
        // again.
        font.SetBaseNameRecords(records.ToArray());
    }

    #endregion Public Methods
}
