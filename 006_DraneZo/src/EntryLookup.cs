/// <summary>
/// Turns a text key into a newly built ParameterDefinition by walking a hand-written decision tree.
/// The key's length picks a block, and most blocks then test one character at a fixed index to
/// narrow the candidates. Only an exact comparison with text from StringDecoder2.GetString confirms
/// a match. A match constructs a definition named from the same id, gives it one EntryKind2
/// formatter kind, and fills it with either an entry list or an option table of weight/text pairs,
/// sometimes adding a label, bounds, a default value or an arity. Nothing is cached between calls.
/// A null key, or a key that matches nothing, is answered by calling Lookup again with one fixed
/// fallback key.
/// </summary>
internal sealed class EntryLookup
{
    /// <summary>
    /// Resolves key a to a definition. Every return hands back a `new` ParameterDefinition, so a
    /// caller can change the result without affecting later calls or other callers. Matching uses
    /// C# string `==`, which is ordinal and case-sensitive: a key that differs from a known key
    /// only in letter case finds no branch and gets the fallback definition. The method has no
    /// fields and keeps no state, so separate calls do not affect each other.
    /// </summary>
    public ParameterDefinition Lookup(string a)
    {
        // A null key cannot reach `a.Length` below, which would throw. It is sent to the same
        // fallback id used at the end of the method, so null and unknown keys give the same kind
        // of result. No exception reaches the caller for null.
        if (a == null)
        {
            // The fallback id 1580449328 is the first one compared in the length-7 block under
            // index-5 'a'. The recursive call therefore matches there and does not recurse again.
            return Lookup(StringDecoder2.GetString(1580449328));
        }
        // The outer switch buckets keys by length so that most keys are compared against only a
        // few candidates. The lengths handled are 3 to 22, 24, 25, 29 and 31. Lengths 0, 1, 2, 23,
        // 26 to 28, 30 and anything above 31 reach no case and drop to the fallback at the end.
        // For example, the empty string has length 0 and goes straight to the fallback. Each block
        // reads a character only at an index below its own length, so the character reads cannot
        // go out of range.
        switch (a.Length)
        {
            // Length-3 keys are split by their first character, index 0. Only 'a', 'b' and 'l'
            // have a candidate; any other first character breaks out to the fallback.
            case 3:
                {
                    char c = a[0];
                    switch (c)
                    {
                        case 'a':
                            // The character test above only pre-filters: a key such as a
                            // three-letter word beginning with 'a' still has to equal this decoded
                            // text exactly, or control breaks to the fallback.
                            if (a == StringDecoder2.GetString(1580411649))
                            {
                                // The name handed to the constructor is built from the same id as
                                // the comparison above, so for a matched key the definition's name
                                // is the text the key was just compared against.
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411649));
                                // The Alphabetic kind is combined here with a 16-entry list and a
                                // '/' label. Other Alphabetic definitions below differ in their
                                // entry lists and labels, but not in the order of the calls.
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Entries reach AddUnescapedEntries in array order, and the array
                                // is built inside this branch on every call, so each result gets
                                // its own list. This list has 16 ids, and many of them recur in
                                // the other '/'-labelled lists in this method.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402410), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580400990), StringDecoder2.GetString(1580400970) });
                                // The label is a one-character string made from '/'. It is built
                                // again on every match rather than shared.
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'b':
                            // Second length-3 candidate. This branch is reached only when the
                            // first character is 'b'.
                            if (a == StringDecoder2.GetString(1580411663))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411663));
                                // Every Cyclic definition in this method follows the same shape:
                                // exactly one entry, then an empty label. The seven Cyclic
                                // definitions differ only in their name and that single entry id.
                                obj.SetFormatter(EntryKind2.Cyclic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413920) });
                                // Cyclic definitions set their label to string.Empty explicitly
                                // rather than leaving it unset. Numeric definitions never call
                                // SetLabel at all, so whatever ParameterDefinition does by default
                                // applies to them.
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 3 with first character 'l'. A match yields a Numeric
                            // definition.
                            if (a == StringDecoder2.GetString(1580651853))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580651853));
                                // None of the Numeric definitions in this method call SetLabel;
                                // they only set the kind and an entry list.
                                obj.SetFormatter(EntryKind2.Numeric);
                                // Ten entry ids, the usual size for a Numeric list here.
                                // Exceptions are the 8-entry list in the length-5 'a' branch, the
                                // 2-entry list in the length-6 'r' branch, the two 16-entry lists
                                // in the length-17 'h' branch and the 60-entry list in the
                                // length-11 's' branch.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415320), StringDecoder2.GetString(1580415341), StringDecoder2.GetString(1580415334), StringDecoder2.GetString(1580415355), StringDecoder2.GetString(1580415244), StringDecoder2.GetString(1580415233), StringDecoder2.GetString(1580415258), StringDecoder2.GetString(1580415279), StringDecoder2.GetString(1580415264), StringDecoder2.GetString(1580415285) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-4 keys are split on their second character, index 1. So a key such as "xayz"
            // goes to bucket 'a', whatever its first character is.
            case 4:
                {
                    // Buckets 'a' and 'i' each hold two candidates, checked in source order; the
                    // other buckets hold one.
                    char c = a[1];
                    switch (c)
                    {
                        case 'a':
                            // First of two length-4 keys with 'a' at index 1: a Cyclic definition
                            // with one entry.
                            if (a == StringDecoder2.GetString(1580411725))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411725));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                // The single Cyclic entry id differs from the ids in the other
                                // Cyclic branches, so each Cyclic definition has its own entry.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413860) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            // Second 'a' candidate, reached only if the Cyclic test just above
                            // failed. It yields a 16-entry Alphabetic list with the '/' label.
                            if (a == StringDecoder2.GetString(1580411718))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411718));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This list starts like the length-3 'a' list but swaps some ids:
                                // for example it includes 1580402682 and 1580402370, which that
                                // list lacks, and it drops 1580400990 and 1580400970.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'e':
                            // Length 4 with 'e' at index 1: a 20-entry Alphabetic list with '/'.
                            if (a == StringDecoder2.GetString(1580411770))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411770));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The id 1580404227 also appears in the length-5 'f' list but not
                                // in the shorter '/' lists, so the two definitions share it.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580404227), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580400970), StringDecoder2.GetString(1580400990) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'f':
                            // Length 4 with 'f' at index 1: a 19-entry Alphabetic list with '/'.
                            if (a == StringDecoder2.GetString(1580411739))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411739));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This list and the length-5 'm' and length-6 'm' lists share the
                                // run of ids 1580402246 through 1580402206, which most other '/'
                                // lists do not contain.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402246), StringDecoder2.GetString(1580402266), StringDecoder2.GetString(1580402286), StringDecoder2.GetString(1580402274), StringDecoder2.GetString(1580402294), StringDecoder2.GetString(1580402186), StringDecoder2.GetString(1580402206), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'g':
                            // Length 4 with 'g' at index 1: a 24-entry Alphabetic list, the
                            // longest '/' list in the length-4 block.
                            if (a == StringDecoder2.GetString(1580411756))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411756));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // A shared id that appears many times here, such as 1580402642, is
                                // decoded again in each list on every call. Changing the text
                                // behind one id therefore changes every list that uses it.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402390), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402410), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402330), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'h':
                            // Length 4 with 'h' at index 1: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580478831))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580478831));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // The ten ids here are not used by any other definition in this
                                // method.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402556), StringDecoder2.GetString(1580402545), StringDecoder2.GetString(1580402442), StringDecoder2.GetString(1580402463), StringDecoder2.GetString(1580402448), StringDecoder2.GetString(1580402469), StringDecoder2.GetString(1580402494), StringDecoder2.GetString(1580402483), StringDecoder2.GetString(1580402628), StringDecoder2.GetString(1580402649) });
                                return obj;
                            }
                            break;
                        case 'i':
                            // Length 4 with 'i' at index 1: first a Cyclic candidate, then an
                            // Alphabetic one. A key equal to neither falls through to the
                            // fallback.
                            if (a == StringDecoder2.GetString(1580456658))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456658));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                // The single entry for this Cyclic definition.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413840) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            // Second 'i' candidate: a 19-entry Alphabetic list with '/'.
                            if (a == StringDecoder2.GetString(1580411064))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411064));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The ids in this list come from the same shared pool as the other
                                // '/' lists. Only the selection and order differ.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580400990), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 4 with 'l' at index 1: a 23-entry Alphabetic list with '/'.
                            if (a == StringDecoder2.GetString(1580411745))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411745));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The ids in this list are not in ascending order. Since the array
                                // order is what reaches AddUnescapedEntries, reordering it changes
                                // the input the definition receives.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402390), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402330), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'o':
                            // Length 4 with 'o' at index 1. A match returns a definition with no
                            // further setup.
                            if (a == StringDecoder2.GetString(1580699529))
                            {
                                // This is the only branch that builds a definition without calling
                                // SetFormatter or adding entries. It passes string.Empty as the
                                // name rather than the matched text, so the result's name does not
                                // echo the key.
                                ParameterDefinition obj = new ParameterDefinition(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-5 keys are split on the fourth character, index 3. For example, a key whose
            // fourth character is 'e' is checked against three candidates in turn.
            case 5:
                {
                    // Several labels in this switch ('b', 'g', 'h', 'j', 'k', 'l', 'n', 'o', 'p',
                    // 'q') only break, so such keys reach the fallback just as an unlisted
                    // character would.
                    char c = a[3];
                    switch (c)
                    {
                        case 'a':
                            // Length 5 with 'a' at index 3: an eight-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411851))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411851));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // These eight ids are the first eight of the ten used by the
                                // fallback definition in the length-7 block. That prefix also
                                // begins the length-11 's' list and both length-17 'h' lists.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610), StringDecoder2.GetString(1580416020), StringDecoder2.GetString(1580416046), StringDecoder2.GetString(1580416032), StringDecoder2.GetString(1580416058), StringDecoder2.GetString(1580416204), StringDecoder2.GetString(1580416198) });
                                return obj;
                            }
                            break;
                        case 'b':
                            break;
                        case 'c':
                            // Length 5 with 'c' at index 3: a Cyclic definition.
                            if (a == StringDecoder2.GetString(1580411675))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411675));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413940) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'd':
                            // Length 5 with 'd' at index 3: an Alphabetic definition with 33
                            // entries and no label call.
                            if (a == StringDecoder2.GetString(1580411899))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411899));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Unlike most Alphabetic lists, this one leaves the label unset.
                                // It is one of several that skip SetLabel, along with the lists in
                                // the length-11 block.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401370), StringDecoder2.GetString(1580401391), StringDecoder2.GetString(1580401376), StringDecoder2.GetString(1580401397), StringDecoder2.GetString(1580401294), StringDecoder2.GetString(1580401283), StringDecoder2.GetString(1580401300), StringDecoder2.GetString(1580401321), StringDecoder2.GetString(1580401314), StringDecoder2.GetString(1580401335), StringDecoder2.GetString(1580404040), StringDecoder2.GetString(1580404061), StringDecoder2.GetString(1580404054), StringDecoder2.GetString(1580404075), StringDecoder2.GetString(1580404092), StringDecoder2.GetString(1580404081), StringDecoder2.GetString(1580403978), StringDecoder2.GetString(1580403999), StringDecoder2.GetString(1580403984), StringDecoder2.GetString(1580404005), StringDecoder2.GetString(1580404030), StringDecoder2.GetString(1580404019), StringDecoder2.GetString(1580404164), StringDecoder2.GetString(1580404185), StringDecoder2.GetString(1580404178), StringDecoder2.GetString(1580404199), StringDecoder2.GetString(1580404216), StringDecoder2.GetString(1580404109), StringDecoder2.GetString(1580404102), StringDecoder2.GetString(1580404123), StringDecoder2.GetString(1580404140), StringDecoder2.GetString(1580404129), StringDecoder2.GetString(1580404154) });
                                return obj;
                            }
                            break;
                        case 'e':
                            // First of three 'e' candidates, tested in order: a Numeric list, an
                            // Alphabetic list, then an Additive table.
                            if (a == StringDecoder2.GetString(1580411695))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411695));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // This ten-id list is repeated exactly in the length-9 'm' branch.
                                // The two arrays are separate literals, so editing one does not
                                // change the other.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416292), StringDecoder2.GetString(1580416312), StringDecoder2.GetString(1580416460), StringDecoder2.GetString(1580416448), StringDecoder2.GetString(1580416468), StringDecoder2.GetString(1580416488), StringDecoder2.GetString(1580416508), StringDecoder2.GetString(1580416496), StringDecoder2.GetString(1580416388), StringDecoder2.GetString(1580416408) });
                                return obj;
                            }
                            // Second 'e' candidate, reached only if the Numeric test above failed:
                            // a 19-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411683))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411683));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            // Third 'e' candidate: an Additive definition. If this comparison also
                            // fails, control breaks to the fallback.
                            if (a == StringDecoder2.GetString(1580411703))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411703));
                                // Additive definitions are the only ones filled through
                                // AddOptions, and none of them calls AddUnescapedEntries.
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(999f);
                                // AddOptions receives a flat object array that alternates a boxed
                                // int and a string: 27 pairs here, weights running 900, 800 … 100,
                                // then 90 … 10, then 9 … 1. The weights are strictly descending
                                // and each weight appears once. Any edit has to keep the
                                // alternation, because the ints and strings are only paired by
                                // position.
                                obj.AddOptions(new object[] { 900, StringDecoder2.GetString(1580429454), 800, StringDecoder2.GetString(1580405823), 700, StringDecoder2.GetString(1580405802), 600, StringDecoder2.GetString(1580405777), 500, StringDecoder2.GetString(1580405788), 400, StringDecoder2.GetString(1580405771), 300, StringDecoder2.GetString(1580405878), 200, StringDecoder2.GetString(1580405885), 100, StringDecoder2.GetString(1580405864), 90, StringDecoder2.GetString(1580429443), 80, StringDecoder2.GetString(1580405847), 70, StringDecoder2.GetString(1580405826), 60, StringDecoder2.GetString(1580405833), 50, StringDecoder2.GetString(1580406196), 40, StringDecoder2.GetString(1580406179), 30, StringDecoder2.GetString(1580406190), 20, StringDecoder2.GetString(1580406165), 10, StringDecoder2.GetString(1580406144), 9, StringDecoder2.GetString(1580406159), 8, StringDecoder2.GetString(1580406266), 7, StringDecoder2.GetString(1580406241), 6, StringDecoder2.GetString(1580429460), 5, StringDecoder2.GetString(1580406235), 4, StringDecoder2.GetString(1580406214), 3, StringDecoder2.GetString(1580406221), 2, StringDecoder2.GetString(1580406072), 1, StringDecoder2.GetString(1580429477) });
                                return obj;
                            }
                            break;
                        case 'f':
                            // Length 5 with 'f' at index 3: a 21-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411791))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411791));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The id 1580404239 appears here and nowhere else in this method.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580404239), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580404227), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'g':
                            break;
                        case 'h':
                            break;
                        case 'i':
                            // Length 5 with 'i' at index 3: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411859))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411859));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // The nine ids after the first are the same strings the length-13
                                // 'a' Additive table pairs with weights 1 to 9. Weight k there
                                // maps to the entry at index k here.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402090), StringDecoder2.GetString(1580402111), StringDecoder2.GetString(1580402096), StringDecoder2.GetString(1580401733), StringDecoder2.GetString(1580401758), StringDecoder2.GetString(1580401747), StringDecoder2.GetString(1580401764), StringDecoder2.GetString(1580401785), StringDecoder2.GetString(1580401778), StringDecoder2.GetString(1580401671) });
                                return obj;
                            }
                            break;
                        case 'j':
                            break;
                        case 'k':
                            break;
                        case 'l':
                            break;
                        case 'm':
                            // Length 5 with 'm' at index 3: a 25-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411819))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411819));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This list has exactly the same ids in the same order as the
                                // second length-6 'm' candidate. The two are separate literals and
                                // must be edited together to stay identical.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402246), StringDecoder2.GetString(1580402266), StringDecoder2.GetString(1580402286), StringDecoder2.GetString(1580402294), StringDecoder2.GetString(1580402186), StringDecoder2.GetString(1580402206), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'n':
                            break;
                        case 'o':
                            break;
                        case 'p':
                            break;
                        case 'q':
                            break;
                        case 'r':
                            // Length 5 with 'r' at index 3: a 27-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411827))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411827));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The id 1580405022 appears only in this list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402246), StringDecoder2.GetString(1580402266), StringDecoder2.GetString(1580402286), StringDecoder2.GetString(1580402274), StringDecoder2.GetString(1580405022), StringDecoder2.GetString(1580402294), StringDecoder2.GetString(1580402186), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 's':
                            // Length 5 with 's' at index 3 has two candidates. The first yields a
                            // short 15-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411779))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411779));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            // Second 's' candidate, tested only when the first failed: a 21-entry
                            // '/' list.
                            if (a == StringDecoder2.GetString(1580411799))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411799));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402410), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402330), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 't':
                            // Length 5 with 't' at index 3: an 18-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411839))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411839));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 5 with 'u' at index 3: a 20-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411879))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411879));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402410), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580400990), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'y':
                            // Length 5 with 'y' at index 3: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411871))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411871));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415700), StringDecoder2.GetString(1580415721), StringDecoder2.GetString(1580415714), StringDecoder2.GetString(1580415735), StringDecoder2.GetString(1580415624), StringDecoder2.GetString(1580415645), StringDecoder2.GetString(1580415638), StringDecoder2.GetString(1580415659), StringDecoder2.GetString(1580415676), StringDecoder2.GetString(1580415665) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-6 keys are split on the fifth character, index 4. For example, a six-letter
            // key ending in "rx" has 'r' at index 4 and is checked against three candidates.
            case 6:
                {
                    // The labels 'f', 'i', 'j' and 'k' in this switch only break, so those keys
                    // fall back.
                    char c = a[4];
                    switch (c)
                    {
                        case 'e':
                            // Length 6 with 'e' at index 4: an Additive definition.
                            if (a == StringDecoder2.GetString(1580411432))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411432));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(float.PositiveInfinity);
                                // There are 27 weight/text pairs: 400 down to 100, 90 down to 20,
                                // 19 down to 15, then 10 down to 1. The weights 14 to 11 are not
                                // in the table, so the descending run jumps from 15 to 10.
                                obj.AddOptions(new object[] { 400, StringDecoder2.GetString(1580426233), 300, StringDecoder2.GetString(1580426226), 200, StringDecoder2.GetString(1580426119), 100, StringDecoder2.GetString(1580426136), 90, StringDecoder2.GetString(1580426157), 80, StringDecoder2.GetString(1580426150), 70, StringDecoder2.GetString(1580426171), 60, StringDecoder2.GetString(1580425804), 50, StringDecoder2.GetString(1580425793), 40, StringDecoder2.GetString(1580425818), 30, StringDecoder2.GetString(1580425839), 20, StringDecoder2.GetString(1580425824), 19, StringDecoder2.GetString(1580425845), 18, StringDecoder2.GetString(1580425738), 17, StringDecoder2.GetString(1580425755), 16, StringDecoder2.GetString(1580425768), 15, StringDecoder2.GetString(1580425785), 10, StringDecoder2.GetString(1580425934), 9, StringDecoder2.GetString(1580425923), 8, StringDecoder2.GetString(1580425940), 7, StringDecoder2.GetString(1580425961), 6, StringDecoder2.GetString(1580425954), 5, StringDecoder2.GetString(1580425975), 4, StringDecoder2.GetString(1580425864), 3, StringDecoder2.GetString(1580425885), 2, StringDecoder2.GetString(1580425878), 1, StringDecoder2.GetString(1580425899) });
                                return obj;
                            }
                            break;
                        case 'f':
                            break;
                        case 'g':
                            // Length 6 with 'g' at index 4: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411516))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411516));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401688), StringDecoder2.GetString(1580401709), StringDecoder2.GetString(1580401702), StringDecoder2.GetString(1580401723), StringDecoder2.GetString(1580401868), StringDecoder2.GetString(1580401857), StringDecoder2.GetString(1580401882), StringDecoder2.GetString(1580401903), StringDecoder2.GetString(1580401888), StringDecoder2.GetString(1580401909) });
                                return obj;
                            }
                            break;
                        case 'h':
                            // Length 6 with 'h' at index 4: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411497))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411497));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415438), StringDecoder2.GetString(1580415426), StringDecoder2.GetString(1580415446), StringDecoder2.GetString(1580415466), StringDecoder2.GetString(1580415486), StringDecoder2.GetString(1580415474), StringDecoder2.GetString(1580415366), StringDecoder2.GetString(1580415386), StringDecoder2.GetString(1580415406), StringDecoder2.GetString(1580415394) });
                                return obj;
                            }
                            break;
                        case 'i':
                            break;
                        case 'j':
                            break;
                        case 'k':
                            break;
                        case 'l':
                            // Length 6 with 'l' at index 4: a Cyclic definition.
                            if (a == StringDecoder2.GetString(1580584386))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580584386));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413832) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'm':
                            // Length 6 with 'm' at index 4 has two candidates. The first yields a
                            // 13-entry '/' list, the shortest '/' list in the method.
                            if (a == StringDecoder2.GetString(1580411398))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411398));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            // Second 'm' candidate.
                            if (a == StringDecoder2.GetString(1580411413))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411413));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Identical, id for id, to the list in the length-5 'm' branch.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402246), StringDecoder2.GetString(1580402266), StringDecoder2.GetString(1580402286), StringDecoder2.GetString(1580402294), StringDecoder2.GetString(1580402186), StringDecoder2.GetString(1580402206), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'n':
                            // Length 6 with 'n' at index 4: an 18-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411507))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411507));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The same 18 ids in the same order as the length-7 'y' list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'r':
                            // Length 6 with 'r' at index 4 has three candidates: Cyclic, then
                            // Numeric, then Alphabetic, tested in that order.
                            if (a == StringDecoder2.GetString(1580454560))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580454560));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413880) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            // Second 'r' candidate, reached after the Cyclic test failed.
                            if (a == StringDecoder2.GetString(1580411463))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411463));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // A Numeric definition with only two entries. They are the same
                                // first two ids that begin the length-5 'a' list and the fallback
                                // definition's list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610) });
                                return obj;
                            }
                            // Third 'r' candidate. A key failing all three reaches the fallback.
                            if (a == StringDecoder2.GetString(1580411482))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411482));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This list starts with 1580402682 where most '/' lists start with
                                // 1580402642.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402682), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-7 keys are split on the sixth character, index 5. This block holds the
            // fallback definition, which every null or unmatched key ends up at.
            case 7:
                {
                    // Bucket 'a' here has four candidates, the most of any bucket in the method.
                    // They are tested in source order.
                    char c = a[5];
                    switch (c)
                    {
                        case 'a':
                            // The fallback key. It is matched first in its bucket, so the
                            // recursive calls at the top and bottom of Lookup stop here after one
                            // extra call.
                            if (a == StringDecoder2.GetString(1580449328))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580449328));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // The fallback definition: Numeric with ten ids. Its first eight
                                // are the length-5 'a' list and its first two are the length-6 'r'
                                // Numeric list. Because unmatched keys end here, changing this
                                // list changes the result for every unknown or null key.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610), StringDecoder2.GetString(1580416020), StringDecoder2.GetString(1580416046), StringDecoder2.GetString(1580416032), StringDecoder2.GetString(1580416058), StringDecoder2.GetString(1580416204), StringDecoder2.GetString(1580416198), StringDecoder2.GetString(1580416216), StringDecoder2.GetString(1580416210) });
                                return obj;
                            }
                            // Second length-7 'a' candidate.
                            if (a == StringDecoder2.GetString(1580411587))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411587));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // Same ten ids in the same order as the length-7 's' branch; the
                                // two lists are kept as separate literals.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413628), StringDecoder2.GetString(1580413616), StringDecoder2.GetString(1580416324), StringDecoder2.GetString(1580416344), StringDecoder2.GetString(1580416364), StringDecoder2.GetString(1580416352), StringDecoder2.GetString(1580416372), StringDecoder2.GetString(1580416264), StringDecoder2.GetString(1580416284), StringDecoder2.GetString(1580416272) });
                                return obj;
                            }
                            // Third length-7 'a' candidate: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411601))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411601));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401994), StringDecoder2.GetString(1580402015), StringDecoder2.GetString(1580402000), StringDecoder2.GetString(1580402021), StringDecoder2.GetString(1580402046), StringDecoder2.GetString(1580402035), StringDecoder2.GetString(1580401924), StringDecoder2.GetString(1580401945), StringDecoder2.GetString(1580401938), StringDecoder2.GetString(1580401959) });
                                return obj;
                            }
                            // Fourth length-7 'a' candidate. A seven-character key with 'a' at
                            // index 5 that equals none of the four falls back, and so receives the
                            // definition built by the first candidate.
                            if (a == StringDecoder2.GetString(1580411623))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411623));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401806), StringDecoder2.GetString(1580401795), StringDecoder2.GetString(1580401812), StringDecoder2.GetString(1580401833), StringDecoder2.GetString(1580401826), StringDecoder2.GetString(1580401847), StringDecoder2.GetString(1580402504), StringDecoder2.GetString(1580402525), StringDecoder2.GetString(1580402518), StringDecoder2.GetString(1580402539) });
                                return obj;
                            }
                            break;
                        case 'd':
                            // Length 7 with 'd' at index 5: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580411637))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411637));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416550), StringDecoder2.GetString(1580416571), StringDecoder2.GetString(1580416716), StringDecoder2.GetString(1580416705), StringDecoder2.GetString(1580416730), StringDecoder2.GetString(1580416751), StringDecoder2.GetString(1580416736), StringDecoder2.GetString(1580416757), StringDecoder2.GetString(1580416654), StringDecoder2.GetString(1580416643) });
                                return obj;
                            }
                            break;
                        case 'h':
                            // Length 7 with 'h' at index 5.
                            if (a == StringDecoder2.GetString(1580411531))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411531));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // These ten ids are repeated exactly in the length-10 branch.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416228), StringDecoder2.GetString(1580416249), StringDecoder2.GetString(1580416242), StringDecoder2.GetString(1580416135), StringDecoder2.GetString(1580416152), StringDecoder2.GetString(1580416173), StringDecoder2.GetString(1580416166), StringDecoder2.GetString(1580416187), StringDecoder2.GetString(1580416844), StringDecoder2.GetString(1580416833) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 7 with 'l' at index 5.
                            if (a == StringDecoder2.GetString(1580411455))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411455));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // These ten ids are repeated exactly in the length-14 'e' branch.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413474), StringDecoder2.GetString(1580413495), StringDecoder2.GetString(1580413640), StringDecoder2.GetString(1580413661), StringDecoder2.GetString(1580413654), StringDecoder2.GetString(1580413675), StringDecoder2.GetString(1580413692), StringDecoder2.GetString(1580413681), StringDecoder2.GetString(1580413578), StringDecoder2.GetString(1580413599) });
                                return obj;
                            }
                            break;
                        case 'n':
                            // Length 7 with 'n' at index 5: a Cyclic definition.
                            if (a == StringDecoder2.GetString(1580596302))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580596302));
                                obj.SetFormatter(EntryKind2.Cyclic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413852) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 's':
                            // Length 7 with 's' at index 5.
                            if (a == StringDecoder2.GetString(1580411597))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411597));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // A duplicate of the second length-7 'a' candidate's entry list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413628), StringDecoder2.GetString(1580413616), StringDecoder2.GetString(1580416324), StringDecoder2.GetString(1580416344), StringDecoder2.GetString(1580416364), StringDecoder2.GetString(1580416352), StringDecoder2.GetString(1580416372), StringDecoder2.GetString(1580416264), StringDecoder2.GetString(1580416284), StringDecoder2.GetString(1580416272) });
                                return obj;
                            }
                            break;
                        case 't':
                            // Length 7 with 't' at index 5 has two candidates; the first yields an
                            // 18-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411567))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411567));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402410), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            // Second 't' candidate: a 21-entry '/' list.
                            if (a == StringDecoder2.GetString(1580411581))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411581));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402418), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402214), StringDecoder2.GetString(1580400990), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                        case 'y':
                            // Length 7 with 'y' at index 5.
                            if (a == StringDecoder2.GetString(1580411545))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411545));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // A duplicate of the length-6 'n' list: 18 ids in the same order.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402642), StringDecoder2.GetString(1580402662), StringDecoder2.GetString(1580402574), StringDecoder2.GetString(1580402562), StringDecoder2.GetString(1580402582), StringDecoder2.GetString(1580402382), StringDecoder2.GetString(1580402370), StringDecoder2.GetString(1580402602), StringDecoder2.GetString(1580402622), StringDecoder2.GetString(1580402430), StringDecoder2.GetString(1580402610), StringDecoder2.GetString(1580402310), StringDecoder2.GetString(1580402194), StringDecoder2.GetString(1580402350), StringDecoder2.GetString(1580402338), StringDecoder2.GetString(1580402358), StringDecoder2.GetString(1580402234), StringDecoder2.GetString(1580400970) });
                                obj.SetLabel(new string(new char[] { '/' }));
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-9 keys are split on the third character, index 2. Two of its five candidates
            // use the Symbolic kind, a kind used elsewhere only in the length-20 block.
            case 9:
                {
                    // Each bucket here holds exactly one candidate.
                    char c = a[2];
                    switch (c)
                    {
                        case 'l':
                            // Length 9 with 'l' at index 2: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580414316))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414316));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415414), StringDecoder2.GetString(1580415051), StringDecoder2.GetString(1580415068), StringDecoder2.GetString(1580415057), StringDecoder2.GetString(1580415082), StringDecoder2.GetString(1580415103), StringDecoder2.GetString(1580415088), StringDecoder2.GetString(1580414981), StringDecoder2.GetString(1580415006), StringDecoder2.GetString(1580414995) });
                                return obj;
                            }
                            break;
                        case 'm':
                            // Length 9 with 'm' at index 2.
                            if (a == StringDecoder2.GetString(1580414300))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414300));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // Same ten ids as the first length-5 'e' candidate.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416292), StringDecoder2.GetString(1580416312), StringDecoder2.GetString(1580416460), StringDecoder2.GetString(1580416448), StringDecoder2.GetString(1580416468), StringDecoder2.GetString(1580416488), StringDecoder2.GetString(1580416508), StringDecoder2.GetString(1580416496), StringDecoder2.GetString(1580416388), StringDecoder2.GetString(1580416408) });
                                return obj;
                            }
                            break;
                        case 'n':
                            // Length 9 with 'n' at index 2: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580414332))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414332));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415012), StringDecoder2.GetString(1580415032), StringDecoder2.GetString(1580415180), StringDecoder2.GetString(1580415168), StringDecoder2.GetString(1580415188), StringDecoder2.GetString(1580415208), StringDecoder2.GetString(1580415228), StringDecoder2.GetString(1580415216), StringDecoder2.GetString(1580415108), StringDecoder2.GetString(1580415128) });
                                return obj;
                            }
                            break;
                        case 'o':
                            // Length 9 with 'o' at index 2: a Symbolic definition with four
                            // entries and an empty label.
                            if (a == StringDecoder2.GetString(1580414236))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414236));
                                obj.SetFormatter(EntryKind2.Symbolic);
                                // The first id, 1580405322, is also the single entry of the 't'
                                // branch below.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405322), StringDecoder2.GetString(1580405340), StringDecoder2.GetString(1580405328), StringDecoder2.GetString(1580405348) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 't':
                            // Length 9 with 't' at index 2: a Symbolic definition with one entry.
                            if (a == StringDecoder2.GetString(1580414220))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414220));
                                obj.SetFormatter(EntryKind2.Symbolic);
                                // The only Symbolic definition with a single entry, made of the
                                // first id of the 'o' branch's list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405322) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-11 keys are split on the seventh character, index 6. This block mixes
            // Alphabetic lists without labels, a Numeric list and two Additive tables.
            case 11:
                {
                    // Buckets 'a', 'l' and 'r' each hold two candidates, tested in source order.
                    char c = a[6];
                    switch (c)
                    {
                        case 'a':
                            // First length-11 'a' candidate: a 26-entry Alphabetic list with no
                            // label call.
                            if (a == StringDecoder2.GetString(1580449478))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580449478));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The same 26 ids in the same order appear in the first 'l'
                                // candidate below and in the first length-20 'a' candidate, which
                                // uses the Symbolic kind instead.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580415302), StringDecoder2.GetString(1580415894), StringDecoder2.GetString(1580415912), StringDecoder2.GetString(1580415906), StringDecoder2.GetString(1580415924), StringDecoder2.GetString(1580415566), StringDecoder2.GetString(1580403623), StringDecoder2.GetString(1580415552), StringDecoder2.GetString(1580415578), StringDecoder2.GetString(1580415596), StringDecoder2.GetString(1580415590), StringDecoder2.GetString(1580415608), StringDecoder2.GetString(1580415602), StringDecoder2.GetString(1580415492), StringDecoder2.GetString(1580415518), StringDecoder2.GetString(1580415504), StringDecoder2.GetString(1580415530), StringDecoder2.GetString(1580415548), StringDecoder2.GetString(1580415542), StringDecoder2.GetString(1580415688), StringDecoder2.GetString(1580415682) });
                                return obj;
                            }
                            // Second 'a' candidate: another 26-entry Alphabetic list with no
                            // label.
                            if (a == StringDecoder2.GetString(1580449488))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580449488));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Repeated exactly in the second 'l' candidate below and in the
                                // second length-20 'a' candidate. Several of these ids are also
                                // option texts in the first length-11 'r' table.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580415838), StringDecoder2.GetString(1580415824), StringDecoder2.GetString(1580415850), StringDecoder2.GetString(1580405010), StringDecoder2.GetString(1580415868), StringDecoder2.GetString(1580415862), StringDecoder2.GetString(1580415752), StringDecoder2.GetString(1580415746), StringDecoder2.GetString(1580415764), StringDecoder2.GetString(1580405028), StringDecoder2.GetString(1580415790), StringDecoder2.GetString(1580415776), StringDecoder2.GetString(1580415802), StringDecoder2.GetString(1580415948), StringDecoder2.GetString(1580415942), StringDecoder2.GetString(1580415960), StringDecoder2.GetString(1580415954), StringDecoder2.GetString(1580415972), StringDecoder2.GetString(1580415998), StringDecoder2.GetString(1580415984), StringDecoder2.GetString(1580415882) });
                                return obj;
                            }
                            break;
                        case 'c':
                            // Length 11 with 'c' at index 6. Both default values set in this
                            // method name this definition's key.
                            if (a == StringDecoder2.GetString(1580414252))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414252));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // Read from last to first, these ten ids are the texts that the
                                // length-17 's' Additive table pairs with weights 9 down to 0. The
                                // first id goes with weight 0, the second with 1, and so on.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416428), StringDecoder2.GetString(1580416416), StringDecoder2.GetString(1580416436), StringDecoder2.GetString(1580416072), StringDecoder2.GetString(1580416092), StringDecoder2.GetString(1580416080), StringDecoder2.GetString(1580416100), StringDecoder2.GetString(1580416120), StringDecoder2.GetString(1580416012), StringDecoder2.GetString(1580416000) });
                                return obj;
                            }
                            break;
                        case 'g':
                            // Length 11 with 'g' at index 6: a 24-entry Alphabetic list with no
                            // label.
                            if (a == StringDecoder2.GetString(1580456584))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456584));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Most of these ids are also option texts in the length-5 'e'
                                // Additive table, for example 1580406072 and 1580406221, which
                                // that table pairs with weights 2 and 3.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580406072), StringDecoder2.GetString(1580406221), StringDecoder2.GetString(1580406214), StringDecoder2.GetString(1580406235), StringDecoder2.GetString(1580406252), StringDecoder2.GetString(1580406241), StringDecoder2.GetString(1580406266), StringDecoder2.GetString(1580406159), StringDecoder2.GetString(1580406144), StringDecoder2.GetString(1580406165), StringDecoder2.GetString(1580406190), StringDecoder2.GetString(1580406179), StringDecoder2.GetString(1580406196), StringDecoder2.GetString(1580405833), StringDecoder2.GetString(1580405826), StringDecoder2.GetString(1580405847), StringDecoder2.GetString(1580405864), StringDecoder2.GetString(1580405885), StringDecoder2.GetString(1580405878), StringDecoder2.GetString(1580405771), StringDecoder2.GetString(1580405788), StringDecoder2.GetString(1580405777), StringDecoder2.GetString(1580405802), StringDecoder2.GetString(1580405823) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // First 'l' candidate.
                            if (a == StringDecoder2.GetString(1580456602))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456602));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Identical to the first 'a' candidate's list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580415302), StringDecoder2.GetString(1580415894), StringDecoder2.GetString(1580415912), StringDecoder2.GetString(1580415906), StringDecoder2.GetString(1580415924), StringDecoder2.GetString(1580415566), StringDecoder2.GetString(1580403623), StringDecoder2.GetString(1580415552), StringDecoder2.GetString(1580415578), StringDecoder2.GetString(1580415596), StringDecoder2.GetString(1580415590), StringDecoder2.GetString(1580415608), StringDecoder2.GetString(1580415602), StringDecoder2.GetString(1580415492), StringDecoder2.GetString(1580415518), StringDecoder2.GetString(1580415504), StringDecoder2.GetString(1580415530), StringDecoder2.GetString(1580415548), StringDecoder2.GetString(1580415542), StringDecoder2.GetString(1580415688), StringDecoder2.GetString(1580415682) });
                                return obj;
                            }
                            // Second 'l' candidate.
                            if (a == StringDecoder2.GetString(1580456612))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456612));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Identical to the second 'a' candidate's list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580415838), StringDecoder2.GetString(1580415824), StringDecoder2.GetString(1580415850), StringDecoder2.GetString(1580405010), StringDecoder2.GetString(1580415868), StringDecoder2.GetString(1580415862), StringDecoder2.GetString(1580415752), StringDecoder2.GetString(1580415746), StringDecoder2.GetString(1580415764), StringDecoder2.GetString(1580405028), StringDecoder2.GetString(1580415790), StringDecoder2.GetString(1580415776), StringDecoder2.GetString(1580415802), StringDecoder2.GetString(1580415948), StringDecoder2.GetString(1580415942), StringDecoder2.GetString(1580415960), StringDecoder2.GetString(1580415954), StringDecoder2.GetString(1580415972), StringDecoder2.GetString(1580415998), StringDecoder2.GetString(1580415984), StringDecoder2.GetString(1580415882) });
                                return obj;
                            }
                            break;
                        case 'r':
                            // Length 11 with 'r' at index 6: first of two Additive definitions.
                            if (a == StringDecoder2.GetString(1580449420))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580449420));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(4999f);
                                // Thirteen pairs, with weights 1000, 900, 500, 400, 100, 90, 50,
                                // 40, 10, 9, 5, 4, 1. The texts for 1000, 500, 100, 50, 10, 5 and
                                // 1 are ids from the second 'a' candidate's list, and the other
                                // weights have their own ids. The length-18 's' tables keep the
                                // same seven weights and texts but omit the 900/400/90/40/9/4
                                // pairs.
                                obj.AddOptions(new object[] { 1000, StringDecoder2.GetString(1580415746), 900, StringDecoder2.GetString(1580425916), 500, StringDecoder2.GetString(1580415154), 400, StringDecoder2.GetString(1580425907), 100, StringDecoder2.GetString(1580415160), 90, StringDecoder2.GetString(1580428614), 50, StringDecoder2.GetString(1580415752), 40, StringDecoder2.GetString(1580428629), 10, StringDecoder2.GetString(1580415998), 9, StringDecoder2.GetString(1580428648), 5, StringDecoder2.GetString(1580415954), 4, StringDecoder2.GetString(1580428671), 1, StringDecoder2.GetString(1580405010) });
                                return obj;
                            }
                            // Second 'r' candidate: an Additive definition with the same thirteen
                            // weights.
                            if (a == StringDecoder2.GetString(1580449506))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580449506));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(4999f);
                                // The texts for the seven weights 1000 to 1 come from the first
                                // 'a' candidate's list. The second length-18 's' table reuses
                                // exactly those seven pairs.
                                obj.AddOptions(new object[] { 1000, StringDecoder2.GetString(1580415552), 900, StringDecoder2.GetString(1580428658), 500, StringDecoder2.GetString(1580416698), 400, StringDecoder2.GetString(1580428545), 100, StringDecoder2.GetString(1580416672), 90, StringDecoder2.GetString(1580428564), 50, StringDecoder2.GetString(1580403623), 40, StringDecoder2.GetString(1580428587), 10, StringDecoder2.GetString(1580415542), 9, StringDecoder2.GetString(1580428606), 5, StringDecoder2.GetString(1580415530), 4, StringDecoder2.GetString(1580428749), 1, StringDecoder2.GetString(1580415906) });
                                return obj;
                            }
                            break;
                        case 's':
                            // Length 11 with 's' at index 6: a Numeric definition with a long
                            // entry list.
                            if (a == StringDecoder2.GetString(1580414270))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414270));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // This list has 60 ids and chains several lists defined elsewhere.
                                // It opens with the fallback definition's ten ids, then draws on
                                // the ids of the second and first 'a' candidates, so its result
                                // depends on all of them.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610), StringDecoder2.GetString(1580416020), StringDecoder2.GetString(1580416046), StringDecoder2.GetString(1580416032), StringDecoder2.GetString(1580416058), StringDecoder2.GetString(1580416204), StringDecoder2.GetString(1580416198), StringDecoder2.GetString(1580416216), StringDecoder2.GetString(1580416210), StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580415838), StringDecoder2.GetString(1580415824), StringDecoder2.GetString(1580415850), StringDecoder2.GetString(1580415868), StringDecoder2.GetString(1580415862), StringDecoder2.GetString(1580415752), StringDecoder2.GetString(1580415746), StringDecoder2.GetString(1580415764), StringDecoder2.GetString(1580415790), StringDecoder2.GetString(1580415776), StringDecoder2.GetString(1580415802), StringDecoder2.GetString(1580415948), StringDecoder2.GetString(1580415942), StringDecoder2.GetString(1580415960), StringDecoder2.GetString(1580415954), StringDecoder2.GetString(1580415972), StringDecoder2.GetString(1580415998), StringDecoder2.GetString(1580415984), StringDecoder2.GetString(1580415882), StringDecoder2.GetString(1580415900), StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580415302), StringDecoder2.GetString(1580415894), StringDecoder2.GetString(1580415912), StringDecoder2.GetString(1580415906), StringDecoder2.GetString(1580415924), StringDecoder2.GetString(1580415566), StringDecoder2.GetString(1580415552), StringDecoder2.GetString(1580415578), StringDecoder2.GetString(1580415596), StringDecoder2.GetString(1580415590), StringDecoder2.GetString(1580415608), StringDecoder2.GetString(1580415602), StringDecoder2.GetString(1580415492), StringDecoder2.GetString(1580415518), StringDecoder2.GetString(1580415504), StringDecoder2.GetString(1580415530), StringDecoder2.GetString(1580415548), StringDecoder2.GetString(1580415542), StringDecoder2.GetString(1580415688), StringDecoder2.GetString(1580415682) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-14 keys are split on the first character, index 0. The labels 'f', 'g', 'i'
            // and 'j' only break.
            case 14:
                {
                    // The candidates here cover four kinds: Fixed, Numeric, Alphabetic and
                    // Additive.
                    char c = a[0];
                    switch (c)
                    {
                        case 'd':
                            // Length 14 starting with 'd': a Fixed definition with 20 entries and
                            // an empty label.
                            if (a == StringDecoder2.GetString(1580414360))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414360));
                                obj.SetFormatter(EntryKind2.Fixed);
                                // Fixed definitions in this method receive entries through
                                // AddUnescapedEntries, like Alphabetic ones. Most of them set an
                                // empty label, and a few set no label or an arity instead.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580407590), StringDecoder2.GetString(1580407610), StringDecoder2.GetString(1580407758), StringDecoder2.GetString(1580407746), StringDecoder2.GetString(1580407766), StringDecoder2.GetString(1580407786), StringDecoder2.GetString(1580407806), StringDecoder2.GetString(1580407794), StringDecoder2.GetString(1580407686), StringDecoder2.GetString(1580407706), StringDecoder2.GetString(1580407726), StringDecoder2.GetString(1580407714), StringDecoder2.GetString(1580407734), StringDecoder2.GetString(1580407370), StringDecoder2.GetString(1580407390), StringDecoder2.GetString(1580407378), StringDecoder2.GetString(1580407398), StringDecoder2.GetString(1580407418), StringDecoder2.GetString(1580407310), StringDecoder2.GetString(1580407298) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'e':
                            // Length 14 starting with 'e'.
                            if (a == StringDecoder2.GetString(1580414427))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414427));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // Same ten ids as the length-7 'l' branch.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413474), StringDecoder2.GetString(1580413495), StringDecoder2.GetString(1580413640), StringDecoder2.GetString(1580413661), StringDecoder2.GetString(1580413654), StringDecoder2.GetString(1580413675), StringDecoder2.GetString(1580413692), StringDecoder2.GetString(1580413681), StringDecoder2.GetString(1580413578), StringDecoder2.GetString(1580413599) });
                                return obj;
                            }
                            break;
                        case 'f':
                            break;
                        case 'g':
                            break;
                        case 'h':
                            // Length 14 starting with 'h': an Alphabetic definition with 48 ids
                            // and the '、' label.
                            if (a == StringDecoder2.GetString(1580414438))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414438));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403791), StringDecoder2.GetString(1580403779), StringDecoder2.GetString(1580403799), StringDecoder2.GetString(1580403819), StringDecoder2.GetString(1580403839), StringDecoder2.GetString(1580403827), StringDecoder2.GetString(1580403719), StringDecoder2.GetString(1580403739), StringDecoder2.GetString(1580403759), StringDecoder2.GetString(1580403747), StringDecoder2.GetString(1580403767), StringDecoder2.GetString(1580403915), StringDecoder2.GetString(1580403935), StringDecoder2.GetString(1580403923), StringDecoder2.GetString(1580403943), StringDecoder2.GetString(1580403963), StringDecoder2.GetString(1580403855), StringDecoder2.GetString(1580403843), StringDecoder2.GetString(1580403863), StringDecoder2.GetString(1580403883), StringDecoder2.GetString(1580403903), StringDecoder2.GetString(1580403891), StringDecoder2.GetString(1580404551), StringDecoder2.GetString(1580404571), StringDecoder2.GetString(1580404591), StringDecoder2.GetString(1580404579), StringDecoder2.GetString(1580404599), StringDecoder2.GetString(1580404491), StringDecoder2.GetString(1580404511), StringDecoder2.GetString(1580404499), StringDecoder2.GetString(1580404519), StringDecoder2.GetString(1580404539), StringDecoder2.GetString(1580404687), StringDecoder2.GetString(1580404675), StringDecoder2.GetString(1580404695), StringDecoder2.GetString(1580404715), StringDecoder2.GetString(1580404735), StringDecoder2.GetString(1580404723), StringDecoder2.GetString(1580404615), StringDecoder2.GetString(1580404635), StringDecoder2.GetString(1580404655), StringDecoder2.GetString(1580404643), StringDecoder2.GetString(1580404663), StringDecoder2.GetString(1580404299), StringDecoder2.GetString(1580404319), StringDecoder2.GetString(1580404307), StringDecoder2.GetString(1580404327), StringDecoder2.GetString(1580404347) });
                                // '、' is a literal CJK punctuation character; the same label goes
                                // on the length-8 'a' and 'i' lists, which draw on this list and
                                // the 'k' list below.
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'i':
                            break;
                        case 'j':
                            break;
                        case 'k':
                            // Length 14 starting with 'k': another long Alphabetic list with the
                            // '、' label.
                            if (a == StringDecoder2.GetString(1580414349))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414349));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Every id in the length-8 'a' list comes from this list, in a
                                // different order.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580404247), StringDecoder2.GetString(1580404267), StringDecoder2.GetString(1580404287), StringDecoder2.GetString(1580404275), StringDecoder2.GetString(1580404423), StringDecoder2.GetString(1580404443), StringDecoder2.GetString(1580404463), StringDecoder2.GetString(1580404451), StringDecoder2.GetString(1580404471), StringDecoder2.GetString(1580404363), StringDecoder2.GetString(1580404383), StringDecoder2.GetString(1580404371), StringDecoder2.GetString(1580404391), StringDecoder2.GetString(1580404411), StringDecoder2.GetString(1580403023), StringDecoder2.GetString(1580403011), StringDecoder2.GetString(1580403031), StringDecoder2.GetString(1580403051), StringDecoder2.GetString(1580403071), StringDecoder2.GetString(1580403059), StringDecoder2.GetString(1580402951), StringDecoder2.GetString(1580402971), StringDecoder2.GetString(1580402991), StringDecoder2.GetString(1580402979), StringDecoder2.GetString(1580402999), StringDecoder2.GetString(1580403147), StringDecoder2.GetString(1580403167), StringDecoder2.GetString(1580403155), StringDecoder2.GetString(1580403175), StringDecoder2.GetString(1580403195), StringDecoder2.GetString(1580403087), StringDecoder2.GetString(1580403075), StringDecoder2.GetString(1580403095), StringDecoder2.GetString(1580403115), StringDecoder2.GetString(1580403135), StringDecoder2.GetString(1580403123), StringDecoder2.GetString(1580402759), StringDecoder2.GetString(1580402779), StringDecoder2.GetString(1580402799), StringDecoder2.GetString(1580402787), StringDecoder2.GetString(1580402807), StringDecoder2.GetString(1580402699), StringDecoder2.GetString(1580402719), StringDecoder2.GetString(1580402707), StringDecoder2.GetString(1580402727), StringDecoder2.GetString(1580402747), StringDecoder2.GetString(1580402895), StringDecoder2.GetString(1580402883) });
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 14 starting with 'l': an Additive definition.
                            if (a == StringDecoder2.GetString(1580414375))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414375));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(9999f);
                                // There are 36 pairs: thousands 9000 to 1000, hundreds 900 to 100,
                                // tens 90 to 10 and units 9 to 1, each weight with its own text
                                // id. With one text per digit in each decimal place, a value up to
                                // 9999 can be covered by at most one pair from each group.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580428736), 8000, StringDecoder2.GetString(1580428757), 7000, StringDecoder2.GetString(1580428782), 6000, StringDecoder2.GetString(1580428771), 5000, StringDecoder2.GetString(1580428788), 4000, StringDecoder2.GetString(1580428681), 3000, StringDecoder2.GetString(1580428674), 2000, StringDecoder2.GetString(1580428695), 1000, StringDecoder2.GetString(1580428712), 900, StringDecoder2.GetString(1580428733), 800, StringDecoder2.GetString(1580428726), 700, StringDecoder2.GetString(1580428363), 600, StringDecoder2.GetString(1580428380), 500, StringDecoder2.GetString(1580428369), 400, StringDecoder2.GetString(1580428394), 300, StringDecoder2.GetString(1580428415), 200, StringDecoder2.GetString(1580428400), 100, StringDecoder2.GetString(1580428293), 90, StringDecoder2.GetString(1580428318), 80, StringDecoder2.GetString(1580428307), 70, StringDecoder2.GetString(1580428324), 60, StringDecoder2.GetString(1580428345), 50, StringDecoder2.GetString(1580428338), 40, StringDecoder2.GetString(1580428487), 30, StringDecoder2.GetString(1580428504), 20, StringDecoder2.GetString(1580428525), 10, StringDecoder2.GetString(1580428518), 9, StringDecoder2.GetString(1580428539), 8, StringDecoder2.GetString(1580428428), 7, StringDecoder2.GetString(1580428417), 6, StringDecoder2.GetString(1580428442), 5, StringDecoder2.GetString(1580428463), 4, StringDecoder2.GetString(1580428448), 3, StringDecoder2.GetString(1580428469), 2, StringDecoder2.GetString(1580429134), 1, StringDecoder2.GetString(1580429123) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 14 starting with 'u': an Additive definition.
                            if (a == StringDecoder2.GetString(1580414386))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414386));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(9999f);
                                // The same 36-pair table, id for id, is repeated in the length-8
                                // 'r' branch.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580429140), 8000, StringDecoder2.GetString(1580429161), 7000, StringDecoder2.GetString(1580429154), 6000, StringDecoder2.GetString(1580429175), 5000, StringDecoder2.GetString(1580429064), 4000, StringDecoder2.GetString(1580429085), 3000, StringDecoder2.GetString(1580429078), 2000, StringDecoder2.GetString(1580429099), 1000, StringDecoder2.GetString(1580429116), 900, StringDecoder2.GetString(1580429105), 800, StringDecoder2.GetString(1580429258), 700, StringDecoder2.GetString(1580429279), 600, StringDecoder2.GetString(1580429264), 500, StringDecoder2.GetString(1580429285), 400, StringDecoder2.GetString(1580429310), 300, StringDecoder2.GetString(1580429299), 200, StringDecoder2.GetString(1580429188), 100, StringDecoder2.GetString(1580429209), 90, StringDecoder2.GetString(1580429202), 80, StringDecoder2.GetString(1580429223), 70, StringDecoder2.GetString(1580429240), 60, StringDecoder2.GetString(1580428877), 50, StringDecoder2.GetString(1580428870), 40, StringDecoder2.GetString(1580428891), 30, StringDecoder2.GetString(1580428908), 20, StringDecoder2.GetString(1580428897), 10, StringDecoder2.GetString(1580428922), 9, StringDecoder2.GetString(1580428815), 8, StringDecoder2.GetString(1580428800), 7, StringDecoder2.GetString(1580428821), 6, StringDecoder2.GetString(1580428846), 5, StringDecoder2.GetString(1580428835), 4, StringDecoder2.GetString(1580428852), 3, StringDecoder2.GetString(1580429001), 2, StringDecoder2.GetString(1580428994), 1, StringDecoder2.GetString(1580429015) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-17 keys are split on the seventh character, index 6. Only 'c' breaks without
            // a candidate.
            case 17:
                {
                    // Buckets 'b', 'h' and 'o' each hold two candidates.
                    char c = a[6];
                    switch (c)
                    {
                        case 'a':
                            // Length 17 with 'a' at index 6: a ten-entry Alphabetic list with the
                            // '、' label.
                            if (a == StringDecoder2.GetString(1580413969))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413969));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401122), StringDecoder2.GetString(1580401142), StringDecoder2.GetString(1580401034), StringDecoder2.GetString(1580401054), StringDecoder2.GetString(1580401042), StringDecoder2.GetString(1580401062), StringDecoder2.GetString(1580401082), StringDecoder2.GetString(1580400718), StringDecoder2.GetString(1580400706), StringDecoder2.GetString(1580400726) });
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'b':
                            // First 'b' candidate: a 32-entry Alphabetic list with the ')' label.
                            if (a == StringDecoder2.GetString(1580414009))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414009));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The ')' label is shared by a family of lists that all start with
                                // 1580403641 and 1580403634: here and in the length-13 'l',
                                // length-18 'l', length-16 'l', length-15 'l' and length-20
                                // 's'/'u' branches.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403323), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580403226), StringDecoder2.GetString(1580403247), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403350), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406096), StringDecoder2.GetString(1580406117), StringDecoder2.GetString(1580406142), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            // Second 'b' candidate: a 32-entry list with no label call.
                            if (a == StringDecoder2.GetString(1580414145))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414145));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This list opens a second family, starting 1580405054 and
                                // 1580405043, that appears in the length-13 'u', length-18 'u',
                                // length-16 'u', length-15 'u' and length-20 branches. None of
                                // that family sets a label.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405240), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580405147), StringDecoder2.GetString(1580405164), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404759), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404945), StringDecoder2.GetString(1580404970), StringDecoder2.GetString(1580404991), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            break;
                        case 'c':
                            break;
                        case 'd':
                            // Length 17 with 'd' at index 6: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580414041))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414041));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416858), StringDecoder2.GetString(1580416878), StringDecoder2.GetString(1580416866), StringDecoder2.GetString(1580416886), StringDecoder2.GetString(1580416778), StringDecoder2.GetString(1580416798), StringDecoder2.GetString(1580416786), StringDecoder2.GetString(1580416806), StringDecoder2.GetString(1580416826), StringDecoder2.GetString(1580416974) });
                                return obj;
                            }
                            break;
                        case 'h':
                            // First 'h' candidate: a Numeric definition with 16 entries.
                            if (a == StringDecoder2.GetString(1580414049))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414049));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // The fallback definition's ten ids followed by the first six ids
                                // of the first length-11 'a' list.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610), StringDecoder2.GetString(1580416020), StringDecoder2.GetString(1580416046), StringDecoder2.GetString(1580416032), StringDecoder2.GetString(1580416058), StringDecoder2.GetString(1580416204), StringDecoder2.GetString(1580416198), StringDecoder2.GetString(1580416216), StringDecoder2.GetString(1580416210), StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580415302) });
                                return obj;
                            }
                            // Second 'h' candidate.
                            if (a == StringDecoder2.GetString(1580413961))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413961));
                                obj.SetFormatter(EntryKind2.Numeric);
                                // The fallback definition's ten ids followed by the first six ids
                                // of the second length-11 'a' list. Apart from the name, that is
                                // the only difference from the previous candidate.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413584), StringDecoder2.GetString(1580413610), StringDecoder2.GetString(1580416020), StringDecoder2.GetString(1580416046), StringDecoder2.GetString(1580416032), StringDecoder2.GetString(1580416058), StringDecoder2.GetString(1580416204), StringDecoder2.GetString(1580416198), StringDecoder2.GetString(1580416216), StringDecoder2.GetString(1580416210), StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580415838) });
                                return obj;
                            }
                            break;
                        case 'o':
                            // First 'o' candidate: an Alphabetic list of 37 ids with no label.
                            if (a == StringDecoder2.GetString(1580414185))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414185));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // This is mostly the first length-11 'a' list, with extra ids
                                // interleaved (1580405895, 1580405914, 1580405929, 1580405948,
                                // 1580405939) and six more at the end.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580405895), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580405914), StringDecoder2.GetString(1580415302), StringDecoder2.GetString(1580415894), StringDecoder2.GetString(1580415912), StringDecoder2.GetString(1580415906), StringDecoder2.GetString(1580405929), StringDecoder2.GetString(1580415924), StringDecoder2.GetString(1580415566), StringDecoder2.GetString(1580403623), StringDecoder2.GetString(1580415552), StringDecoder2.GetString(1580415578), StringDecoder2.GetString(1580415596), StringDecoder2.GetString(1580405948), StringDecoder2.GetString(1580415590), StringDecoder2.GetString(1580415608), StringDecoder2.GetString(1580415602), StringDecoder2.GetString(1580415492), StringDecoder2.GetString(1580415518), StringDecoder2.GetString(1580415504), StringDecoder2.GetString(1580405939), StringDecoder2.GetString(1580415530), StringDecoder2.GetString(1580415548), StringDecoder2.GetString(1580415542), StringDecoder2.GetString(1580415688), StringDecoder2.GetString(1580415682), StringDecoder2.GetString(1580406598), StringDecoder2.GetString(1580406613), StringDecoder2.GetString(1580406632), StringDecoder2.GetString(1580406655), StringDecoder2.GetString(1580406642), StringDecoder2.GetString(1580406529) });
                                return obj;
                            }
                            // Second 'o' candidate.
                            if (a == StringDecoder2.GetString(1580414193))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414193));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // The same pattern applied to the second length-11 'a' list, with
                                // its own interleaved ids and its own six trailing ids.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580405516), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580405507), StringDecoder2.GetString(1580415838), StringDecoder2.GetString(1580415824), StringDecoder2.GetString(1580415850), StringDecoder2.GetString(1580405010), StringDecoder2.GetString(1580405526), StringDecoder2.GetString(1580415868), StringDecoder2.GetString(1580415862), StringDecoder2.GetString(1580415752), StringDecoder2.GetString(1580415746), StringDecoder2.GetString(1580415764), StringDecoder2.GetString(1580405028), StringDecoder2.GetString(1580405541), StringDecoder2.GetString(1580415790), StringDecoder2.GetString(1580415776), StringDecoder2.GetString(1580415802), StringDecoder2.GetString(1580415948), StringDecoder2.GetString(1580415942), StringDecoder2.GetString(1580415960), StringDecoder2.GetString(1580405560), StringDecoder2.GetString(1580415954), StringDecoder2.GetString(1580415972), StringDecoder2.GetString(1580415998), StringDecoder2.GetString(1580415984), StringDecoder2.GetString(1580415882), StringDecoder2.GetString(1580405711), StringDecoder2.GetString(1580405698), StringDecoder2.GetString(1580405713), StringDecoder2.GetString(1580405732), StringDecoder2.GetString(1580405755), StringDecoder2.GetString(1580405646) });
                                return obj;
                            }
                            break;
                        case 's':
                            // Length 17 with 's' at index 6: an Additive definition that, unlike
                            // the earlier ones, also gets a label and a default value.
                            if (a == StringDecoder2.GetString(1580414105))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414105));
                                obj.SetFormatter(EntryKind2.Additive);
                                // This Additive definition carries the '、' label. So do the
                                // length-21 'j', length-15 'j', length-20 '-' and length-19 'a'
                                // tables.
                                obj.SetLabel(new string(new char[] { '、' }));
                                obj.SetMinimum(0f);
                                obj.SetMinimum(9999f);
                                // 37 pairs: the 36 from 9000 down to 1, plus a final weight 0. The
                                // texts for 9 down to 0 are the length-11 'c' Numeric list read
                                // backwards. The length-21 'j' table is identical except for the
                                // text paired with 0.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580428199), 8000, StringDecoder2.GetString(1580428214), 7000, StringDecoder2.GetString(1580427841), 6000, StringDecoder2.GetString(1580427856), 5000, StringDecoder2.GetString(1580427875), 4000, StringDecoder2.GetString(1580427890), 3000, StringDecoder2.GetString(1580427805), 2000, StringDecoder2.GetString(1580427820), 1000, StringDecoder2.GetString(1580427839), 900, StringDecoder2.GetString(1580427827), 800, StringDecoder2.GetString(1580427970), 700, StringDecoder2.GetString(1580428013), 600, StringDecoder2.GetString(1580428028), 500, StringDecoder2.GetString(1580427919), 400, StringDecoder2.GetString(1580427934), 300, StringDecoder2.GetString(1580427945), 200, StringDecoder2.GetString(1580427960), 100, StringDecoder2.GetString(1580430667), 90, StringDecoder2.GetString(1580430687), 80, StringDecoder2.GetString(1580430702), 70, StringDecoder2.GetString(1580430713), 60, StringDecoder2.GetString(1580430600), 50, StringDecoder2.GetString(1580430619), 40, StringDecoder2.GetString(1580430634), 30, StringDecoder2.GetString(1580430645), 20, StringDecoder2.GetString(1580430788), 10, StringDecoder2.GetString(1580430807), 9, StringDecoder2.GetString(1580416000), 8, StringDecoder2.GetString(1580416012), 7, StringDecoder2.GetString(1580416120), 6, StringDecoder2.GetString(1580416100), 5, StringDecoder2.GetString(1580416080), 4, StringDecoder2.GetString(1580416092), 3, StringDecoder2.GetString(1580416072), 2, StringDecoder2.GetString(1580416436), 1, StringDecoder2.GetString(1580416416), 0, StringDecoder2.GetString(1580416428) });
                                // The default value is built from id 1580414252, the key Lookup
                                // matches in the length-11 'c' branch, so the default names
                                // another definition this method can produce. It is set after the
                                // options, as the last step before returning.
                                obj.SetDefaultValue(StringDecoder2.GetString(1580414252));
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-8 keys are split on the second character, index 1.
            case 8:
                {
                    // Bucket 'u' holds two Numeric candidates; the other buckets hold one each.
                    char c = a[1];
                    switch (c)
                    {
                        case 'a':
                            // Length 8 with 'a' at index 1: an Alphabetic list with the '、' label.
                            if (a == StringDecoder2.GetString(1580414804))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414804));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // All of its ids come from the length-14 'k' list, reordered.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403123), StringDecoder2.GetString(1580404247), StringDecoder2.GetString(1580402979), StringDecoder2.GetString(1580403115), StringDecoder2.GetString(1580403167), StringDecoder2.GetString(1580404411), StringDecoder2.GetString(1580402779), StringDecoder2.GetString(1580403155), StringDecoder2.GetString(1580403087), StringDecoder2.GetString(1580403095), StringDecoder2.GetString(1580402759), StringDecoder2.GetString(1580402699), StringDecoder2.GetString(1580402895), StringDecoder2.GetString(1580402747), StringDecoder2.GetString(1580403051), StringDecoder2.GetString(1580403011), StringDecoder2.GetString(1580404451), StringDecoder2.GetString(1580403071), StringDecoder2.GetString(1580403135), StringDecoder2.GetString(1580404463), StringDecoder2.GetString(1580402951), StringDecoder2.GetString(1580404275), StringDecoder2.GetString(1580404363), StringDecoder2.GetString(1580403059), StringDecoder2.GetString(1580403147), StringDecoder2.GetString(1580404287), StringDecoder2.GetString(1580402707), StringDecoder2.GetString(1580403075), StringDecoder2.GetString(1580404443), StringDecoder2.GetString(1580404423), StringDecoder2.GetString(1580403195), StringDecoder2.GetString(1580402807), StringDecoder2.GetString(1580402991), StringDecoder2.GetString(1580402787), StringDecoder2.GetString(1580402727), StringDecoder2.GetString(1580403175), StringDecoder2.GetString(1580402799), StringDecoder2.GetString(1580403023), StringDecoder2.GetString(1580402971), StringDecoder2.GetString(1580404471), StringDecoder2.GetString(1580404383), StringDecoder2.GetString(1580403031), StringDecoder2.GetString(1580404267), StringDecoder2.GetString(1580404391), StringDecoder2.GetString(1580404371), StringDecoder2.GetString(1580402883) });
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'e':
                            // Length 8 with 'e' at index 1: an Additive definition.
                            if (a == StringDecoder2.GetString(1580410183))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580410183));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(19999f);
                                // 37 pairs, including a 10000 weight above the 9000 to 1 run. It
                                // is the only table here with a weight above 9000.
                                obj.AddOptions(new object[] { 10000, StringDecoder2.GetString(1580429032), 9000, StringDecoder2.GetString(1580429052), 8000, StringDecoder2.GetString(1580429040), 7000, StringDecoder2.GetString(1580428932), 6000, StringDecoder2.GetString(1580428952), 5000, StringDecoder2.GetString(1580428972), 4000, StringDecoder2.GetString(1580428960), 3000, StringDecoder2.GetString(1580428980), 2000, StringDecoder2.GetString(1580427592), 1000, StringDecoder2.GetString(1580427612), 900, StringDecoder2.GetString(1580427600), 800, StringDecoder2.GetString(1580427620), 700, StringDecoder2.GetString(1580427640), 600, StringDecoder2.GetString(1580427532), 500, StringDecoder2.GetString(1580427520), 400, StringDecoder2.GetString(1580427540), 300, StringDecoder2.GetString(1580427560), 200, StringDecoder2.GetString(1580427580), 100, StringDecoder2.GetString(1580427568), 90, StringDecoder2.GetString(1580427716), 80, StringDecoder2.GetString(1580427736), 70, StringDecoder2.GetString(1580427756), 60, StringDecoder2.GetString(1580427744), 50, StringDecoder2.GetString(1580427764), 40, StringDecoder2.GetString(1580427656), 30, StringDecoder2.GetString(1580427676), 20, StringDecoder2.GetString(1580427664), 10, StringDecoder2.GetString(1580427684), 9, StringDecoder2.GetString(1580427704), 8, StringDecoder2.GetString(1580427340), 7, StringDecoder2.GetString(1580427328), 6, StringDecoder2.GetString(1580427348), 5, StringDecoder2.GetString(1580427368), 4, StringDecoder2.GetString(1580427388), 3, StringDecoder2.GetString(1580427376), 2, StringDecoder2.GetString(1580427268), 1, StringDecoder2.GetString(1580427288) });
                                return obj;
                            }
                            break;
                        case 'i':
                            // Length 8 with 'i' at index 1: an Alphabetic list with the '、' label.
                            if (a == StringDecoder2.GetString(1580414791))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414791));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // All of its ids come from the length-14 'h' list, in a different
                                // order and leaving some out.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580404715), StringDecoder2.GetString(1580403791), StringDecoder2.GetString(1580404571), StringDecoder2.GetString(1580404675), StringDecoder2.GetString(1580404599), StringDecoder2.GetString(1580403923), StringDecoder2.GetString(1580404723), StringDecoder2.GetString(1580404491), StringDecoder2.GetString(1580404519), StringDecoder2.GetString(1580404687), StringDecoder2.GetString(1580404735), StringDecoder2.GetString(1580404643), StringDecoder2.GetString(1580404327), StringDecoder2.GetString(1580404307), StringDecoder2.GetString(1580403843), StringDecoder2.GetString(1580403963), StringDecoder2.GetString(1580403739), StringDecoder2.GetString(1580403863), StringDecoder2.GetString(1580404695), StringDecoder2.GetString(1580403719), StringDecoder2.GetString(1580403903), StringDecoder2.GetString(1580403819), StringDecoder2.GetString(1580403747), StringDecoder2.GetString(1580403883), StringDecoder2.GetString(1580404579), StringDecoder2.GetString(1580403799), StringDecoder2.GetString(1580404299), StringDecoder2.GetString(1580404539), StringDecoder2.GetString(1580403827), StringDecoder2.GetString(1580403839), StringDecoder2.GetString(1580404499), StringDecoder2.GetString(1580404655), StringDecoder2.GetString(1580404551), StringDecoder2.GetString(1580404635), StringDecoder2.GetString(1580404319), StringDecoder2.GetString(1580404511), StringDecoder2.GetString(1580404615), StringDecoder2.GetString(1580403943), StringDecoder2.GetString(1580403891), StringDecoder2.GetString(1580403759), StringDecoder2.GetString(1580403767), StringDecoder2.GetString(1580403855), StringDecoder2.GetString(1580403779), StringDecoder2.GetString(1580403935), StringDecoder2.GetString(1580403915), StringDecoder2.GetString(1580404347) });
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'r':
                            // Length 8 with 'r' at index 1: an Additive definition.
                            if (a == StringDecoder2.GetString(1580456630))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456630));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(9999f);
                                // An exact copy of the length-14 'u' table.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580429140), 8000, StringDecoder2.GetString(1580429161), 7000, StringDecoder2.GetString(1580429154), 6000, StringDecoder2.GetString(1580429175), 5000, StringDecoder2.GetString(1580429064), 4000, StringDecoder2.GetString(1580429085), 3000, StringDecoder2.GetString(1580429078), 2000, StringDecoder2.GetString(1580429099), 1000, StringDecoder2.GetString(1580429116), 900, StringDecoder2.GetString(1580429105), 800, StringDecoder2.GetString(1580429258), 700, StringDecoder2.GetString(1580429279), 600, StringDecoder2.GetString(1580429264), 500, StringDecoder2.GetString(1580429285), 400, StringDecoder2.GetString(1580429310), 300, StringDecoder2.GetString(1580429299), 200, StringDecoder2.GetString(1580429188), 100, StringDecoder2.GetString(1580429209), 90, StringDecoder2.GetString(1580429202), 80, StringDecoder2.GetString(1580429223), 70, StringDecoder2.GetString(1580429240), 60, StringDecoder2.GetString(1580428877), 50, StringDecoder2.GetString(1580428870), 40, StringDecoder2.GetString(1580428891), 30, StringDecoder2.GetString(1580428908), 20, StringDecoder2.GetString(1580428897), 10, StringDecoder2.GetString(1580428922), 9, StringDecoder2.GetString(1580428815), 8, StringDecoder2.GetString(1580428800), 7, StringDecoder2.GetString(1580428821), 6, StringDecoder2.GetString(1580428846), 5, StringDecoder2.GetString(1580428835), 4, StringDecoder2.GetString(1580428852), 3, StringDecoder2.GetString(1580429001), 2, StringDecoder2.GetString(1580428994), 1, StringDecoder2.GetString(1580429015) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // First 'u' candidate: a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580414113))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414113));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416962), StringDecoder2.GetString(1580416983), StringDecoder2.GetString(1580417000), StringDecoder2.GetString(1580417021), StringDecoder2.GetString(1580417014), StringDecoder2.GetString(1580416907), StringDecoder2.GetString(1580416924), StringDecoder2.GetString(1580416913), StringDecoder2.GetString(1580416938), StringDecoder2.GetString(1580416959) });
                                return obj;
                            }
                            // Second 'u' candidate: a ten-entry Numeric definition with its own
                            // ids.
                            if (a == StringDecoder2.GetString(1580414134))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414134));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416944), StringDecoder2.GetString(1580416581), StringDecoder2.GetString(1580416606), StringDecoder2.GetString(1580416595), StringDecoder2.GetString(1580416612), StringDecoder2.GetString(1580416633), StringDecoder2.GetString(1580416626), StringDecoder2.GetString(1580416519), StringDecoder2.GetString(1580416536), StringDecoder2.GetString(1580416557) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-13 keys are split on the first character, index 0.
            case 13:
                {
                    // Each bucket holds one candidate, across four kinds.
                    char c = a[0];
                    switch (c)
                    {
                        case 'a':
                            // Length 13 starting with 'a': an Additive definition.
                            if (a == StringDecoder2.GetString(1580414773))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414773));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(9999f);
                                // 36 pairs from 9000 down to 1. The texts for weights 9 down to 1
                                // are the length-5 'i' Numeric ids at indexes 9 down to 1.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580427308), 8000, StringDecoder2.GetString(1580427325), 7000, StringDecoder2.GetString(1580427314), 6000, StringDecoder2.GetString(1580427459), 5000, StringDecoder2.GetString(1580427472), 4000, StringDecoder2.GetString(1580427489), 3000, StringDecoder2.GetString(1580427510), 2000, StringDecoder2.GetString(1580427399), 1000, StringDecoder2.GetString(1580427412), 900, StringDecoder2.GetString(1580427433), 800, StringDecoder2.GetString(1580427454), 700, StringDecoder2.GetString(1580428111), 600, StringDecoder2.GetString(1580428124), 500, StringDecoder2.GetString(1580428141), 400, StringDecoder2.GetString(1580428130), 300, StringDecoder2.GetString(1580428147), 200, StringDecoder2.GetString(1580428032), 100, StringDecoder2.GetString(1580428049), 90, StringDecoder2.GetString(1580428074), 80, StringDecoder2.GetString(1580428091), 70, StringDecoder2.GetString(1580428232), 60, StringDecoder2.GetString(1580428249), 50, StringDecoder2.GetString(1580428270), 40, StringDecoder2.GetString(1580428287), 30, StringDecoder2.GetString(1580428172), 20, StringDecoder2.GetString(1580428189), 10, StringDecoder2.GetString(1580428178), 9, StringDecoder2.GetString(1580401671), 8, StringDecoder2.GetString(1580401778), 7, StringDecoder2.GetString(1580401785), 6, StringDecoder2.GetString(1580401764), 5, StringDecoder2.GetString(1580401747), 4, StringDecoder2.GetString(1580401758), 3, StringDecoder2.GetString(1580401733), 2, StringDecoder2.GetString(1580402096), 1, StringDecoder2.GetString(1580402111) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 13 starting with 'l': a 28-entry ')' list.
                            if (a == StringDecoder2.GetString(1580414833))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414833));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // A shorter member of the ')' family. It leaves out some ids the
                                // length-17 'b' list has and adds 1580406041 and 1580406034.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406034), StringDecoder2.GetString(1580406142), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            break;
                        case 'p':
                            // Length 13 starting with 'p': a Fixed definition with 28 entries and
                            // no label call.
                            if (a == StringDecoder2.GetString(1580414761))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414761));
                                obj.SetFormatter(EntryKind2.Fixed);
                                // Every id here also appears in the length-18 'p' Fixed list,
                                // which reorders them and adds a few more.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580425218), StringDecoder2.GetString(1580425239), StringDecoder2.GetString(1580425256), StringDecoder2.GetString(1580425277), StringDecoder2.GetString(1580425270), StringDecoder2.GetString(1580425414), StringDecoder2.GetString(1580425435), StringDecoder2.GetString(1580425452), StringDecoder2.GetString(1580425441), StringDecoder2.GetString(1580425466), StringDecoder2.GetString(1580425359), StringDecoder2.GetString(1580425344), StringDecoder2.GetString(1580425365), StringDecoder2.GetString(1580425390), StringDecoder2.GetString(1580425379), StringDecoder2.GetString(1580425396), StringDecoder2.GetString(1580426057), StringDecoder2.GetString(1580426050), StringDecoder2.GetString(1580426071), StringDecoder2.GetString(1580426088), StringDecoder2.GetString(1580426109), StringDecoder2.GetString(1580426102), StringDecoder2.GetString(1580425995), StringDecoder2.GetString(1580426012), StringDecoder2.GetString(1580426001), StringDecoder2.GetString(1580426026), StringDecoder2.GetString(1580426047), StringDecoder2.GetString(1580426032) });
                                return obj;
                            }
                            break;
                        case 's':
                            // Length 13 starting with 's': a ten-entry Numeric definition.
                            if (a == StringDecoder2.GetString(1580414821))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414821));
                                obj.SetFormatter(EntryKind2.Numeric);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401976), StringDecoder2.GetString(1580402124), StringDecoder2.GetString(1580402118), StringDecoder2.GetString(1580402136), StringDecoder2.GetString(1580402130), StringDecoder2.GetString(1580402150), StringDecoder2.GetString(1580402170), StringDecoder2.GetString(1580402062), StringDecoder2.GetString(1580402050), StringDecoder2.GetString(1580402070) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 13 starting with 'u': a 28-entry list from the unlabelled
                            // family that begins with 1580405054.
                            if (a == StringDecoder2.GetString(1580414749))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414749));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Compared with the length-17 'b' unlabelled list, this one drops
                                // some ids and adds 1580404894 and 1580404883.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404883), StringDecoder2.GetString(1580404991), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-18 keys are split on the first character, index 0.
            case 18:
                {
                    // Bucket 's' holds two Additive candidates; the others hold one.
                    char c = a[0];
                    switch (c)
                    {
                        case 'c':
                            // Length 18 starting with 'c': a 12-entry Alphabetic list with the '、'
                            // label.
                            if (a == StringDecoder2.GetString(1580414913))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414913));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580400978), StringDecoder2.GetString(1580400998), StringDecoder2.GetString(1580401018), StringDecoder2.GetString(1580400910), StringDecoder2.GetString(1580400898), StringDecoder2.GetString(1580400918), StringDecoder2.GetString(1580400938), StringDecoder2.GetString(1580400958), StringDecoder2.GetString(1580400946), StringDecoder2.GetString(1580401094), StringDecoder2.GetString(1580401114), StringDecoder2.GetString(1580401134) });
                                obj.SetLabel(new string(new char[] { '、' }));
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 18 starting with 'l': a 33-entry ')' list.
                            if (a == StringDecoder2.GetString(1580414952))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414952));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // Adds 1580406055 to the ids used by the length-13 'l' list, and
                                // keeps some that list drops.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403323), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580403247), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406034), StringDecoder2.GetString(1580406055), StringDecoder2.GetString(1580406096), StringDecoder2.GetString(1580406117), StringDecoder2.GetString(1580406142), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            break;
                        case 'p':
                            // Length 18 starting with 'p': a Fixed definition with 32 entries and
                            // no label call.
                            if (a == StringDecoder2.GetString(1580414874))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414874));
                                obj.SetFormatter(EntryKind2.Fixed);
                                // The entries are the length-13 'p' ids in a shuffled order, plus
                                // a few others (1580426181, 1580426206, 1580426195, 1580426212).
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580425218), StringDecoder2.GetString(1580425239), StringDecoder2.GetString(1580426181), StringDecoder2.GetString(1580426102), StringDecoder2.GetString(1580425995), StringDecoder2.GetString(1580425256), StringDecoder2.GetString(1580426206), StringDecoder2.GetString(1580425452), StringDecoder2.GetString(1580426012), StringDecoder2.GetString(1580425277), StringDecoder2.GetString(1580426001), StringDecoder2.GetString(1580426088), StringDecoder2.GetString(1580425435), StringDecoder2.GetString(1580426195), StringDecoder2.GetString(1580425379), StringDecoder2.GetString(1580426109), StringDecoder2.GetString(1580426050), StringDecoder2.GetString(1580426026), StringDecoder2.GetString(1580425441), StringDecoder2.GetString(1580426047), StringDecoder2.GetString(1580425396), StringDecoder2.GetString(1580426032), StringDecoder2.GetString(1580426057), StringDecoder2.GetString(1580426071), StringDecoder2.GetString(1580425359), StringDecoder2.GetString(1580426212), StringDecoder2.GetString(1580425344), StringDecoder2.GetString(1580425365), StringDecoder2.GetString(1580425390), StringDecoder2.GetString(1580425414), StringDecoder2.GetString(1580425270), StringDecoder2.GetString(1580425466) });
                                return obj;
                            }
                            break;
                        case 's':
                            // First 's' candidate: an Additive definition with seven pairs.
                            if (a == StringDecoder2.GetString(1580414909))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414909));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(4999f);
                                // Weights 1000, 500, 100, 50, 10, 5 and 1, with the same texts the
                                // first length-11 'r' table uses for them. The subtractive weights
                                // 900, 400, 90, 40, 9 and 4 are absent.
                                obj.AddOptions(new object[] { 1000, StringDecoder2.GetString(1580415746), 500, StringDecoder2.GetString(1580415154), 100, StringDecoder2.GetString(1580415160), 50, StringDecoder2.GetString(1580415752), 10, StringDecoder2.GetString(1580415998), 5, StringDecoder2.GetString(1580415954), 1, StringDecoder2.GetString(1580405010) });
                                return obj;
                            }
                            // Second 's' candidate.
                            if (a == StringDecoder2.GetString(1580414532))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414532));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetMinimum(1f);
                                obj.SetMinimum(4999f);
                                // The same seven weights, with the texts the second length-11 'r'
                                // table uses for them.
                                obj.AddOptions(new object[] { 1000, StringDecoder2.GetString(1580415552), 500, StringDecoder2.GetString(1580416698), 100, StringDecoder2.GetString(1580416672), 50, StringDecoder2.GetString(1580403623), 10, StringDecoder2.GetString(1580415542), 5, StringDecoder2.GetString(1580415530), 1, StringDecoder2.GetString(1580415906) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 18 starting with 'u': a 33-entry unlabelled list.
                            if (a == StringDecoder2.GetString(1580414963))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414963));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405240), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405164), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404883), StringDecoder2.GetString(1580404900), StringDecoder2.GetString(1580404945), StringDecoder2.GetString(1580404970), StringDecoder2.GetString(1580404991), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-21 keys are split on the eleventh character, index 10. Buckets 'l' and 'u'
            // each hold an Alphabetic and a Fixed candidate.
            case 21:
                {
                    // Index 10 is within bounds because every key here has 21 characters.
                    char c = a[10];
                    switch (c)
                    {
                        case 'j':
                            // Length 21 with 'j' at index 10: an Additive definition with the '、'
                            // label.
                            if (a == StringDecoder2.GetString(1580414691))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414691));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetLabel(new string(new char[] { '、' }));
                                obj.SetMinimum(0f);
                                obj.SetMinimum(9999f);
                                // Same weights and texts as the length-17 's' table except the
                                // weight-0 text (id 1580431105). This definition gets no default
                                // value.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580428199), 8000, StringDecoder2.GetString(1580428214), 7000, StringDecoder2.GetString(1580427841), 6000, StringDecoder2.GetString(1580427856), 5000, StringDecoder2.GetString(1580427875), 4000, StringDecoder2.GetString(1580427890), 3000, StringDecoder2.GetString(1580427805), 2000, StringDecoder2.GetString(1580427820), 1000, StringDecoder2.GetString(1580427839), 900, StringDecoder2.GetString(1580427827), 800, StringDecoder2.GetString(1580427970), 700, StringDecoder2.GetString(1580428013), 600, StringDecoder2.GetString(1580428028), 500, StringDecoder2.GetString(1580427919), 400, StringDecoder2.GetString(1580427934), 300, StringDecoder2.GetString(1580427945), 200, StringDecoder2.GetString(1580427960), 100, StringDecoder2.GetString(1580430667), 90, StringDecoder2.GetString(1580430687), 80, StringDecoder2.GetString(1580430702), 70, StringDecoder2.GetString(1580430713), 60, StringDecoder2.GetString(1580430600), 50, StringDecoder2.GetString(1580430619), 40, StringDecoder2.GetString(1580430634), 30, StringDecoder2.GetString(1580430645), 20, StringDecoder2.GetString(1580430788), 10, StringDecoder2.GetString(1580430807), 9, StringDecoder2.GetString(1580416000), 8, StringDecoder2.GetString(1580416012), 7, StringDecoder2.GetString(1580416120), 6, StringDecoder2.GetString(1580416100), 5, StringDecoder2.GetString(1580416080), 4, StringDecoder2.GetString(1580416092), 3, StringDecoder2.GetString(1580416072), 2, StringDecoder2.GetString(1580416436), 1, StringDecoder2.GetString(1580416416), 0, StringDecoder2.GetString(1580431105) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // First 'l' candidate: a 26-entry Alphabetic list with the '．' label.
                            if (a == StringDecoder2.GetString(1580414575))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414575));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580400746), StringDecoder2.GetString(1580400766), StringDecoder2.GetString(1580400754), StringDecoder2.GetString(1580400646), StringDecoder2.GetString(1580400666), StringDecoder2.GetString(1580400686), StringDecoder2.GetString(1580400674), StringDecoder2.GetString(1580400694), StringDecoder2.GetString(1580400842), StringDecoder2.GetString(1580400862), StringDecoder2.GetString(1580400850), StringDecoder2.GetString(1580400870), StringDecoder2.GetString(1580400890), StringDecoder2.GetString(1580400782), StringDecoder2.GetString(1580400770), StringDecoder2.GetString(1580400790), StringDecoder2.GetString(1580400810), StringDecoder2.GetString(1580400830), StringDecoder2.GetString(1580400818), StringDecoder2.GetString(1580401478), StringDecoder2.GetString(1580401498), StringDecoder2.GetString(1580401518), StringDecoder2.GetString(1580401506), StringDecoder2.GetString(1580401526), StringDecoder2.GetString(1580401418), StringDecoder2.GetString(1580401438) });
                                // '．' is a full-width period character; only the two 26-entry
                                // lists in this block use it.
                                obj.SetLabel(new string(new char[] { '．' }));
                                return obj;
                            }
                            // Second 'l' candidate: a Fixed definition with 12 entries and an
                            // empty label.
                            if (a == StringDecoder2.GetString(1580414579))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414579));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580426270), StringDecoder2.GetString(1580426258), StringDecoder2.GetString(1580426278), StringDecoder2.GetString(1580426298), StringDecoder2.GetString(1580426446), StringDecoder2.GetString(1580426434), StringDecoder2.GetString(1580426454), StringDecoder2.GetString(1580426474), StringDecoder2.GetString(1580426494), StringDecoder2.GetString(1580426482), StringDecoder2.GetString(1580426374), StringDecoder2.GetString(1580426394) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'u':
                            // First 'u' candidate: a 26-entry Alphabetic list with the '．' label.
                            if (a == StringDecoder2.GetString(1580414487))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414487));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580401426), StringDecoder2.GetString(1580401446), StringDecoder2.GetString(1580401466), StringDecoder2.GetString(1580401614), StringDecoder2.GetString(1580401602), StringDecoder2.GetString(1580401622), StringDecoder2.GetString(1580401642), StringDecoder2.GetString(1580401662), StringDecoder2.GetString(1580401650), StringDecoder2.GetString(1580401542), StringDecoder2.GetString(1580401562), StringDecoder2.GetString(1580401582), StringDecoder2.GetString(1580401570), StringDecoder2.GetString(1580401590), StringDecoder2.GetString(1580401226), StringDecoder2.GetString(1580401246), StringDecoder2.GetString(1580401234), StringDecoder2.GetString(1580401254), StringDecoder2.GetString(1580401274), StringDecoder2.GetString(1580401166), StringDecoder2.GetString(1580401154), StringDecoder2.GetString(1580401174), StringDecoder2.GetString(1580401194), StringDecoder2.GetString(1580401214), StringDecoder2.GetString(1580401202), StringDecoder2.GetString(1580401350) });
                                obj.SetLabel(new string(new char[] { '．' }));
                                return obj;
                            }
                            // Second 'u' candidate: a 12-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580414523))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414523));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580426638), StringDecoder2.GetString(1580426626), StringDecoder2.GetString(1580426646), StringDecoder2.GetString(1580426666), StringDecoder2.GetString(1580426686), StringDecoder2.GetString(1580426674), StringDecoder2.GetString(1580426310), StringDecoder2.GetString(1580426330), StringDecoder2.GetString(1580426350), StringDecoder2.GetString(1580426338), StringDecoder2.GetString(1580426358), StringDecoder2.GetString(1580426250) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'z':
                            // Length 21 with 'z' at index 10: a 20-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580414687))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414687));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580426414), StringDecoder2.GetString(1580426402), StringDecoder2.GetString(1580426422), StringDecoder2.GetString(1580427082), StringDecoder2.GetString(1580427102), StringDecoder2.GetString(1580427090), StringDecoder2.GetString(1580427110), StringDecoder2.GetString(1580427130), StringDecoder2.GetString(1580427022), StringDecoder2.GetString(1580427010), StringDecoder2.GetString(1580427030), StringDecoder2.GetString(1580427050), StringDecoder2.GetString(1580427070), StringDecoder2.GetString(1580427058), StringDecoder2.GetString(1580427206), StringDecoder2.GetString(1580427226), StringDecoder2.GetString(1580427246), StringDecoder2.GetString(1580427234), StringDecoder2.GetString(1580427254), StringDecoder2.GetString(1580427146) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-16 keys are split on the first character, index 0.
            case 16:
                {
                    // Three buckets, each holding one Alphabetic candidate.
                    char c = a[0];
                    switch (c)
                    {
                        case 'k':
                            // Length 16 starting with 'k': a 14-entry Alphabetic list with no
                            // label call.
                            if (a == StringDecoder2.GetString(1580414599))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414599));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580402903), StringDecoder2.GetString(1580402923), StringDecoder2.GetString(1580402943), StringDecoder2.GetString(1580402931), StringDecoder2.GetString(1580402823), StringDecoder2.GetString(1580402843), StringDecoder2.GetString(1580402863), StringDecoder2.GetString(1580402851), StringDecoder2.GetString(1580402871), StringDecoder2.GetString(1580403531), StringDecoder2.GetString(1580403551), StringDecoder2.GetString(1580403539), StringDecoder2.GetString(1580403559), StringDecoder2.GetString(1580403579) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 16 starting with 'l': a 31-entry ')' list.
                            if (a == StringDecoder2.GetString(1580414636))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414636));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                // A ')' family member with its own extra ids interleaved, such as
                                // 1580405808, 1580405957 and 1580405982.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580405808), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580405957), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580405982), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580405971), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580405988), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580406009), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406002), StringDecoder2.GetString(1580406111) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 16 starting with 'u': a 31-entry unlabelled list.
                            if (a == StringDecoder2.GetString(1580414645))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414645));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580404921), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404914), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405575), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580405592), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580405613), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580405606), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580405627), StringDecoder2.GetString(1580404956) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-15 keys are split on the first character, index 0.
            case 15:
                {
                    // Buckets 'l' and 'u' each hold two candidates.
                    char c = a[0];
                    switch (c)
                    {
                        case 'c':
                            // Length 15 starting with 'c': a Fixed definition with 51 entries.
                            if (a == StringDecoder2.GetString(1580413406))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413406));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405368), StringDecoder2.GetString(1580405260), StringDecoder2.GetString(1580405248), StringDecoder2.GetString(1580405268), StringDecoder2.GetString(1580405288), StringDecoder2.GetString(1580405308), StringDecoder2.GetString(1580405296), StringDecoder2.GetString(1580405444), StringDecoder2.GetString(1580405464), StringDecoder2.GetString(1580405484), StringDecoder2.GetString(1580405472), StringDecoder2.GetString(1580405492), StringDecoder2.GetString(1580405384), StringDecoder2.GetString(1580405404), StringDecoder2.GetString(1580405392), StringDecoder2.GetString(1580405412), StringDecoder2.GetString(1580405432), StringDecoder2.GetString(1580408140), StringDecoder2.GetString(1580408128), StringDecoder2.GetString(1580408148), StringDecoder2.GetString(1580408168), StringDecoder2.GetString(1580408188), StringDecoder2.GetString(1580408176), StringDecoder2.GetString(1580408068), StringDecoder2.GetString(1580408088), StringDecoder2.GetString(1580408108), StringDecoder2.GetString(1580408096), StringDecoder2.GetString(1580408116), StringDecoder2.GetString(1580408264), StringDecoder2.GetString(1580408284), StringDecoder2.GetString(1580408272), StringDecoder2.GetString(1580408292), StringDecoder2.GetString(1580408312), StringDecoder2.GetString(1580408204), StringDecoder2.GetString(1580408192), StringDecoder2.GetString(1580408212), StringDecoder2.GetString(1580408232), StringDecoder2.GetString(1580408252), StringDecoder2.GetString(1580408240), StringDecoder2.GetString(1580407876), StringDecoder2.GetString(1580407896), StringDecoder2.GetString(1580407916), StringDecoder2.GetString(1580407904), StringDecoder2.GetString(1580407924), StringDecoder2.GetString(1580407816), StringDecoder2.GetString(1580407836), StringDecoder2.GetString(1580407824), StringDecoder2.GetString(1580407844), StringDecoder2.GetString(1580407864), StringDecoder2.GetString(1580408012), StringDecoder2.GetString(1580408000) });
                                obj.SetLabel(string.Empty);
                                // One of only two definitions that call SetArity. The other is in
                                // the length-20 'l' branch.
                                obj.SetArity(0);
                                return obj;
                            }
                            break;
                        case 'j':
                            // Length 15 starting with 'j': an Additive definition with '、' and a
                            // default value.
                            if (a == StringDecoder2.GetString(1580413412))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413412));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetLabel(new string(new char[] { '、' }));
                                obj.SetMinimum(0f);
                                obj.SetMinimum(9999f);
                                // 37 pairs from 9000 down to 0. Some texts are shared with the
                                // length-17 's' table (for 900, 800, 700, 600 and 400) and some
                                // with the length-19 'a' table, while other texts are unique to
                                // this table.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580430827), 8000, StringDecoder2.GetString(1580430842), 7000, StringDecoder2.GetString(1580430725), 6000, StringDecoder2.GetString(1580430740), 5000, StringDecoder2.GetString(1580430759), 4000, StringDecoder2.GetString(1580430774), 3000, StringDecoder2.GetString(1580430401), 2000, StringDecoder2.GetString(1580430416), 1000, StringDecoder2.GetString(1580430435), 900, StringDecoder2.GetString(1580427827), 800, StringDecoder2.GetString(1580427970), 700, StringDecoder2.GetString(1580428013), 600, StringDecoder2.GetString(1580428028), 500, StringDecoder2.GetString(1580430450), 400, StringDecoder2.GetString(1580427934), 300, StringDecoder2.GetString(1580430365), 200, StringDecoder2.GetString(1580430380), 100, StringDecoder2.GetString(1580430399), 90, StringDecoder2.GetString(1580430542), 80, StringDecoder2.GetString(1580430553), 70, StringDecoder2.GetString(1580430568), 60, StringDecoder2.GetString(1580430587), 50, StringDecoder2.GetString(1580430474), 40, StringDecoder2.GetString(1580430485), 30, StringDecoder2.GetString(1580430500), 20, StringDecoder2.GetString(1580430519), 10, StringDecoder2.GetString(1580431174), 9, StringDecoder2.GetString(1580416000), 8, StringDecoder2.GetString(1580416012), 7, StringDecoder2.GetString(1580416120), 6, StringDecoder2.GetString(1580416100), 5, StringDecoder2.GetString(1580431185), 4, StringDecoder2.GetString(1580416092), 3, StringDecoder2.GetString(1580431205), 2, StringDecoder2.GetString(1580431225), 1, StringDecoder2.GetString(1580431117), 0, StringDecoder2.GetString(1580431105) });
                                // Uses the same default id as the length-17 's' branch, so both
                                // name the length-11 'c' definition.
                                obj.SetDefaultValue(StringDecoder2.GetString(1580414252));
                                return obj;
                            }
                            break;
                        case 'k':
                            // Length 15 starting with 'k': a 14-entry Alphabetic list with no
                            // label.
                            if (a == StringDecoder2.GetString(1580413250))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413250));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403471), StringDecoder2.GetString(1580403459), StringDecoder2.GetString(1580403479), StringDecoder2.GetString(1580403499), StringDecoder2.GetString(1580403519), StringDecoder2.GetString(1580403507), StringDecoder2.GetString(1580403655), StringDecoder2.GetString(1580403675), StringDecoder2.GetString(1580403695), StringDecoder2.GetString(1580403683), StringDecoder2.GetString(1580403703), StringDecoder2.GetString(1580403595), StringDecoder2.GetString(1580403615), StringDecoder2.GetString(1580403603) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // First 'l' candidate: a 30-entry ')' list.
                            if (a == StringDecoder2.GetString(1580413288))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413288));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580403247), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406034), StringDecoder2.GetString(1580406055), StringDecoder2.GetString(1580406117), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            // Second 'l' candidate, tested only after the first fails: a 28-entry
                            // ')' list.
                            if (a == StringDecoder2.GetString(1580413302))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413302));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580406562), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580403226), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            break;
                        case 't':
                            // Length 15 starting with 't': a 41-entry Alphabetic list with no
                            // label.
                            if (a == StringDecoder2.GetString(1580413212))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413212));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580406749), StringDecoder2.GetString(1580406742), StringDecoder2.GetString(1580406763), StringDecoder2.GetString(1580406780), StringDecoder2.GetString(1580406769), StringDecoder2.GetString(1580406666), StringDecoder2.GetString(1580406687), StringDecoder2.GetString(1580406672), StringDecoder2.GetString(1580406693), StringDecoder2.GetString(1580406718), StringDecoder2.GetString(1580406707), StringDecoder2.GetString(1580406340), StringDecoder2.GetString(1580406361), StringDecoder2.GetString(1580406354), StringDecoder2.GetString(1580406375), StringDecoder2.GetString(1580406392), StringDecoder2.GetString(1580406285), StringDecoder2.GetString(1580406278), StringDecoder2.GetString(1580406299), StringDecoder2.GetString(1580406316), StringDecoder2.GetString(1580406305), StringDecoder2.GetString(1580406330), StringDecoder2.GetString(1580406479), StringDecoder2.GetString(1580406464), StringDecoder2.GetString(1580406485), StringDecoder2.GetString(1580406510), StringDecoder2.GetString(1580406499), StringDecoder2.GetString(1580406516), StringDecoder2.GetString(1580406409), StringDecoder2.GetString(1580406402), StringDecoder2.GetString(1580406423), StringDecoder2.GetString(1580406440), StringDecoder2.GetString(1580406461), StringDecoder2.GetString(1580406454), StringDecoder2.GetString(1580405067), StringDecoder2.GetString(1580405084), StringDecoder2.GetString(1580405073), StringDecoder2.GetString(1580405098), StringDecoder2.GetString(1580405119), StringDecoder2.GetString(1580405104), StringDecoder2.GetString(1580404997) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // First 'u' candidate: a 30-entry unlabelled list.
                            if (a == StringDecoder2.GetString(1580413226))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413226));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405164), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404883), StringDecoder2.GetString(1580404900), StringDecoder2.GetString(1580404970), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            // Second 'u' candidate: a 28-entry unlabelled list that includes
                            // 1580405675, which the first lacks.
                            if (a == StringDecoder2.GetString(1580413232))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413232));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405675), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405147), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-20 keys are split on the seventh character, index 6. A '-' there selects its
            // own bucket, so hyphens in keys are handled like any other character.
            case 20:
                {
                    // Buckets 'a', 's' and 'u' each hold two candidates.
                    char c = a[6];
                    switch (c)
                    {
                        case '-':
                            // Length 20 with '-' at index 6: an Additive definition with the '、'
                            // label.
                            if (a == StringDecoder2.GetString(1580412972))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580412972));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetLabel(new string(new char[] { '、' }));
                                obj.SetMinimum(0f);
                                obj.SetMinimum(9999f);
                                // 37 pairs from 9000 down to 0. The text for weight 4 is id
                                // 1580403655, which also appears in the length-15 'k' Alphabetic
                                // list.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580431125), 8000, StringDecoder2.GetString(1580431140), 7000, StringDecoder2.GetString(1580431159), 6000, StringDecoder2.GetString(1580431302), 5000, StringDecoder2.GetString(1580431313), 4000, StringDecoder2.GetString(1580431328), 3000, StringDecoder2.GetString(1580431347), 2000, StringDecoder2.GetString(1580431234), 1000, StringDecoder2.GetString(1580431277), 900, StringDecoder2.GetString(1580431292), 800, StringDecoder2.GetString(1580430927), 700, StringDecoder2.GetString(1580430942), 600, StringDecoder2.GetString(1580430953), 500, StringDecoder2.GetString(1580430968), 400, StringDecoder2.GetString(1580430859), 300, StringDecoder2.GetString(1580430874), 200, StringDecoder2.GetString(1580430885), 100, StringDecoder2.GetString(1580430900), 90, StringDecoder2.GetString(1580431047), 80, StringDecoder2.GetString(1580431062), 70, StringDecoder2.GetString(1580431073), 60, StringDecoder2.GetString(1580431088), 50, StringDecoder2.GetString(1580430979), 40, StringDecoder2.GetString(1580430994), 30, StringDecoder2.GetString(1580431037), 20, StringDecoder2.GetString(1580429644), 10, StringDecoder2.GetString(1580429663), 9, StringDecoder2.GetString(1580429678), 8, StringDecoder2.GetString(1580429666), 7, StringDecoder2.GetString(1580429686), 6, StringDecoder2.GetString(1580429578), 5, StringDecoder2.GetString(1580429598), 4, StringDecoder2.GetString(1580403655), 3, StringDecoder2.GetString(1580429586), 2, StringDecoder2.GetString(1580429606), 1, StringDecoder2.GetString(1580429626), 0, StringDecoder2.GetString(1580429774) });
                                return obj;
                            }
                            break;
                        case 'a':
                            // First 'a' candidate: a Symbolic definition.
                            if (a == StringDecoder2.GetString(1580413030))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413030));
                                obj.SetFormatter(EntryKind2.Symbolic);
                                // The same 26 ids as the first length-11 'a' list, but given the
                                // Symbolic kind rather than Alphabetic, and no label.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416660), StringDecoder2.GetString(1580416686), StringDecoder2.GetString(1580416672), StringDecoder2.GetString(1580416698), StringDecoder2.GetString(1580415308), StringDecoder2.GetString(1580415302), StringDecoder2.GetString(1580415894), StringDecoder2.GetString(1580415912), StringDecoder2.GetString(1580415906), StringDecoder2.GetString(1580415924), StringDecoder2.GetString(1580415566), StringDecoder2.GetString(1580403623), StringDecoder2.GetString(1580415552), StringDecoder2.GetString(1580415578), StringDecoder2.GetString(1580415596), StringDecoder2.GetString(1580415590), StringDecoder2.GetString(1580415608), StringDecoder2.GetString(1580415602), StringDecoder2.GetString(1580415492), StringDecoder2.GetString(1580415518), StringDecoder2.GetString(1580415504), StringDecoder2.GetString(1580415530), StringDecoder2.GetString(1580415548), StringDecoder2.GetString(1580415542), StringDecoder2.GetString(1580415688), StringDecoder2.GetString(1580415682) });
                                return obj;
                            }
                            // Second 'a' candidate.
                            if (a == StringDecoder2.GetString(1580412939))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580412939));
                                obj.SetFormatter(EntryKind2.Symbolic);
                                // The same 26 ids as the second length-11 'a' list, also with the
                                // Symbolic kind.
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580415148), StringDecoder2.GetString(1580415142), StringDecoder2.GetString(1580415160), StringDecoder2.GetString(1580415154), StringDecoder2.GetString(1580415812), StringDecoder2.GetString(1580415838), StringDecoder2.GetString(1580415824), StringDecoder2.GetString(1580415850), StringDecoder2.GetString(1580405010), StringDecoder2.GetString(1580415868), StringDecoder2.GetString(1580415862), StringDecoder2.GetString(1580415752), StringDecoder2.GetString(1580415746), StringDecoder2.GetString(1580415764), StringDecoder2.GetString(1580405028), StringDecoder2.GetString(1580415790), StringDecoder2.GetString(1580415776), StringDecoder2.GetString(1580415802), StringDecoder2.GetString(1580415948), StringDecoder2.GetString(1580415942), StringDecoder2.GetString(1580415960), StringDecoder2.GetString(1580415954), StringDecoder2.GetString(1580415972), StringDecoder2.GetString(1580415998), StringDecoder2.GetString(1580415984), StringDecoder2.GetString(1580415882) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 20 with 'l' at index 6: a 19-entry Fixed definition followed
                            // by an arity call.
                            if (a == StringDecoder2.GetString(1580456679))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580456679));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580406804), StringDecoder2.GetString(1580406820), StringDecoder2.GetString(1580406836), StringDecoder2.GetString(1580406980), StringDecoder2.GetString(1580406996), StringDecoder2.GetString(1580407012), StringDecoder2.GetString(1580407028), StringDecoder2.GetString(1580406916), StringDecoder2.GetString(1580406932), StringDecoder2.GetString(1580406948), StringDecoder2.GetString(1580406971), StringDecoder2.GetString(1580407630), StringDecoder2.GetString(1580407645), StringDecoder2.GetString(1580407632), StringDecoder2.GetString(1580407655), StringDecoder2.GetString(1580407674), StringDecoder2.GetString(1580407561), StringDecoder2.GetString(1580407580), StringDecoder2.GetString(1580407571) });
                                obj.SetArity(-9);
                                return obj;
                            }
                            break;
                        case 's':
                            // First 's' candidate: a 30-entry ')' list.
                            if (a == StringDecoder2.GetString(1580413426))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413426));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580406548), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580405982), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580405971), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580405988), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580406569), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406002), StringDecoder2.GetString(1580406111) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            // Second 's' candidate: a 30-entry unlabelled list.
                            if (a == StringDecoder2.GetString(1580413335))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413335));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405661), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405575), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580405592), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580405613), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580405654), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580405627), StringDecoder2.GetString(1580404956) });
                                return obj;
                            }
                            break;
                        case 'u':
                            // First 'u' candidate: a 33-entry ')' list.
                            if (a == StringDecoder2.GetString(1580413368))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413368));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580403641), StringDecoder2.GetString(1580403634), StringDecoder2.GetString(1580403271), StringDecoder2.GetString(1580403288), StringDecoder2.GetString(1580406583), StringDecoder2.GetString(1580403309), StringDecoder2.GetString(1580403302), StringDecoder2.GetString(1580406562), StringDecoder2.GetString(1580403212), StringDecoder2.GetString(1580403201), StringDecoder2.GetString(1580406041), StringDecoder2.GetString(1580403226), StringDecoder2.GetString(1580406728), StringDecoder2.GetString(1580403247), StringDecoder2.GetString(1580403232), StringDecoder2.GetString(1580403253), StringDecoder2.GetString(1580403406), StringDecoder2.GetString(1580403395), StringDecoder2.GetString(1580403412), StringDecoder2.GetString(1580403433), StringDecoder2.GetString(1580403426), StringDecoder2.GetString(1580403447), StringDecoder2.GetString(1580403336), StringDecoder2.GetString(1580403357), StringDecoder2.GetString(1580403371), StringDecoder2.GetString(1580403388), StringDecoder2.GetString(1580403377), StringDecoder2.GetString(1580406090), StringDecoder2.GetString(1580406111), StringDecoder2.GetString(1580406034), StringDecoder2.GetString(1580406117), StringDecoder2.GetString(1580406131), StringDecoder2.GetString(1580406020) });
                                obj.SetLabel(new string(new char[] { ')' }));
                                return obj;
                            }
                            // Second 'u' candidate: a 33-entry unlabelled list.
                            if (a == StringDecoder2.GetString(1580413021))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413021));
                                obj.SetFormatter(EntryKind2.Alphabetic);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580405054), StringDecoder2.GetString(1580405043), StringDecoder2.GetString(1580405188), StringDecoder2.GetString(1580405209), StringDecoder2.GetString(1580405692), StringDecoder2.GetString(1580405202), StringDecoder2.GetString(1580405223), StringDecoder2.GetString(1580405675), StringDecoder2.GetString(1580405133), StringDecoder2.GetString(1580405126), StringDecoder2.GetString(1580404894), StringDecoder2.GetString(1580405147), StringDecoder2.GetString(1580405681), StringDecoder2.GetString(1580405164), StringDecoder2.GetString(1580405153), StringDecoder2.GetString(1580405178), StringDecoder2.GetString(1580404815), StringDecoder2.GetString(1580404800), StringDecoder2.GetString(1580404821), StringDecoder2.GetString(1580404846), StringDecoder2.GetString(1580404835), StringDecoder2.GetString(1580404852), StringDecoder2.GetString(1580404745), StringDecoder2.GetString(1580404738), StringDecoder2.GetString(1580404776), StringDecoder2.GetString(1580404797), StringDecoder2.GetString(1580404790), StringDecoder2.GetString(1580404939), StringDecoder2.GetString(1580404956), StringDecoder2.GetString(1580404883), StringDecoder2.GetString(1580404970), StringDecoder2.GetString(1580404976), StringDecoder2.GetString(1580404869) });
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-19 keys are split on the ninth character, index 8.
            case 19:
                {
                    // Each bucket holds one candidate.
                    char c = a[8];
                    switch (c)
                    {
                        case 'a':
                            // Length 19 with 'a' at index 8: an Additive definition with the '、'
                            // label.
                            if (a == StringDecoder2.GetString(1580413181))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413181));
                                obj.SetFormatter(EntryKind2.Additive);
                                obj.SetLabel(new string(new char[] { '、' }));
                                obj.SetMinimum(0f);
                                obj.SetMinimum(9999f);
                                // 37 pairs from 9000 down to 0. The weight-0 text is the same id
                                // (1580431105) used by the length-21 'j' and length-15 'j' tables.
                                obj.AddOptions(new object[] { 9000, StringDecoder2.GetString(1580429762), 8000, StringDecoder2.GetString(1580429805), 7000, StringDecoder2.GetString(1580429820), 6000, StringDecoder2.GetString(1580429711), 5000, StringDecoder2.GetString(1580429726), 4000, StringDecoder2.GetString(1580429737), 3000, StringDecoder2.GetString(1580429752), 2000, StringDecoder2.GetString(1580429387), 1000, StringDecoder2.GetString(1580429402), 900, StringDecoder2.GetString(1580427827), 800, StringDecoder2.GetString(1580427970), 700, StringDecoder2.GetString(1580428013), 600, StringDecoder2.GetString(1580428028), 500, StringDecoder2.GetString(1580427919), 400, StringDecoder2.GetString(1580427934), 300, StringDecoder2.GetString(1580429413), 200, StringDecoder2.GetString(1580429428), 100, StringDecoder2.GetString(1580429319), 90, StringDecoder2.GetString(1580430542), 80, StringDecoder2.GetString(1580430553), 70, StringDecoder2.GetString(1580430568), 60, StringDecoder2.GetString(1580430587), 50, StringDecoder2.GetString(1580429334), 40, StringDecoder2.GetString(1580430485), 30, StringDecoder2.GetString(1580429345), 20, StringDecoder2.GetString(1580429360), 10, StringDecoder2.GetString(1580429507), 9, StringDecoder2.GetString(1580416000), 8, StringDecoder2.GetString(1580416012), 7, StringDecoder2.GetString(1580416120), 6, StringDecoder2.GetString(1580416100), 5, StringDecoder2.GetString(1580416080), 4, StringDecoder2.GetString(1580416092), 3, StringDecoder2.GetString(1580429522), 2, StringDecoder2.GetString(1580429542), 1, StringDecoder2.GetString(1580429562), 0, StringDecoder2.GetString(1580431105) });
                                return obj;
                            }
                            break;
                        case 'l':
                            // Length 19 with 'l' at index 8: a 26-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580412977))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580412977));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580408020), StringDecoder2.GetString(1580408040), StringDecoder2.GetString(1580408060), StringDecoder2.GetString(1580408048), StringDecoder2.GetString(1580407940), StringDecoder2.GetString(1580407960), StringDecoder2.GetString(1580407980), StringDecoder2.GetString(1580407968), StringDecoder2.GetString(1580407988), StringDecoder2.GetString(1580408648), StringDecoder2.GetString(1580408668), StringDecoder2.GetString(1580408656), StringDecoder2.GetString(1580408676), StringDecoder2.GetString(1580408696), StringDecoder2.GetString(1580408588), StringDecoder2.GetString(1580408576), StringDecoder2.GetString(1580408596), StringDecoder2.GetString(1580408616), StringDecoder2.GetString(1580408636), StringDecoder2.GetString(1580408624), StringDecoder2.GetString(1580408772), StringDecoder2.GetString(1580408792), StringDecoder2.GetString(1580408812), StringDecoder2.GetString(1580408800), StringDecoder2.GetString(1580408820), StringDecoder2.GetString(1580408712) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'u':
                            // Length 19 with 'u' at index 8: a 26-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580413147))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413147));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580408732), StringDecoder2.GetString(1580408720), StringDecoder2.GetString(1580408740), StringDecoder2.GetString(1580408760), StringDecoder2.GetString(1580408396), StringDecoder2.GetString(1580408384), StringDecoder2.GetString(1580408404), StringDecoder2.GetString(1580408424), StringDecoder2.GetString(1580408444), StringDecoder2.GetString(1580408432), StringDecoder2.GetString(1580408324), StringDecoder2.GetString(1580408344), StringDecoder2.GetString(1580408364), StringDecoder2.GetString(1580408352), StringDecoder2.GetString(1580408372), StringDecoder2.GetString(1580408520), StringDecoder2.GetString(1580408540), StringDecoder2.GetString(1580408528), StringDecoder2.GetString(1580408548), StringDecoder2.GetString(1580408568), StringDecoder2.GetString(1580408460), StringDecoder2.GetString(1580408448), StringDecoder2.GetString(1580408468), StringDecoder2.GetString(1580408488), StringDecoder2.GetString(1580408508), StringDecoder2.GetString(1580408496) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-25 keys are split on the first character, index 0; only 'c' and 'p' have
            // candidates.
            case 25:
                {
                    // Any other first character for a 25-character key reaches the fallback.
                    char c = a[0];
                    switch (c)
                    {
                        case 'c':
                            // Length 25 starting with 'c': a 14-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580413063))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413063));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580407108), StringDecoder2.GetString(1580407128), StringDecoder2.GetString(1580407148), StringDecoder2.GetString(1580407136), StringDecoder2.GetString(1580407156), StringDecoder2.GetString(1580407048), StringDecoder2.GetString(1580407068), StringDecoder2.GetString(1580407056), StringDecoder2.GetString(1580407076), StringDecoder2.GetString(1580407096), StringDecoder2.GetString(1580407244), StringDecoder2.GetString(1580407232), StringDecoder2.GetString(1580407252), StringDecoder2.GetString(1580407272) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'p':
                            // Length 25 starting with 'p': a 26-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580413095))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413095));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580427166), StringDecoder2.GetString(1580427154), StringDecoder2.GetString(1580427174), StringDecoder2.GetString(1580427194), StringDecoder2.GetString(1580426830), StringDecoder2.GetString(1580426818), StringDecoder2.GetString(1580426838), StringDecoder2.GetString(1580426858), StringDecoder2.GetString(1580426878), StringDecoder2.GetString(1580426866), StringDecoder2.GetString(1580426758), StringDecoder2.GetString(1580426778), StringDecoder2.GetString(1580426798), StringDecoder2.GetString(1580426786), StringDecoder2.GetString(1580426806), StringDecoder2.GetString(1580426954), StringDecoder2.GetString(1580426974), StringDecoder2.GetString(1580426962), StringDecoder2.GetString(1580426982), StringDecoder2.GetString(1580427002), StringDecoder2.GetString(1580426894), StringDecoder2.GetString(1580426882), StringDecoder2.GetString(1580426902), StringDecoder2.GetString(1580426922), StringDecoder2.GetString(1580426942), StringDecoder2.GetString(1580426930) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length-22 keys are split on the first character, index 0.
            case 22:
                {
                    // Two buckets, 'd' and 'f', each with one Fixed candidate.
                    char c = a[0];
                    switch (c)
                    {
                        case 'd':
                            // Length 22 starting with 'd': a ten-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580413796))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413796));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580407318), StringDecoder2.GetString(1580407338), StringDecoder2.GetString(1580407358), StringDecoder2.GetString(1580407346), StringDecoder2.GetString(1580407494), StringDecoder2.GetString(1580407514), StringDecoder2.GetString(1580407534), StringDecoder2.GetString(1580407522), StringDecoder2.GetString(1580407542), StringDecoder2.GetString(1580407434) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                        case 'f':
                            // Length 22 starting with 'f': a 20-entry Fixed definition.
                            if (a == StringDecoder2.GetString(1580413707))
                            {
                                ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413707));
                                obj.SetFormatter(EntryKind2.Fixed);
                                obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580407454), StringDecoder2.GetString(1580407442), StringDecoder2.GetString(1580407462), StringDecoder2.GetString(1580407482), StringDecoder2.GetString(1580426574), StringDecoder2.GetString(1580426562), StringDecoder2.GetString(1580426582), StringDecoder2.GetString(1580426602), StringDecoder2.GetString(1580426622), StringDecoder2.GetString(1580426610), StringDecoder2.GetString(1580426502), StringDecoder2.GetString(1580426522), StringDecoder2.GetString(1580426542), StringDecoder2.GetString(1580426530), StringDecoder2.GetString(1580426550), StringDecoder2.GetString(1580426698), StringDecoder2.GetString(1580426718), StringDecoder2.GetString(1580426706), StringDecoder2.GetString(1580426726), StringDecoder2.GetString(1580426746) });
                                obj.SetLabel(string.Empty);
                                return obj;
                            }
                            break;
                    }
                    break;
                }
            // Length 12 has a single known key, so no character test is needed before the
            // comparison.
            case 12:
                {
                    // Direct comparison. If it fails, break leads to the fallback.
                    if (a == StringDecoder2.GetString(1580411571))
                    {
                        ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580411571));
                        obj.SetFormatter(EntryKind2.Numeric);
                        obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580413516), StringDecoder2.GetString(1580413505), StringDecoder2.GetString(1580413530), StringDecoder2.GetString(1580413551), StringDecoder2.GetString(1580413536), StringDecoder2.GetString(1580413557), StringDecoder2.GetString(1580413454), StringDecoder2.GetString(1580413443), StringDecoder2.GetString(1580413460), StringDecoder2.GetString(1580413481) });
                        return obj;
                    }
                    break;
                }
            // Length 10 also has a single candidate.
            case 10:
                {
                    if (a == StringDecoder2.GetString(1580414408))
                    {
                        ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580414408));
                        obj.SetFormatter(EntryKind2.Numeric);
                        // Same ten ids as the length-7 'h' branch.
                        obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580416228), StringDecoder2.GetString(1580416249), StringDecoder2.GetString(1580416242), StringDecoder2.GetString(1580416135), StringDecoder2.GetString(1580416152), StringDecoder2.GetString(1580416173), StringDecoder2.GetString(1580416166), StringDecoder2.GetString(1580416187), StringDecoder2.GetString(1580416844), StringDecoder2.GetString(1580416833) });
                        return obj;
                    }
                    break;
                }
            // Length 24 has one candidate: a 14-entry Fixed definition.
            case 24:
                {
                    if (a == StringDecoder2.GetString(1580413767))
                    {
                        ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413767));
                        obj.SetFormatter(EntryKind2.Fixed);
                        obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580407292), StringDecoder2.GetString(1580407280), StringDecoder2.GetString(1580407172), StringDecoder2.GetString(1580407192), StringDecoder2.GetString(1580407212), StringDecoder2.GetString(1580407200), StringDecoder2.GetString(1580407220), StringDecoder2.GetString(1580406856), StringDecoder2.GetString(1580406876), StringDecoder2.GetString(1580406864), StringDecoder2.GetString(1580406884), StringDecoder2.GetString(1580406904), StringDecoder2.GetString(1580406796), StringDecoder2.GetString(1580406784) });
                        obj.SetLabel(string.Empty);
                        return obj;
                    }
                    break;
                }
            // Length 31, the longest length handled, has one candidate: a 14-entry Fixed
            // definition.
            case 31:
                {
                    if (a == StringDecoder2.GetString(1580413742))
                    {
                        ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413742));
                        obj.SetFormatter(EntryKind2.Fixed);
                        obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580425542), StringDecoder2.GetString(1580425562), StringDecoder2.GetString(1580425582), StringDecoder2.GetString(1580425570), StringDecoder2.GetString(1580425590), StringDecoder2.GetString(1580425482), StringDecoder2.GetString(1580425502), StringDecoder2.GetString(1580425490), StringDecoder2.GetString(1580425510), StringDecoder2.GetString(1580425530), StringDecoder2.GetString(1580425678), StringDecoder2.GetString(1580425666), StringDecoder2.GetString(1580425686), StringDecoder2.GetString(1580425706) });
                        obj.SetLabel(string.Empty);
                        return obj;
                    }
                    break;
                }
            // Length 29 has one candidate: a 13-entry Fixed definition.
            case 29:
                {
                    if (a == StringDecoder2.GetString(1580413892))
                    {
                        ParameterDefinition obj = new ParameterDefinition(StringDecoder2.GetString(1580413892));
                        obj.SetFormatter(EntryKind2.Fixed);
                        obj.AddUnescapedEntries(new string[] { StringDecoder2.GetString(1580425726), StringDecoder2.GetString(1580425714), StringDecoder2.GetString(1580425606), StringDecoder2.GetString(1580425626), StringDecoder2.GetString(1580425646), StringDecoder2.GetString(1580425634), StringDecoder2.GetString(1580425654), StringDecoder2.GetString(1580425290), StringDecoder2.GetString(1580425310), StringDecoder2.GetString(1580425298), StringDecoder2.GetString(1580425318), StringDecoder2.GetString(1580425338), StringDecoder2.GetString(1580425230) });
                        obj.SetLabel(string.Empty);
                        return obj;
                    }
                    break;
                }
        }
        // Every break in the switch leads here, whether the length was unhandled, the character
        // bucket was empty or no comparison matched. The key is replaced by the fallback id, which
        // the length-7 block matches, so an unknown key gets the same definition as null input.
        return Lookup(StringDecoder2.GetString(1580449328));
    }
}
