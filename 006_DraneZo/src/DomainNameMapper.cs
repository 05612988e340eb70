/*
 * Maps an internationalized domain name toward its ASCII form. MapAndValidate looks up each code
 * point's status and maps, keeps, drops or flags it, normalizes the result to NFC, splits it into
 * labels, decodes labels that already start with "xn--" and validates every label. ToAsciiCore
 * then Punycode-encodes each label that still holds a non-ASCII character and can check DNS
 * lengths. Errors collect in one instance list that each public entry clears first, so an instance
 * carries the state of its latest call. ToAscii returns an empty Maybe if any error was recorded;
 * ToAsciiWithErrors returns the mapped text without Punycode encoding and hands each error to
 * Send.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

internal sealed class DomainNameMapper : RequestSenderBase2 {
    private readonly List<string> errors = new List<string>();
    /// <summary>
    /// In transitional mode a label passes IsValidLabel only if every code point resolves to Valid.
    /// </summary>
    private readonly List<EntryFlags> transitionalValid = new List<EntryFlags>() { EntryFlags.Valid };
    /// <summary>
    /// In nontransitional mode Deviation code points are also accepted, because MapAndValidate
    /// keeps them unmapped.
    /// </summary>
    private readonly List<EntryFlags> nontransitionalValid = new List<EntryFlags>() { EntryFlags.Valid, EntryFlags.Deviation };

    public DomainNameMapper(SelectorMatcher config) : base(config) { }
    public DomainNameMapper() { }
    /// <summary>
    /// Leaves STD3 rules off, which also turns off the DNS length check.
    /// </summary>
    public Maybe<string> ToAscii(string domain) {
        
        return ToAscii(domain, false);
    }

    /// <summary>
    /// The one flag drives both STD3 status resolution and DNS length checking; hyphen checks are
    /// off and processing is nontransitional.
    /// </summary>
    public Maybe<string> ToAscii(string domain, bool bStd3Rules) {
        ClearErrors();
        
        return ToAsciiCore(domain, false, true, true, false, bStd3Rules, bStd3Rules);
    }

    /// <summary>
    /// Errors are reported through Send but do not stop the result from being returned, and the
    /// result has had no Punycode encoding applied.
    /// </summary>
    public string ToAsciiWithErrors(string domain) {
        ClearErrors();
        string result = ProcessDomain(domain, false, true, true, false, false);
        foreach (string issue in errors) {
            Send(issue);
        }
        return result;
    }

    private void AddError(string issue) {
        errors.Add(issue);
    }

    private void ClearErrors() {
        errors.Clear();
    }

    private Maybe<string> ToAsciiCore(string domain, bool checkHyphens, bool checkBidi, bool checkJoiners, bool transitional, bool useStd3Rules, bool verifyDnsLength) {

        domain = MapAndValidate(domain, checkHyphens, checkBidi, checkJoiners, transitional, useStd3Rules);
        string[] labels = domain.Split('.');
        PunycodeCodec punycode = new PunycodeCodec();

        for (int i = 0; i < labels.Length; i++) {
            string label = labels[i];

            for (int j = 0; j < label.Length; j++) {
                if (label[j] > 0x7f) {

                    Maybe<string> labelAce = punycode.Encode(labels[i]);

                    // On failure the label is left as it was; the recorded error makes the final
                    // result empty.
                    if (!labelAce.IsPresent()) {
                        AddError("Punycode conversion failed");
                        break;
                    }
                    StringBuilder sb = new StringBuilder("xn--");
                    sb.Append(labelAce.GetValue());
                    labels[i] = sb.ToString();
                    break;
                }
            }
        }

        if (verifyDnsLength) {
            

            // A trailing dot leaves an empty last label, which is left out of the length checks:
            // "a.b." splits into "a", "b", "" and only the first two are checked.
            int lastLabelIndex = labels[labels.Length - 1].Length == 0 ? labels.Length - 1 : labels.Length;
            int dnsLength = 0;
            bool firstLabel = true;

            for (int i = 0; i < lastLabelIndex; i++) {
                // Each checked label must hold 1 to 63 characters, so "a..b" fails on its empty
                // middle label.
                if (labels[i].Length < 1 || labels[i].Length > 63) {
                    AddError("DNS length");
                    break;
                }

                // Counts label characters plus one dot for each label after the first: "ab.cd"
                // gives 2, then 2 + 1 more, totalling 5.
                dnsLength += labels[i].Length;

                if (firstLabel) {
                    firstLabel = false;
                }
                else {
                    dnsLength++;
                }

                if (dnsLength > 253) {
                    AddError("DNS length");
                    break;
                }
            }
            // Catches a name with nothing countable, such as "" whose only label is empty and
            // excluded, leaving dnsLength at 0.
            if (dnsLength < 1) {
                AddError("DNS length");
            }
        }

        // Errors from the mapping stage count here too, so any problem anywhere yields an empty
        // result.
        if (errors.Count != 0) {
            return new Maybe<string>();
        }
        
        return new Maybe<string>(JoinLabels(labels));
    }

    /// <summary>
    /// Inverse of Split('.'); empty labels survive, so "a..b" comes back unchanged.
    /// </summary>
    private string JoinLabels(string[] labels) {
        if (labels.Length == 0) {
            return string.Empty;
        }

        StringBuilder sb = new StringBuilder(labels[0]);

        for (int i = 1; i < labels.Length; i++) {
            sb.Append('.');
            sb.Append(labels[i]);
            continue;
        }
        return sb.ToString();
    }

    private string ProcessDomain(string domain, bool checkHyphens, bool checkBidi, bool checkJoiners, bool transitional, bool useStd3Rules) {

        return MapAndValidate(domain, checkHyphens, checkBidi, checkJoiners, transitional, useStd3Rules);
    }

    /// <summary>
    /// Returns the mapped, normalized and decoded name; validation failures only add errors and
    /// never change the returned text.
    /// </summary>
    private string MapAndValidate(string domain, bool checkHyphens, bool checkBidi, bool checkJoiners, bool transitional, bool useStd3Rules) {

        List<int> codePoints = new List<int>();
        CharCursor3 it = new CharCursor3(domain);
        CodePointLookup lookup = new CodePointLookup();

        // The cursor is advanced once before the first read, and each step reads one whole code
        // point.
        for (it.Advance(); !it.AtEnd(); it.Advance()) {
            ResolvedBinding e = lookup.SelectTable(it.CurrentCodePoint());

            switch (ResolveStatus(e.gpuv(), useStd3Rules)) {
                // The disallowed code point is still kept, so the output mirrors the input while
                // the error marks it as failed.
                case EntryFlags.Disallowed:
                    AddError("Disallowed codepoint");
                    codePoints.Add(it.CurrentCodePoint());
                    break;
                case EntryFlags.Mapped:
                    codePoints.AddRange(e.gpux());
                    break;
                // A Deviation code point is replaced by its mapping only in transitional mode;
                // otherwise it stays as written.
                case EntryFlags.Deviation:
                    if (transitional) {
                        codePoints.AddRange(e.gpux());
                        break;
                    }

                    codePoints.Add(it.CurrentCodePoint());
                    break;
                case EntryFlags.Valid:
                    codePoints.Add(it.CurrentCodePoint());
                    break;
                case EntryFlags.Ignored:
                    break;
            }
        }

        // ConvertFromUtf32 writes a surrogate pair for code points above 0xFFFF; the pooled
        // builder is returned only after its text has been read.
        StringBuilder sb = StringBuilderPool.Rent();
        foreach (int cp in codePoints) {
            sb.Append(char.ConvertFromUtf32(cp));
        }

        domain = sb.ToString();
        StringBuilderPool.Return(sb);
        
        // Mapping can yield sequences that are not composed, and IsValidLabel rejects any label
        // that is not in Form C.
        domain = domain.Normalize(NormalizationForm.FormC);

        string[] labels = domain.Split('.');
        {
            PunycodeCodec punycode = new PunycodeCodec();

            for (int i = 0; i < labels.Length; i++) {
                // The four-character prefix is stripped before decoding, and the decoded label is
                // always validated as nontransitional, whatever the caller asked for.
                if (labels[i].StartsWith("xn--")) {
                    Maybe<string> converted = punycode.Decode(labels[i].Substring(4));
                    // On a decode failure the label stays in its encoded form.
                    if (!converted.IsPresent()) {
                        AddError("Punycode conversion error");
                    }
                    else {
                        labels[i] = converted.GetValue();
                        if (!IsValidLabel(labels[i], checkHyphens, checkBidi, checkJoiners, false, useStd3Rules)) {
                            AddError("Label validation failed");
                        }
                    }
                }
                else {
                    if (!IsValidLabel(labels[i], checkHyphens, checkBidi, checkJoiners, transitional, useStd3Rules)) {
                        AddError("Label validation failed");
                    }
                }
            }
            return JoinLabels(labels);
        }
    }

    /// <summary>
    /// The two STD3 statuses become Disallowed when STD3 rules are on, and Valid or Mapped
    /// otherwise; every other status passes through unchanged.
    /// </summary>
    private EntryFlags ResolveStatus(EntryFlags s, bool useStd3Rules) {
        if (s == EntryFlags.DisallowedStd3Valid) {
            if (useStd3Rules) {
                return EntryFlags.Disallowed;
            }

            return EntryFlags.Valid;
        }

        if (s == EntryFlags.DisallowedStd3Mapped) {
            if (useStd3Rules) {
                return EntryFlags.Disallowed;
            }
            
            return EntryFlags.Mapped;
        }
        return s;
    }

    private bool IsValidLabel(string label, bool checkHyphens, bool checkBidi, bool checkJoiners, bool transitional, bool useStd3Rules) {

        // An empty label passes here; in ToAsciiCore only the DNS length check can reject it.
        if (label.Length == 0) {
            return true;
        }

        if (!label.IsNormalized(NormalizationForm.FormC)) {
            return false;
        }

        if (checkHyphens) {
            // A hyphen at index 2 or at index 3 rejects the label on its own, so "ab-cd" fails as
            // well as "ab--c".
            if (label.Length >= 3 && label[2] == '-') {
                return false;
            }

            if (label.Length >= 4 && label[3] == '-') {
                return false;
            }

            if (label[0] == '-' || label[label.Length - 1] == '-') {
                return false;
            }
        }

        // Labels split on '.' cannot contain a dot, but a label decoded from Punycode can.
        if (label.IndexOf('.') != -1) {
            return false;
        }

        // Reads the category of the whole code point at index 0, so a leading surrogate pair is
        // judged as one character.
        UnicodeCategory cat = char.GetUnicodeCategory(label, 0);

        if (cat == UnicodeCategory.SpacingCombiningMark || cat == UnicodeCategory.NonSpacingMark || cat == UnicodeCategory.EnclosingMark)
            return false;


        CodePointLookup lookup = new CodePointLookup();
        List<EntryFlags> validSet = transitional ? transitionalValid : nontransitionalValid;
        CharCursor3 it = new CharCursor3(label);

        for (it.Advance(); !it.AtEnd(); it.Advance()) {
            // Every code point must resolve, after STD3 handling, to a status in the chosen set.
            if (!validSet.Contains(ResolveStatus(lookup.SelectTable(it.CurrentCodePoint()).gpuv(), useStd3Rules))) {
                return false;
            }
        }

        return true;
    }
}
