/*
 * Decodes escape sequences from a byte stream. TryWrite is entered after an escape byte (27) has
 * been read and collects the following characters into an operator string. Resolve maps that
 * string to a handler object and passes it with the stream to ReadAndDispatch: strings of four
 * characters or fewer, or with two or fewer letters, go through GetOrCreateHandler, while longer
 * strings are matched by prefix to specific handler types and unknown ones are recorded in
 * ProviderBase3.Names and as an InvalidValueException on the host. checkExist rewrites some
 * unmatched strings into a shorter form, and ResolveWeird dispatches each digits-plus-letter piece
 * of one prefix separately.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

internal sealed class RegexTokenDecoder : ProviderBase3
    {
        /// <summary>
        /// Decides in TryWrite whether a collected string that starts with '!' to '/' takes the
        /// repeat path; RunSelfCheck fixes which samples it must and must not match.
        /// </summary>
        private static readonly Regex MatchOperator = new Regex(StringTable5.Lookup(-844194580));
        /// <summary>
        /// Used only when repeat is false: a MoveToIgnore match narrows the handler key to the
        /// first character, and a later CurveCIgnore match, which wins if both match, makes it
        /// first plus last character.
        /// </summary>
        private static readonly Regex MoveToIgnore = new Regex( StringTable5.Lookup(-844194562));
        private static readonly Regex CurveCIgnore = new Regex(StringTable5.Lookup(-844194643));
        /// <summary>
        /// Tag reader that is given the stream after a repeat-path operator; built from Host by
        /// both constructors and replaceable through SetDecoder.
        /// </summary>
        private TagReader _decoder;

    public RegexTokenDecoder():base()
        {
            InitInternal();
        }

    public RegexTokenDecoder(ContextAccessor context):base(context)
        {
            InitInternal();
        }

    /// <summary>
    /// Shared by both constructors, so a decoder exists from construction until SetDecoder replaces
    /// it.
    /// </summary>
    private void InitInternal()
        {
            _decoder = new TagReader(Host);
        }

    public TagReader GetDecoder()
        {
            return _decoder;
        }

    public void SetDecoder (TagReader decoder)
        {
            _decoder = decoder;
        }

    /// <summary>
    /// Throws ArgumentException unless called with the escape byte 27 that was just read. pos
    /// records the position right after that byte so an escape pair can be rewound. Reaching the
    /// end returns true, and IOException and UnauthorizedAccessException are passed to ThrowError
    /// instead of escaping directly.
    /// </summary>
    public override bool TryWrite(int number, Stream input)
        {
            if (number != 27)
            {
                throw new ArgumentException(StringTable5.Lookup(-844194631));
            }
            long pos = input.Position;

            StringBuilder operatorString = new StringBuilder();

        try
        {
            number = input.ReadByte();
            operatorString.Append((char)number);

            // A byte from '0' to '~' is pushed back unless it is one of five listed characters,
            // which are resolved alone. '!' to '/' starts a longer string. A second 27 is rewound
            // and resolved. Any other byte, and end of stream (-1), returns without resolving.
            if ( number > '/' && number < 0x7F)
            {
                if (number != StringTable5.Lookup(-844882043)[0] && number != StringTable5.Lookup(-844198670)[0] && number != StringTable5.Lookup(-844677469)[0] && number != StringTable5.Lookup(-844758401)[0] && number != StringTable5.Lookup(-844758521)[0])
                {
                    // Seeking back one leaves this byte for the next reader, so only the escape is
                    // consumed.
                    input.Seek(input.Position - 1, SeekOrigin.Begin);
                    return true;
                }
            }
            else if (number > ' ' && number < '0')
            {
                bool opFound = false;
                // Stops at a byte from '@' to '^', at '-' right after a digit, at another escape
                // or at end of stream. For example the bytes '*', '5', 'A' give "*5A", and 'A'
                // ends the loop. The continue jumps to the do-while condition, which then exits.
                do
                {
                    //Read characters until next operator comes
                    number = input.ReadByte();
                    // At end of stream -1 is not appended, and the loop ends through its condition
                    // with whatever was collected.
                    if (number != -1) operatorString.Append((char)number);
                    if (number > '?' && number < '_')
                    {
                        opFound = true;
                        continue;
                    }
                    else if(number == '-' && operatorString.Length>1 && Char.IsDigit(operatorString[operatorString.Length - 2]))
                    {
                        // A '-' whose preceding character is a digit ends the string and stays in
                        // it as its last character.
                        opFound = true;
                        continue;
                    }
                    else if (number == 27)
                    {
                        // A new escape ends the string: it is removed from the string and the
                        // stream is moved back one so the next call reads it.
                        opFound = true;
                        operatorString.Remove(operatorString.Length - 1,1);
                        input.Seek(input.Position - 1, SeekOrigin.Begin);
                    }
                } while (!opFound && number != -1);
                // On a MatchOperator match the string goes through Resolve with repeat set and the
                // tag reader then continues from the current position; otherwise it falls through
                // to the non-repeat Resolve below.
                Match match = MatchOperator.Match(operatorString.ToString());
                if (match.Success)
                {
                    Resolve( operatorString.ToString(),input, true);
                    this._decoder.TryWrite(0, input);
                    return true;
                }
            }
            else if (number != 27)
            {
                // Bytes at or below space, bytes from 0x7F up and end of stream stay consumed, and
                // nothing is resolved.
                return true;
            }
            else
            {
                // Escape followed by escape: rewinding to pos puts the second 27 back, and the
                // one-character string holding it is resolved below.
                input.Seek(pos, SeekOrigin.Begin);
            }

        // Reached by the five listed single characters, by non-matching longer strings and by the
        // escape pair.
        Resolve(operatorString.ToString(),input,false);

        }
        catch (IOException e)
        {
            ThrowError(e);
        }
        catch (UnauthorizedAccessException ex)
        {
            ThrowError(ex);
        }

            return true;
        }

    /// <summary>
    /// Returns ReadAndDispatch's result for the chosen handler, or 0 when no handler is chosen or
    /// ResolveWeird takes over. operatorSubString is the lookup key for short strings and the name
    /// recorded for unknown ones.
    /// </summary>
    private int Resolve(string s, Stream input, bool repeat)
        {
            IByteBuffer opt;
            string operatorSubString = s.Substring(0, 1);
            if (s.Length > 1)
            {

                if(repeat) 
                {
                    // With repeat set the key is first plus last character, e.g. "*5A" gives "*A".
                    operatorSubString = s.Substring(0, 1) + s.Substring(s.Length - 1);
                }
                else
                {
                    // Otherwise the key is first two plus last character, e.g. "*r3A" gives "*rA";
                    // a string ending in a digit, which happens only when reading stopped at end
                    // of stream or at an escape, is kept whole.
                    operatorSubString = s.Substring(0, 2) + s.Substring(s.Length - 1);
                    if (Char.IsDigit(operatorSubString[operatorSubString.Length-1]))
                    {
                        operatorSubString = s;
                    }

                    Match match = MoveToIgnore.Match(s);
                    if (match.Success)
                    {
                        operatorSubString = s.Substring(0, 1);
                    }
                    match = CurveCIgnore.Match(s);
                    if(match.Success)
                    {
                        operatorSubString = s.Substring(0, 1) + s.Substring(s.Length - 1);
                    }

                }
            }
            
            opt = null;
            // Strings longer than four characters with more than two letters are matched by
            // prefix; those with two or fewer letters still use the computed key.
            if (s.Length > 4)
            {
                if (HasCompleteOperatorString(s))
                {
                // The first matching StartsWith wins, so prefix order matters, and some branches
                // then look at the last character to pick the handler type.
                if (s.StartsWith(StringTable5.Lookup(-844198570)))
                {
                    opt = new ChangeSet();
                }
                else if (s.StartsWith( StringTable5.Lookup(-844201410)) || s.StartsWith(StringTable5.Lookup(-844201275)))
                {
                    opt = new TextAttributeSet();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844198372)))
                {
                    opt = new wsh();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844201627)))
                {
                    opt = new hbc();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844201672)))
                {
                    // With this prefix, a string ending in upper-case 'X' is split by ResolveWeird
                    // instead of being dispatched whole.
                    char charEnd = s[s.Length-1];
                    if (charEnd == 'X')
                    {
                        ResolveWeird(s);
                        return 0;
                    }
                        opt = new bzs();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844201926)))
                {
                    opt = new ProfileSpec();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844198338)))
                {
                    opt = new SpanTag();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844198192)))
                {
                    opt = new zbi();
                }
                else if (s.StartsWith(StringTable5.Lookup(-844201634)))
                {
                    // A PageNumberSpec.NumberPattern match selects PageNumberSpec with true,
                    // otherwise pki.
                    if (PageNumberSpec.NumberPattern.Match(s).Success)
                    {
                        opt = new PageNumberSpec(true);
                    }
                    else
                    {
                    opt = new pki();
                }
                }
                else if(s.StartsWith(StringTable5.Lookup(-844199990)))
                {
                    // Letters after 'I' except 'S', e.g. 'J' or 'T', give yno; 'S' and characters
                    // up to 'I', e.g. 'H', give PaletteEntry3.
                    char value=s[s.Length-1];
                    if (value > 'I' && value != 'S')
                    {
                        opt = new yno();
                    }
                    else
                    {
                        opt = new PaletteEntry3();
                    }
                }
                else if(s.StartsWith(StringTable5.Lookup(-844200190)))
                {           		             
					// Q, G or W give PrintCommand, H, V, A, B or P give wsi, and any other last
					// character, lower case included, gives abdl.
					char c=s[s.Length-1];
					if(c=='Q' || c=='G' || c=='W')
					{
						opt=new PrintCommand();
					}
					else if(c=='H' || c=='V' || c=='A' || c=='B' || c=='P')
					{
						opt=new wsi();
}
					else
					{
						opt=new abdl();
					}
                }
				else
					{
							// No prefix matched: checkExist may rewrite the string, which is then
							// resolved again with the same repeat flag. Otherwise the key is
							// recorded in ProviderBase3.Names, an InvalidValueException is added
							// to the host's list, and opt stays null so 0 is returned.
							string existing = checkExist(s);
							if (existing != null)
                        {
							    return Resolve(existing, input, repeat);
                        }
							ProviderBase3.Names.Add(operatorSubString);
                            Host.cjpf().__nd3d79b132358db183f85e6a5().Add(new InvalidValueException(operatorSubString));
                    }

            }
            else
                {
                    // Two or fewer letters: the handler comes from GetOrCreateHandler keyed by the
                    // computed substring.
                    opt = GetOrCreateHandler(operatorSubString);
                }

            }        
            else if(s.Equals(StringTable5.Lookup(-844194453)))
            {
                // A string of four or fewer characters equal to this fixed value maps straight to
                // PageNumberSpec with true.
                opt = new PageNumberSpec(true);
            }
            else
            {
                // This key is swapped for another before lookup, so it resolves through that key's
                // handler.
                if (operatorSubString.Equals(StringTable5.Lookup(-844194448)))
                {
                    operatorSubString =  StringTable5.Lookup(-844201863);
                }
                opt = GetOrCreateHandler(operatorSubString);
            }
            if (opt == null)
            {
                return 0;
            }
            return ReadAndDispatch(opt, s, input);
        }

        /// <summary>
        /// Counts letters anywhere in s: "a1b2c" has three and returns true, "a12c" has two and
        /// returns false.
        /// </summary>
        private static bool HasCompleteOperatorString(string s)
        {
            int letterCounter = 0;
            foreach (char ch in s.ToCharArray())
            {
                if (Char.IsLetter(ch))
                    ++letterCounter;
            }

            return letterCounter > 2;
        }

        /// <summary>
        /// Returns a rewritten string only when s has three or four letters and its second and
        /// third letters are equal ignoring case; a fifth letter returns null at once. Resolve
        /// calls it only after HasCompleteOperatorString, so both slots are filled. Example:
        /// "ab3b4B" stores 'b' and 'b'; LastIndexOf('b') is 3 and the rest length is 6-2=4, so one
        /// character "4" is taken from index 4, giving "ab"+"4"+"b" = "ab4b".
        /// </summary>
        private static string checkExist(string s)
        {
            int right = 0;
            char[] maxCharacter = new char[2];
            right = 0;
            foreach (char ch in s.ToCharArray())
            {
                if (Char.IsLetter(ch))
                {

                    // right counts the letters seen so far: the first is skipped, the second and
                    // third fill the two slots, and the fourth is only counted.
                    if (right > 0 && right < 3)
                    {
                        maxCharacter[right - 1] = ch;
                    }
                    else if (right > 3)
                    {
                        return null;
                    }
                    right++;
                }
            }
                if (Char.ToLower(maxCharacter[0]) == Char.ToLower(maxCharacter[1]))
                {
                    StringBuilder sb = new StringBuilder(s.Substring(0, 2));
                    int beginPos = s.LastIndexOf(maxCharacter[0]);
                    int restLenth = s.Length - 2;
                    // The piece runs from after the last case-sensitive occurrence of the second
                    // letter up to, but not including, the final character; Math.Max keeps its
                    // length from going negative.
                    string lastpart = s.Substring(beginPos + 1, Math.Max(0, restLenth - beginPos));
                    sb.Append(lastpart);
                    sb.Append(maxCharacter[1]);
                    return sb.ToString();
                }
                return null;
                }


        /// <summary>
        /// Drops the first two characters, then rebuilds each digits-plus-letter piece as the
        /// looked-up prefix plus digits plus letter. x or X goes to rwh, y or Y to uzq, s or S to
        /// kch, and other letters are dropped; each piece is dispatched with a null stream.
        /// Example: a remainder "10x20Y" sends prefix+"10x" to rwh and prefix+"20Y" to uzq.
        /// </summary>
        private void ResolveWeird(string s)
        {
            s = s.Substring(2);
            IByteBuffer opt;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in s.ToCharArray())
            {
                if (Char.IsLetter(ch)) {
                    String s2 = StringTable5.Lookup(-844201672)+sb.ToString() + ch.ToString();
                    opt = null;
                    if (ch == 'x' || ch == 'X'){
                        opt = new rwh();
                    }else if (ch == 'y' || ch == 'Y'){
                        opt = new uzq();
                    }else if (ch == 's' || ch == 'S'){
                        opt = new kch();
                    }
                    if (opt != null){
                        ReadAndDispatch(opt, s2, null);
                    }
                    // Digits are reset after every letter, matched or not, so each piece carries
                    // only the digits since the previous letter; characters that are neither
                    // letter nor digit are skipped.
                    sb = new StringBuilder();
                }else if(Char.IsDigit(ch)){
                    sb.Append(ch);
                }                
            }
        }


    /// <summary>
    /// Fills edjr with one entry per key string, pairing it with a handler type; several of these
    /// types are also built directly by Resolve's prefix branches.
    /// </summary>
    internal override void Initialize()
        {
        edjr.Add(StringTable5.Lookup(-844200962), typeof(CountTag));
        edjr.Add(StringTable5.Lookup(-844201016), typeof(IndexToken));
        edjr.Add(StringTable5.Lookup(-844200989), typeof(usy));
        edjr.Add(StringTable5.Lookup(-844201079), typeof(lhz));
        edjr.Add(StringTable5.Lookup(-844201052), typeof(uix));
        edjr.Add(StringTable5.Lookup(-844198670), typeof(ViewportChangeRule));
        edjr.Add(StringTable5.Lookup(-844198662), typeof(qqt));
        edjr.Add(StringTable5.Lookup(-844198763), typeof(PageIndexItem));
        edjr.Add(StringTable5.Lookup(-844198752), typeof(miq));
        edjr.Add(StringTable5.Lookup(-844198725), typeof(IndentControlWord));
        edjr.Add(StringTable5.Lookup(-844198570), typeof(ChangeSet));
        edjr.Add(StringTable5.Lookup(-844198550), typeof(NumberedToken2));
        edjr.Add(StringTable5.Lookup(-844198651), typeof(NumericAttribute));
        edjr.Add(StringTable5.Lookup(-844198640), typeof(ToggleSetting));
        edjr.Add(StringTable5.Lookup(-844198440), typeof(PageNumberSpec));
        edjr.Add(StringTable5.Lookup(-844198413), typeof(yps));
        edjr.Add(StringTable5.Lookup(-844198514), typeof(CodedValue));
        edjr.Add(StringTable5.Lookup(-844198503), typeof(OrderTag));
        edjr.Add(StringTable5.Lookup(-844198476), typeof(FloatValue));
        edjr.Add(StringTable5.Lookup(-844201573), typeof(NumberedToken));
        edjr.Add(StringTable5.Lookup(-844201546), typeof(mns));
        edjr.Add(StringTable5.Lookup(-844201407), typeof(SpacingControlWord));
        edjr.Add(StringTable5.Lookup(-844201380), typeof(IndexedOperand));
        edjr.Add(StringTable5.Lookup(-844201353), typeof(iqh));
        edjr.Add(StringTable5.Lookup(-844201347), typeof(sjg));
        edjr.Add(StringTable5.Lookup(-844201464), typeof(IntegerSetting2));
        edjr.Add(StringTable5.Lookup(-844201437), typeof(aagb));
        edjr.Add(StringTable5.Lookup(-845074234), typeof(TextAttributeSet));
        edjr.Add(StringTable5.Lookup(-844201268), typeof(FloatSetting));
        edjr.Add(StringTable5.Lookup(-844201241), typeof(SizeValue));
        edjr.Add(StringTable5.Lookup(-844201230), typeof(FontSizeStyle));
        edjr.Add(StringTable5.Lookup(-844758401), typeof(gnl));
        edjr.Add(StringTable5.Lookup(-844758521), typeof(tay));
        edjr.Add(StringTable5.Lookup(-844201331), typeof(IndexedOperator));
        edjr.Add(StringTable5.Lookup(-844201318), typeof(FlagOption));
        edjr.Add(StringTable5.Lookup(-844201312), typeof(IntegerSetting3));
        edjr.Add(StringTable5.Lookup(-844201285), typeof(pqd));
        edjr.Add(StringTable5.Lookup(-844201130), typeof(LevelOption2));
        edjr.Add(StringTable5.Lookup(-844201119), typeof(rao));
        edjr.Add(StringTable5.Lookup(-844201092), typeof(IndexOperand2));
        edjr.Add(StringTable5.Lookup(-844201193), typeof(gnk));
        edjr.Add(StringTable5.Lookup(-844201182), typeof(wsg));
        edjr.Add(StringTable5.Lookup(-844201155), typeof(flg));
        edjr.Add(StringTable5.Lookup(-844198321), typeof(ColorTableWriter2));
        edjr.Add(StringTable5.Lookup(-844198310), typeof(FloatEntry));
        edjr.Add(StringTable5.Lookup(-844198283), typeof(HorizontalOffsetSetting));
        edjr.Add(StringTable5.Lookup(-844198400), typeof(FlagSetting));
        edjr.Add(StringTable5.Lookup(-844198378), typeof(whg));
        edjr.Add(StringTable5.Lookup(-844198372), typeof(wsh));
        edjr.Add(StringTable5.Lookup(-844198365), typeof(ImageHeightSetting));
        edjr.Add(StringTable5.Lookup(-844198338), typeof(SpanTag));
        edjr.Add(StringTable5.Lookup(-844198192), typeof(zbi));
        edjr.Add(StringTable5.Lookup(-844198203), typeof(PaletteIndexSetting));
        edjr.Add(StringTable5.Lookup(-844198169), typeof(nog));
        edjr.Add(StringTable5.Lookup(-844198158), typeof(ColorControlWord));
        edjr.Add(StringTable5.Lookup(-844198259), typeof(jnd));
        edjr.Add(StringTable5.Lookup(-844198248), typeof(ImageHeaderWriter));
        edjr.Add(StringTable5.Lookup(-844198221), typeof(dwc));
        edjr.Add(StringTable5.Lookup(-844198066), typeof(NumericCharacterReference));
        edjr.Add(StringTable5.Lookup(-844199990), typeof(yno));
        edjr.Add(StringTable5.Lookup(-844198811), typeof(StepHandler));
        edjr.Add(StringTable5.Lookup(-844198800), typeof(eyu));
        edjr.Add(StringTable5.Lookup(-844198901), typeof(aagj));
        edjr.Add(StringTable5.Lookup(-844198874), typeof(hnu));
        edjr.Add(StringTable5.Lookup(-844198863), typeof(hpf));
        edjr.Add(StringTable5.Lookup(-844198708), typeof(ModeSetting));
        edjr.Add(StringTable5.Lookup(-844198681), typeof(qav));
        edjr.Add(StringTable5.Lookup(-844200190), typeof(PrintCommand));
        edjr.Add(StringTable5.Lookup(-844200127), typeof(qwg));
        edjr.Add(StringTable5.Lookup(-844200100), typeof(mnu));
        edjr.Add(StringTable5.Lookup(-844200073), typeof(sjf));
        edjr.Add(StringTable5.Lookup(-844200183), typeof(fgt));
        edjr.Add(StringTable5.Lookup(-844200156), typeof(ClampedValueOperand));
        edjr.Add(StringTable5.Lookup(-844201634), typeof(pki));
        edjr.Add(StringTable5.Lookup(-844201627), typeof(hbc));
        edjr.Add(StringTable5.Lookup(-844677469), typeof(NullNode));
        edjr.Add(StringTable5.Lookup(-844201620), typeof(zmg));
        edjr.Add(StringTable5.Lookup(-844201721), typeof(LevelSetting2));
        edjr.Add(StringTable5.Lookup(-844201710), typeof(due));
        edjr.Add(StringTable5.Lookup(-844201683), typeof(njd));
        edjr.Add(StringTable5.Lookup(-844201521), typeof(kch));
        edjr.Add(StringTable5.Lookup(-844201510), typeof(VerticalPositionSetting));
        edjr.Add(StringTable5.Lookup(-844201483), typeof(SignedFloatSetting));
        edjr.Add(StringTable5.Lookup(-844201600), typeof(pja));
        edjr.Add(StringTable5.Lookup(-844198028), typeof(dew));
        edjr.Add(StringTable5.Lookup(-844198095), typeof(BoundedFloatSetting));
        edjr.Add(StringTable5.Lookup(-844198143), typeof(pnc));
        edjr.Add(StringTable5.Lookup(-844198119), typeof(zml));
        edjr.Add(StringTable5.Lookup(-844197943), typeof(kus));
        edjr.Add(StringTable5.Lookup(-844197916), typeof(dzr));
        edjr.Add(StringTable5.Lookup(-844197903), typeof(FloatTag));
        edjr.Add(StringTable5.Lookup(-844198055), typeof(BooleanOperand));
        edjr.Add(StringTable5.Lookup(-844882043), typeof(EndTag));
        edjr.Add(StringTable5.Lookup(-844200129), typeof(ItemReference));
        edjr.Add(StringTable5.Lookup(-844199983), typeof(FloatSetting2));
        edjr.Add(StringTable5.Lookup(-844200057), typeof(yaz));
        edjr.Add(StringTable5.Lookup(-844199956), typeof(FloatParameter));
        edjr.Add(StringTable5.Lookup(-844200046), typeof(tsp));
        edjr.Add(StringTable5.Lookup(-844200019), typeof(SequenceMarker));
        edjr.Add(StringTable5.Lookup(-844200008), typeof(IndexedRecord));
        edjr.Add(StringTable5.Lookup(-844201901), typeof(pjb));
        edjr.Add(StringTable5.Lookup(-844201874), typeof(mjk));
        edjr.Add(StringTable5.Lookup(-844201863), typeof(IndexedToken));
        edjr.Add(StringTable5.Lookup(-844201964), typeof(jzl));
        edjr.Add(StringTable5.Lookup(-844201937), typeof(abge));
        edjr.Add(StringTable5.Lookup(-844201926), typeof(ProfileSpec));
        edjr.Add(StringTable5.Lookup(-844201791), typeof(tl));
        edjr.Add(StringTable5.Lookup(-844201764), typeof(aapi));
        edjr.Add(StringTable5.Lookup(-844201737), typeof(IndexCommand));
        edjr.Add(StringTable5.Lookup(-844201854), typeof(zqw));
        edjr.Add(StringTable5.Lookup(-844201827), typeof(qqs));
        edjr.Add(StringTable5.Lookup(-844201816), typeof(IntegerOperand));
        edjr.Add(StringTable5.Lookup(-844201661), typeof(IndexOperand));
        edjr.Add(StringTable5.Lookup(-844201025), typeof(rwh));
        edjr.Add(StringTable5.Lookup(-844198838), typeof(uzq));
        }

/// <summary>
/// Checks MatchOperator against five fixed samples: the first two must match and the last three
/// must not, otherwise a SystemException is thrown; args is not read.
/// </summary>
[STAThread]
        public static void RunSelfCheck(String [] args)
        {
            Match match = MatchOperator.Match(StringTable5.Lookup(-844194554));
            if(!match.Success)
            {
                throw new SystemException(StringTable5.Lookup(-844194548));
            }
            match = MatchOperator.Match(StringTable5.Lookup(-844194355));
            if(!match.Success)
            {
                throw new SystemException(StringTable5.Lookup(-844194349));
            }
            match = MatchOperator.Match(StringTable5.Lookup(-844194412));
            if(match.Success)
            {
                throw new SystemException(StringTable5.Lookup(-844194406));

            }
            match = MatchOperator.Match(StringTable5.Lookup(-844194209));
            if(match.Success)
            {
                throw new SystemException(StringTable5.Lookup(-844194203));
            }
            match = MatchOperator.Match(StringTable5.Lookup(-844194278));
            if(match.Success)
            {
                throw new SystemException(StringTable5.Lookup(-844194272));

            }

        }

    }
