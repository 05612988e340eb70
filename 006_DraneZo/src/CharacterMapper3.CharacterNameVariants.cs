internal sealed partial class CharacterMapper3
{
	/// <summary>
	/// Maps a character and a variant index to a name through two nested switches. The outer switch
	/// picks the character, the inner switch picks the variant, and the matching branch returns
	/// what StringDecoder2.GetString gives for that branch's fixed integer key. Variants count from
	/// 0 with no gaps, so a character with n cases accepts 0 to n-1. Any other variant, including a
	/// negative one, returns the empty string. A character with no case of its own goes to
	/// MapCharacter, which receives only the character, so there the variant has no effect.
	/// </summary>
	public static string GetCharacterName(char character, int variant)
	{
		// This empty string is the fallback for every inner switch, since none of them has a
		// default branch. When variant matches no case, name is never reassigned and this value is
		// what comes back. Example: GetCharacterName(' ', 2) matches neither 0 nor 1 and returns
		// string.Empty. Exactly one GetString call happens when a variant matches, and none when
		// it does not.
		string name = string.Empty;
		// C# does not allow duplicate case labels, so each character reaches exactly one branch
		// and the order of the cases does not change any result. A new character can therefore be
		// inserted anywhere before default. Every case ends in its own return, so control never
		// runs from one case into the next.
		switch (character)
		{
		// The ordinary space is its own case, separate from the no-break space further down. A
		// name change for one of them does not reach the other.
		case ' ':
			// Each inner switch is keyed only by variant and has no default branch, so an unlisted
			// variant falls out of the switch with name unchanged.
			switch (variant)
			{
			// The integer is passed to StringDecoder2.GetString as an opaque key, and nothing in
			// this method relates one key to another. Editing a key changes only this
			// character-variant pair, unless the same key also appears in another branch. Several
			// keys do, and the cases where they are reused point this out.
			case 0: name = StringDecoder2.GetString(1580719199); break;
			case 1: name = StringDecoder2.GetString(1580535622); break;
			}
			// The method returns from inside the case rather than using break. This way no later
			// code can overwrite name; the inner break statements only leave the inner switch.
			return name;
		// The vertical bar has two variants. As with every two-variant case here, asking for
		// variant 2 or higher returns the empty string, not the last name in the list.
		case '|':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580672223); break;
			case 1: name = StringDecoder2.GetString(1580534964); break;
			}
			return name;
		// U+00A0 (no-break space) is written as an escape so it cannot be mistaken for the
		// ordinary space in the first case. The two characters compare as different char values
		// and use unrelated keys.
		case '\u00A0':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534937); break;
			case 1: name = StringDecoder2.GetString(1580534959); break;
			}
			return name;
		// U+00AD (soft hyphen) is usually invisible when displayed, which is why the label is
		// written as an escape. It still has two variants like its neighbours.
		case '\u00AD':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535038); break;
			case 1: name = StringDecoder2.GetString(1580534926); break;
			}
			return name;
		// Macron, micro sign and middle dot are Latin-1 characters, each with two variants. In all
		// three, variant 0 and variant 1 use different keys.
		case '¯':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580566237); break;
			case 1: name = StringDecoder2.GetString(1580535022); break;
			}
			return name;
		case 'µ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580564892); break;
			case 1: name = StringDecoder2.GetString(1580534996); break;
			}
			return name;
		// Example: GetCharacterName('·', 1) passes key 1580566521, while variant 0 of the same
		// character passes 1580534977. The two variants of one character are not required to use
		// neighbouring keys.
		case '·':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534977); break;
			case 1: name = StringDecoder2.GetString(1580566521); break;
			}
			return name;
		// The Latin Extended-A letters from here to the long s come as upper- and lowercase pairs,
		// and each form is a case of its own. A name change for one form does not carry over to
		// the other.
		case 'Ċ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534845); break;
			case 1: name = StringDecoder2.GetString(1580534838); break;
			}
			return name;
		case 'ċ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534809); break;
			case 1: name = StringDecoder2.GetString(1580534802); break;
			}
			return name;
		// Example: GetCharacterName('Đ', 1) calls GetString(1580534794), while
		// GetCharacterName('đ', 1) calls GetString(1580534881). Case folding plays no part in the
		// lookup; the char value alone chooses the branch.
		case 'Đ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534903); break;
			case 1: name = StringDecoder2.GetString(1580534794); break;
			}
			return name;
		case 'đ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534866); break;
			case 1: name = StringDecoder2.GetString(1580534881); break;
			}
			return name;
		case 'Ė':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580534862); break;
			case 1: name = StringDecoder2.GetString(1580534851); break;
			}
			return name;
		case 'ė':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535210); break;
			case 1: name = StringDecoder2.GetString(1580535231); break;
			}
			return name;
		case 'Ġ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535174); break;
			case 1: name = StringDecoder2.GetString(1580535195); break;
			}
			return name;
		case 'ġ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535266); break;
			case 1: name = StringDecoder2.GetString(1580535287); break;
			}
			return name;
		case 'Ģ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535232); break;
			case 1: name = StringDecoder2.GetString(1580535249); break;
			}
			return name;
		case 'ģ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535078); break;
			case 1: name = StringDecoder2.GetString(1580535095); break;
			}
			return name;
		case 'İ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535042); break;
			case 1: name = StringDecoder2.GetString(1580535063); break;
			}
			return name;
		case 'Ķ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535136); break;
			case 1: name = StringDecoder2.GetString(1580535153); break;
			}
			return name;
		case 'ķ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580535110); break;
			case 1: name = StringDecoder2.GetString(1580535127); break;
			}
			return name;
		case 'Ļ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532388); break;
			case 1: name = StringDecoder2.GetString(1580532405); break;
			}
			return name;
		case 'ļ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532362); break;
			case 1: name = StringDecoder2.GetString(1580532379); break;
			}
			return name;
		case 'Ŀ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532454); break;
			case 1: name = StringDecoder2.GetString(1580532475); break;
			}
			return name;
		case 'ŀ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532418); break;
			case 1: name = StringDecoder2.GetString(1580532439); break;
			}
			return name;
		case 'Ņ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532256); break;
			case 1: name = StringDecoder2.GetString(1580532273); break;
			}
			return name;
		case 'ņ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532230); break;
			case 1: name = StringDecoder2.GetString(1580532247); break;
			}
			return name;
		// The n preceded by apostrophe is a single precomposed char, so it matches this case
		// directly. A separate apostrophe followed by n would be two chars and two separate
		// lookups.
		case 'ŉ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532330); break;
			case 1: name = StringDecoder2.GetString(1580532340); break;
			}
			return name;
		case 'Ő':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532302); break;
			case 1: name = StringDecoder2.GetString(1580532318); break;
			}
			return name;
		case 'ő':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532626); break;
			case 1: name = StringDecoder2.GetString(1580532642); break;
			}
			return name;
		case 'Ŗ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532720); break;
			case 1: name = StringDecoder2.GetString(1580532609); break;
			}
			return name;
		case 'ŗ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532694); break;
			case 1: name = StringDecoder2.GetString(1580532711); break;
			}
			return name;
		case 'Ţ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532532); break;
			case 1: name = StringDecoder2.GetString(1580532677); break;
			}
			return name;
		case 'ţ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532506); break;
			case 1: name = StringDecoder2.GetString(1580532523); break;
			}
			return name;
		case 'Ű':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532606); break;
			case 1: name = StringDecoder2.GetString(1580532494); break;
			}
			return name;
		case 'ű':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532546); break;
			case 1: name = StringDecoder2.GetString(1580532562); break;
			}
			return name;
		// Z with dot above closes the Latin Extended-A pairs before the long s, which has only a
		// lowercase form and so only one case.
		case 'Ż':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531902); break;
			case 1: name = StringDecoder2.GetString(1580531891); break;
			}
			return name;
		case 'ż':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531866); break;
			case 1: name = StringDecoder2.GetString(1580531887); break;
			}
			return name;
		// The long s has two variants and no uppercase partner among the cases.
		case 'ſ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531954); break;
			case 1: name = StringDecoder2.GetString(1580531846); break;
			}
			return name;
		// These two Latin Extended-B letters are the only ones from that block here. Other letters
		// from the block reach MapCharacter.
		case 'Ǿ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531927); break;
			case 1: name = StringDecoder2.GetString(1580531937); break;
			}
			return name;
		case 'ǿ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531768); break;
			case 1: name = StringDecoder2.GetString(1580531914); break;
			}
			return name;
		// These two modifier letters look like apostrophes and quotes, but they are separate code
		// points with their own cases. The typographic single quote further down is a different
		// char and takes its own branch.
		case 'ʼ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531740); break;
			case 1: name = StringDecoder2.GetString(1580531756); break;
			}
			return name;
		case 'ʽ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531815); break;
			case 1: name = StringDecoder2.GetString(1580531831); break;
			}
			return name;
		// The small tilde here is a spacing character, distinct from the combining tilde a few
		// cases below. Each has its own branch and its own keys.
		case '˜':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531794); break;
			case 1: name = StringDecoder2.GetString(1580566217); break;
			}
			return name;
		// This label and the next four hold a lone combining mark. In an editor the mark may draw
		// on top of the quote, but matching uses the code point only. Each of these combining
		// marks has two variants.
		case '̀':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531789); break;
			case 1: name = StringDecoder2.GetString(1580531778); break;
			}
			return name;
		case '́':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532140); break;
			case 1: name = StringDecoder2.GetString(1580532157); break;
			}
			return name;
		case '̃':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532111); break;
			case 1: name = StringDecoder2.GetString(1580532124); break;
			}
			return name;
		case '̉':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532205); break;
			case 1: name = StringDecoder2.GetString(1580532217); break;
			}
			return name;
		// The combining dot below is the last combining diacritic with a case. Combining marks
		// without a label, such as others in the same block, go to MapCharacter.
		case '̣':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532022); break;
			case 1: name = StringDecoder2.GetString(1580532160); break;
			}
			return name;
		// The Greek characters here are a spacing accent, the final sigma and four symbol variants
		// of letters. The ordinary forms of those letters, such as the non-final sigma, have no
		// case and go to MapCharacter.
		case '΅':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580531999); break;
			case 1: name = StringDecoder2.GetString(1580532010); break;
			}
			return name;
		// The final sigma is a separate code point from the ordinary small sigma. Only the final
		// form is handled in this switch.
		case 'ς':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580593675); break;
			case 1: name = StringDecoder2.GetString(1580531980); break;
			}
			return name;
		case 'ϑ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580594160); break;
			case 1: name = StringDecoder2.GetString(1580533427); break;
			}
			return name;
		case 'ϒ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596720); break;
			case 1: name = StringDecoder2.GetString(1580532068); break;
			}
			return name;
		case 'ϕ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596558); break;
			case 1: name = StringDecoder2.GetString(1580533412); break;
			}
			return name;
		case 'ϖ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596533); break;
			case 1: name = StringDecoder2.GetString(1580532056); break;
			}
			return name;
		case 'Ё':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533381); break;
			case 1: name = StringDecoder2.GetString(1580533396); break;
			}
			return name;
		case 'Ђ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533483); break;
			case 1: name = StringDecoder2.GetString(1580533493); break;
			}
			return name;
		case 'Ѓ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533449); break;
			case 1: name = StringDecoder2.GetString(1580533467); break;
			}
			return name;
		case 'Є':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533289); break;
			case 1: name = StringDecoder2.GetString(1580533305); break;
			}
			return name;
		case 'Ѕ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533263); break;
			case 1: name = StringDecoder2.GetString(1580533273); break;
			}
			return name;
		case 'І':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533359); break;
			case 1: name = StringDecoder2.GetString(1580533375); break;
			}
			return name;
		case 'Ї':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533324); break;
			case 1: name = StringDecoder2.GetString(1580533343); break;
			}
			return name;
		case 'Ј':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533677); break;
			case 1: name = StringDecoder2.GetString(1580533692); break;
			}
			return name;
		case 'Љ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533747); break;
			case 1: name = StringDecoder2.GetString(1580533661); break;
			}
			return name;
		case 'Њ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533713); break;
			case 1: name = StringDecoder2.GetString(1580533731); break;
			}
			return name;
		case 'Ћ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533556); break;
			case 1: name = StringDecoder2.GetString(1580533697); break;
			}
			return name;
		case 'Ќ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533530); break;
			case 1: name = StringDecoder2.GetString(1580533540); break;
			}
			return name;
		// The short U and Dzhe end the first uppercase run. The basic uppercase alphabet follows
		// from А.
		case 'Ў':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533631); break;
			case 1: name = StringDecoder2.GetString(1580533514); break;
			}
			return name;
		case 'Џ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533570); break;
			case 1: name = StringDecoder2.GetString(1580533615); break;
			}
			return name;
		// Cyrillic А, В, Е, К, М, Н, О, Р, С, Т and Х look like Latin letters, but they are
		// different chars. Only the Cyrillic ones have cases here; Latin A, B, E and the rest go
		// to MapCharacter. Text that mixes the two scripts can therefore get names from both
		// paths.
		case 'А':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532898); break;
			case 1: name = StringDecoder2.GetString(1580532914); break;
			}
			return name;
		case 'Б':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532867); break;
			case 1: name = StringDecoder2.GetString(1580532882); break;
			}
			return name;
		case 'В':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546048); break;
			case 1: name = StringDecoder2.GetString(1580546067); break;
			}
			return name;
		case 'Г':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532960); break;
			case 1: name = StringDecoder2.GetString(1580532979); break;
			}
			return name;
		case 'Д':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532929); break;
			case 1: name = StringDecoder2.GetString(1580532944); break;
			}
			return name;
		case 'Е':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532774); break;
			case 1: name = StringDecoder2.GetString(1580532785); break;
			}
			return name;
		case 'Ж':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532740); break;
			case 1: name = StringDecoder2.GetString(1580532758); break;
			}
			return name;
		case 'З':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532837); break;
			case 1: name = StringDecoder2.GetString(1580532852); break;
			}
			return name;
		// И and Й are separate precomposed characters with separate keys. Й passed as И plus a
		// combining breve would be two lookups, and this switch has no case for the combining
		// breve.
		case 'И':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580532810); break;
			case 1: name = StringDecoder2.GetString(1580532821); break;
			}
			return name;
		case 'Й':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533164); break;
			case 1: name = StringDecoder2.GetString(1580533178); break;
			}
			return name;
		case 'К':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533133); break;
			case 1: name = StringDecoder2.GetString(1580533148); break;
			}
			return name;
		case 'Л':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533202); break;
			case 1: name = StringDecoder2.GetString(1580533245); break;
			}
			return name;
		case 'М':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533043); break;
			case 1: name = StringDecoder2.GetString(1580533186); break;
			}
			return name;
		case 'Н':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533008); break;
			case 1: name = StringDecoder2.GetString(1580533027); break;
			}
			return name;
		case 'О':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533104); break;
			case 1: name = StringDecoder2.GetString(1580532992); break;
			}
			return name;
		case 'П':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580533073); break;
			case 1: name = StringDecoder2.GetString(1580533088); break;
			}
			return name;
		// Example: GetCharacterName('Р', 0) calls GetString(1580546742) and GetCharacterName('Р',
		// 1) calls GetString(1580533057). A Latin P passed instead would skip this branch
		// entirely.
		case 'Р':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546742); break;
			case 1: name = StringDecoder2.GetString(1580533057); break;
			}
			return name;
		case 'С':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546711); break;
			case 1: name = StringDecoder2.GetString(1580546726); break;
			}
			return name;
		case 'Т':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546804); break;
			case 1: name = StringDecoder2.GetString(1580546695); break;
			}
			return name;
		case 'У':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546772); break;
			case 1: name = StringDecoder2.GetString(1580546788); break;
			}
			return name;
		case 'Ф':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546613); break;
			case 1: name = StringDecoder2.GetString(1580546756); break;
			}
			return name;
		case 'Х':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546587); break;
			case 1: name = StringDecoder2.GetString(1580546597); break;
			}
			return name;
		case 'Ц':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546681); break;
			case 1: name = StringDecoder2.GetString(1580546571); break;
			}
			return name;
		case 'Ч':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546655); break;
			case 1: name = StringDecoder2.GetString(1580546665); break;
			}
			return name;
		case 'Ш':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547005); break;
			case 1: name = StringDecoder2.GetString(1580546639); break;
			}
			return name;
		case 'Щ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546945); break;
			case 1: name = StringDecoder2.GetString(1580546989); break;
			}
			return name;
		case 'Ъ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547048); break;
			case 1: name = StringDecoder2.GetString(1580547057); break;
			}
			return name;
		case 'Ы':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547023); break;
			case 1: name = StringDecoder2.GetString(1580547032); break;
			}
			return name;
		case 'Ь':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546838); break;
			case 1: name = StringDecoder2.GetString(1580546879); break;
			}
			return name;
		case 'Э':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546942); break;
			case 1: name = StringDecoder2.GetString(1580546822); break;
			}
			return name;
		case 'Ю':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546911); break;
			case 1: name = StringDecoder2.GetString(1580546926); break;
			}
			return name;
		case 'Я':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546236); break;
			case 1: name = StringDecoder2.GetString(1580546895); break;
			}
			return name;
		// The lowercase basic alphabet starts here and mirrors the uppercase cases one for one.
		// Each lowercase letter still has its own two keys, so upper- and lowercase names are set
		// independently.
		case 'а':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546204); break;
			case 1: name = StringDecoder2.GetString(1580546220); break;
			}
			return name;
		case 'б':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546301); break;
			case 1: name = StringDecoder2.GetString(1580546189); break;
			}
			return name;
		case 'в':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546242); break;
			case 1: name = StringDecoder2.GetString(1580546258); break;
			}
			return name;
		case 'г':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546083); break;
			case 1: name = StringDecoder2.GetString(1580546099); break;
			}
			return name;
		case 'д':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547463); break;
			case 1: name = StringDecoder2.GetString(1580547479); break;
			}
			return name;
		case 'е':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546145); break;
			case 1: name = StringDecoder2.GetString(1580546161); break;
			}
			return name;
		case 'ж':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546119); break;
			case 1: name = StringDecoder2.GetString(1580546135); break;
			}
			return name;
		case 'з':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546468); break;
			case 1: name = StringDecoder2.GetString(1580546484); break;
			}
			return name;
		case 'и':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546437); break;
			case 1: name = StringDecoder2.GetString(1580546453); break;
			}
			return name;
		case 'й':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546543); break;
			case 1: name = StringDecoder2.GetString(1580546559); break;
			}
			return name;
		case 'к':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546508); break;
			case 1: name = StringDecoder2.GetString(1580546524); break;
			}
			return name;
		case 'л':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546349); break;
			case 1: name = StringDecoder2.GetString(1580546365); break;
			}
			return name;
		case 'м':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546418); break;
			case 1: name = StringDecoder2.GetString(1580546306); break;
			}
			return name;
		case 'н':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580546387); break;
			case 1: name = StringDecoder2.GetString(1580546403); break;
			}
			return name;
		// Example: GetCharacterName('о', 0) uses key 1580547763 and variant 1 uses 1580546371. As
		// elsewhere, variant 2 returns the empty string.
		case 'о':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547763); break;
			case 1: name = StringDecoder2.GetString(1580546371); break;
			}
			return name;
		case 'п':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547728); break;
			case 1: name = StringDecoder2.GetString(1580547744); break;
			}
			return name;
		case 'р':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547825); break;
			case 1: name = StringDecoder2.GetString(1580547713); break;
			}
			return name;
		case 'с':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547798); break;
			case 1: name = StringDecoder2.GetString(1580547814); break;
			}
			return name;
		case 'т':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547639); break;
			case 1: name = StringDecoder2.GetString(1580547783); break;
			}
			return name;
		case 'у':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547607); break;
			case 1: name = StringDecoder2.GetString(1580547623); break;
			}
			return name;
		case 'ф':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547700); break;
			case 1: name = StringDecoder2.GetString(1580547588); break;
			}
			return name;
		case 'х':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547674); break;
			case 1: name = StringDecoder2.GetString(1580547690); break;
			}
			return name;
		case 'ц':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580548024); break;
			case 1: name = StringDecoder2.GetString(1580547656); break;
			}
			return name;
		case 'ч':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547998); break;
			case 1: name = StringDecoder2.GetString(1580548014); break;
			}
			return name;
		case 'ш':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580548092); break;
			case 1: name = StringDecoder2.GetString(1580547980); break;
			}
			return name;
		case 'щ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580548032); break;
			case 1: name = StringDecoder2.GetString(1580548048); break;
			}
			return name;
		case 'ъ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547883); break;
			case 1: name = StringDecoder2.GetString(1580547899); break;
			}
			return name;
		case 'ы':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547854); break;
			case 1: name = StringDecoder2.GetString(1580547870); break;
			}
			return name;
		case 'ь':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547921); break;
			case 1: name = StringDecoder2.GetString(1580547937); break;
			}
			return name;
		case 'э':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547257); break;
			case 1: name = StringDecoder2.GetString(1580547913); break;
			}
			return name;
		case 'ю':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547230); break;
			case 1: name = StringDecoder2.GetString(1580547246); break;
			}
			return name;
		case 'я':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547327); break;
			case 1: name = StringDecoder2.GetString(1580547215); break;
			}
			return name;
		// The lowercase letters from ё to џ mirror the uppercase Ё to Џ run near the start of the
		// Cyrillic section, with the same gaps. The lowercase i with grave has no case.
		case 'ё':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547292); break;
			case 1: name = StringDecoder2.GetString(1580547308); break;
			}
			return name;
		case 'ђ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547106); break;
			case 1: name = StringDecoder2.GetString(1580547122); break;
			}
			return name;
		case 'ѓ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547072); break;
			case 1: name = StringDecoder2.GetString(1580547088); break;
			}
			return name;
		case 'є':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547168); break;
			case 1: name = StringDecoder2.GetString(1580547184); break;
			}
			return name;
		case 'ѕ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547142); break;
			case 1: name = StringDecoder2.GetString(1580547158); break;
			}
			return name;
		case 'і':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547494); break;
			case 1: name = StringDecoder2.GetString(1580547510); break;
			}
			return name;
		case 'ї':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544940); break;
			case 1: name = StringDecoder2.GetString(1580544956); break;
			}
			return name;
		case 'ј':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547556); break;
			case 1: name = StringDecoder2.GetString(1580547572); break;
			}
			return name;
		case 'љ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547530); break;
			case 1: name = StringDecoder2.GetString(1580547546); break;
			}
			return name;
		case 'њ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547368); break;
			case 1: name = StringDecoder2.GetString(1580547384); break;
			}
			return name;
		case 'ћ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547343); break;
			case 1: name = StringDecoder2.GetString(1580547359); break;
			}
			return name;
		case 'ќ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580547437); break;
			case 1: name = StringDecoder2.GetString(1580547453); break;
			}
			return name;
		case 'ў':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544694); break;
			case 1: name = StringDecoder2.GetString(1580547398); break;
			}
			return name;
		case 'џ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544661); break;
			case 1: name = StringDecoder2.GetString(1580544677); break;
			}
			return name;
		// The historic letters yat, fita and izhitsa each have upper- and lowercase cases with two
		// variants. The other archaic Cyrillic letters in the block are not listed.
		case 'Ѣ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544763); break;
			case 1: name = StringDecoder2.GetString(1580544645); break;
			}
			return name;
		case 'ѣ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544729); break;
			case 1: name = StringDecoder2.GetString(1580544745); break;
			}
			return name;
		case 'Ѳ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544572); break;
			case 1: name = StringDecoder2.GetString(1580544713); break;
			}
			return name;
		case 'ѳ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544515); break;
			case 1: name = StringDecoder2.GetString(1580544531); break;
			}
			return name;
		case 'Ѵ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544613); break;
			case 1: name = StringDecoder2.GetString(1580544627); break;
			}
			return name;
		case 'ѵ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544591); break;
			case 1: name = StringDecoder2.GetString(1580544607); break;
			}
			return name;
		// Ge with upturn and schwa are the last Cyrillic cases. The Hebrew section follows,
		// starting with cantillation marks.
		case 'Ґ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545012); break;
			case 1: name = StringDecoder2.GetString(1580544924); break;
			}
			return name;
		case 'ґ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544988); break;
			case 1: name = StringDecoder2.GetString(1580545004); break;
			}
			return name;
		case 'ә':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544800); break;
			case 1: name = StringDecoder2.GetString(1580544816); break;
			}
			return name;
		// This first Hebrew accent has four variants, 0 to 3, where the other accents listed have
		// two. A caller can ask for variants 2 and 3 only for this accent.
		case '֑':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544838); break;
			case 1: name = StringDecoder2.GetString(1580544873); break;
			// Example: GetCharacterName('֑', 2) calls GetString(1580544780). The same request for
			// the next accent, which has only variants 0 and 1, returns the empty string.
			case 2: name = StringDecoder2.GetString(1580544780); break;
			case 3: name = StringDecoder2.GetString(1580544792); break;
			}
			return name;
		// The accents handled are not a contiguous run. Accents between these labels that have no
		// case go to MapCharacter.
		case '֖':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544172); break;
			case 1: name = StringDecoder2.GetString(1580544185); break;
			}
			return name;
		case '֗':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544251); break;
			case 1: name = StringDecoder2.GetString(1580544133); break;
			}
			return name;
		case '֛':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544195); break;
			case 1: name = StringDecoder2.GetString(1580544237); break;
			}
			return name;
		case '֣':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544043); break;
			case 1: name = StringDecoder2.GetString(1580544053); break;
			}
			return name;
		case '֤':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544117); break;
			case 1: name = StringDecoder2.GetString(1580544000); break;
			}
			return name;
		case '֥':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544067); break;
			case 1: name = StringDecoder2.GetString(1580544108); break;
			}
			return name;
		case '֦':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544405); break;
			case 1: name = StringDecoder2.GetString(1580544444); break;
			}
			return name;
		case '֧':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544509); break;
			case 1: name = StringDecoder2.GetString(1580544399); break;
			}
			return name;
		case '֪':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580544311); break;
			case 1: name = StringDecoder2.GetString(1580544478); break;
			}
			return name;
		// The Hebrew vowel points begin here. They have many more variants than other characters:
		// this first point has 18 (0 to 17). Several of its keys are reused in the letter cases.
		// Variants 1 and 2 match ד variants 19 and 20, variants 3 and 4 match ך variants 5 and 6,
		// variants 5 and 6 match ק variants 19 and 20, and variants 7 and 8 match ר variants 19
		// and 20.
		case 'ְ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545665); break;
			// Example: GetCharacterName('ְ', 1) and GetCharacterName('ד', 19) both call
			// GetString(1580543756). Changing this key alone would make those two lookups differ.
			case 1: name = StringDecoder2.GetString(1580543756); break;
			case 2: name = StringDecoder2.GetString(1580543775); break;
			case 3: name = StringDecoder2.GetString(1580540655); break;
			case 4: name = StringDecoder2.GetString(1580540667); break;
			// Variants 5 and 6 use the same keys as ק variants 19 and 20. Editing one pair without
			// the other breaks that correspondence.
			case 5: name = StringDecoder2.GetString(1580540199); break;
			case 6: name = StringDecoder2.GetString(1580540212); break;
			// Variants 7 and 8 use the same keys as ר variants 19 and 20.
			case 7: name = StringDecoder2.GetString(1580541937); break;
			case 8: name = StringDecoder2.GetString(1580541825); break;
			case 9: name = StringDecoder2.GetString(1580545681); break;
			case 10: name = StringDecoder2.GetString(1580545701); break;
			case 11: name = StringDecoder2.GetString(1580545722); break;
			case 12: name = StringDecoder2.GetString(1580544328); break;
			case 13: name = StringDecoder2.GetString(1580544350); break;
			case 14: name = StringDecoder2.GetString(1580544364); break;
			case 15: name = StringDecoder2.GetString(1580544382); break;
			case 16: name = StringDecoder2.GetString(1580544262); break;
			case 17: name = StringDecoder2.GetString(1580544297); break;
			}
			return name;
		// This point has 15 variants (0 to 14). Variants 1 and 2 are shared with ד variants 4 and
		// 5, variants 11 and 12 with ק variants 4 and 5, and variants 13 and 14 with ר variants 4
		// and 5.
		case 'ֱ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545608); break;
			case 1: name = StringDecoder2.GetString(1580543044); break;
			case 2: name = StringDecoder2.GetString(1580543058); break;
			case 3: name = StringDecoder2.GetString(1580545624); break;
			case 4: name = StringDecoder2.GetString(1580545643); break;
			case 5: name = StringDecoder2.GetString(1580545652); break;
			case 6: name = StringDecoder2.GetString(1580545537); break;
			case 7: name = StringDecoder2.GetString(1580545554); break;
			case 8: name = StringDecoder2.GetString(1580545595); break;
			case 9: name = StringDecoder2.GetString(1580545758); break;
			case 10: name = StringDecoder2.GetString(1580545788); break;
			case 11: name = StringDecoder2.GetString(1580541469); break;
			case 12: name = StringDecoder2.GetString(1580541481); break;
			case 13: name = StringDecoder2.GetString(1580541150); break;
			case 14: name = StringDecoder2.GetString(1580541157); break;
			}
			return name;
		// Also 15 variants. Variants 1 and 2 equal ד variants 2 and 3, variants 11 and 12 equal ק
		// variants 2 and 3, and variants 13 and 14 equal ר variants 2 and 3. This point fills the
		// first shared pair in each of the three letters.
		case 'ֲ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545907); break;
			case 1: name = StringDecoder2.GetString(1580543386); break;
			case 2: name = StringDecoder2.GetString(1580543392); break;
			case 3: name = StringDecoder2.GetString(1580545795); break;
			case 4: name = StringDecoder2.GetString(1580545810); break;
			case 5: name = StringDecoder2.GetString(1580545855); break;
			case 6: name = StringDecoder2.GetString(1580545992); break;
			case 7: name = StringDecoder2.GetString(1580546005); break;
			case 8: name = StringDecoder2.GetString(1580546018); break;
			case 9: name = StringDecoder2.GetString(1580545921); break;
			case 10: name = StringDecoder2.GetString(1580545959); break;
			case 11: name = StringDecoder2.GetString(1580541551); break;
			case 12: name = StringDecoder2.GetString(1580541563); break;
			case 13: name = StringDecoder2.GetString(1580540974); break;
			case 14: name = StringDecoder2.GetString(1580540981); break;
			}
			return name;
		// This point has 9 variants (0 to 8), fewer than its neighbours. None of its keys appears
		// in any letter case, so editing it affects only this character.
		case 'ֳ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545058); break;
			case 1: name = StringDecoder2.GetString(1580545074); break;
			case 2: name = StringDecoder2.GetString(1580545244); break;
			case 3: name = StringDecoder2.GetString(1580545256); break;
			case 4: name = StringDecoder2.GetString(1580545268); break;
			case 5: name = StringDecoder2.GetString(1580545152); break;
			case 6: name = StringDecoder2.GetString(1580545192); break;
			case 7: name = StringDecoder2.GetString(1580545870); break;
			case 8: name = StringDecoder2.GetString(1580545903); break;
			}
			return name;
		// 15 variants. Variants 1 and 2 equal ד variants 7 and 8, variants 11 and 12 equal ק
		// variants 7 and 8, and variants 13 and 14 equal ר variants 7 and 8.
		case 'ִ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545437); break;
			case 1: name = StringDecoder2.GetString(1580542976); break;
			case 2: name = StringDecoder2.GetString(1580542995); break;
			case 3: name = StringDecoder2.GetString(1580545453); break;
			case 4: name = StringDecoder2.GetString(1580545441); break;
			case 5: name = StringDecoder2.GetString(1580545463); break;
			case 6: name = StringDecoder2.GetString(1580545093); break;
			case 7: name = StringDecoder2.GetString(1580545115); break;
			case 8: name = StringDecoder2.GetString(1580545125); break;
			case 9: name = StringDecoder2.GetString(1580545037); break;
			case 10: name = StringDecoder2.GetString(1580545044); break;
			case 11: name = StringDecoder2.GetString(1580541635); break;
			case 12: name = StringDecoder2.GetString(1580541648); break;
			case 13: name = StringDecoder2.GetString(1580541081); break;
			case 14: name = StringDecoder2.GetString(1580541097); break;
			}
			return name;
		// 15 variants. Its shared pairs sit lower than in the cases above: variants 1 and 2 equal
		// ד variants 21 and 22, variants 3 and 4 equal ק variants 21 and 22, and variants 5 and 6
		// equal ר variants 21 and 22.
		case 'ֵ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580545404); break;
			case 1: name = StringDecoder2.GetString(1580543780); break;
			case 2: name = StringDecoder2.GetString(1580543799); break;
			case 3: name = StringDecoder2.GetString(1580540355); break;
			case 4: name = StringDecoder2.GetString(1580540368); break;
			case 5: name = StringDecoder2.GetString(1580541871); break;
			case 6: name = StringDecoder2.GetString(1580541887); break;
			case 7: name = StringDecoder2.GetString(1580545292); break;
			case 8: name = StringDecoder2.GetString(1580545280); break;
			case 9: name = StringDecoder2.GetString(1580545302); break;
			case 10: name = StringDecoder2.GetString(1580545316); break;
			case 11: name = StringDecoder2.GetString(1580545338); break;
			case 12: name = StringDecoder2.GetString(1580545476); break;
			case 13: name = StringDecoder2.GetString(1580545516); break;
			case 14: name = StringDecoder2.GetString(1580545527); break;
			}
			return name;
		// 15 variants. Variants 1 and 2 equal ד variants 17 and 18, variants 3 and 4 equal ק
		// variants 17 and 18, and variants 5 and 6 equal ר variants 17 and 18.
		case 'ֶ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542687); break;
			case 1: name = StringDecoder2.GetString(1580543828); break;
			case 2: name = StringDecoder2.GetString(1580543847); break;
			case 3: name = StringDecoder2.GetString(1580540171); break;
			case 4: name = StringDecoder2.GetString(1580540184); break;
			case 5: name = StringDecoder2.GetString(1580541915); break;
			case 6: name = StringDecoder2.GetString(1580541931); break;
			case 7: name = StringDecoder2.GetString(1580542703); break;
			case 8: name = StringDecoder2.GetString(1580542691); break;
			case 9: name = StringDecoder2.GetString(1580542705); break;
			case 10: name = StringDecoder2.GetString(1580542599); break;
			case 11: name = StringDecoder2.GetString(1580542613); break;
			case 12: name = StringDecoder2.GetString(1580542631); break;
			case 13: name = StringDecoder2.GetString(1580545359); break;
			case 14: name = StringDecoder2.GetString(1580545366); break;
			}
			return name;
		// 15 variants. Variants 1 and 2 equal ד variants 11 and 12, variants 11 and 12 equal ק
		// variants 11 and 12, and variants 13 and 14 equal ר variants 11 and 12.
		case 'ַ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542910); break;
			case 1: name = StringDecoder2.GetString(1580543184); break;
			// Example: GetCharacterName('ַ', 2) and GetCharacterName('ד', 12) pass the same key,
			// 1580543203, so both return the same GetString result.
			case 2: name = StringDecoder2.GetString(1580543203); break;
			case 3: name = StringDecoder2.GetString(1580542542); break;
			case 4: name = StringDecoder2.GetString(1580542530); break;
			case 5: name = StringDecoder2.GetString(1580542544); break;
			case 6: name = StringDecoder2.GetString(1580542566); break;
			case 7: name = StringDecoder2.GetString(1580542580); break;
			case 8: name = StringDecoder2.GetString(1580542470); break;
			case 9: name = StringDecoder2.GetString(1580542510); break;
			case 10: name = StringDecoder2.GetString(1580542513); break;
			case 11: name = StringDecoder2.GetString(1580541595); break;
			case 12: name = StringDecoder2.GetString(1580541608); break;
			case 13: name = StringDecoder2.GetString(1580541805); break;
			case 14: name = StringDecoder2.GetString(1580541821); break;
			}
			return name;
		// This point has the most variants in the method, 25 (0 to 24). Variants 1 and 2 equal ד
		// variants 13 and 14, variants 3 and 4 equal ך variants 3 and 4, variants 21 and 22 equal
		// ק variants 13 and 14, and variants 23 and 24 equal ר variants 13 and 14.
		case 'ָ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542162); break;
			case 1: name = StringDecoder2.GetString(1580543112); break;
			case 2: name = StringDecoder2.GetString(1580543130); break;
			// Variants 3 and 4 use the same keys as ך variants 3 and 4. Those are the only keys
			// this point shares with that letter.
			case 3: name = StringDecoder2.GetString(1580540479); break;
			case 4: name = StringDecoder2.GetString(1580540618); break;
			case 5: name = StringDecoder2.GetString(1580542178); break;
			case 6: name = StringDecoder2.GetString(1580542193); break;
			case 7: name = StringDecoder2.GetString(1580542086); break;
			case 8: name = StringDecoder2.GetString(1580542103); break;
			case 9: name = StringDecoder2.GetString(1580542116); break;
			case 10: name = StringDecoder2.GetString(1580542133); break;
			case 11: name = StringDecoder2.GetString(1580542794); break;
			case 12: name = StringDecoder2.GetString(1580542811); break;
			case 13: name = StringDecoder2.GetString(1580542824); break;
			case 14: name = StringDecoder2.GetString(1580542837); break;
			case 15: name = StringDecoder2.GetString(1580542748); break;
			case 16: name = StringDecoder2.GetString(1580542756); break;
			case 17: name = StringDecoder2.GetString(1580542922); break;
			case 18: name = StringDecoder2.GetString(1580542955); break;
			case 19: name = StringDecoder2.GetString(1580542863); break;
			case 20: name = StringDecoder2.GetString(1580542865); break;
			// Variants 21 and 22 are shared with ק variants 13 and 14, and variants 23 and 24 just
			// below are shared with ר variants 13 and 14.
			case 21: name = StringDecoder2.GetString(1580541623); break;
			case 22: name = StringDecoder2.GetString(1580540231); break;
			case 23: name = StringDecoder2.GetString(1580541707); break;
			case 24: name = StringDecoder2.GetString(1580541722); break;
			}
			return name;
		// 19 variants (0 to 18). Variants 1 and 2 equal ד variants 9 and 10. Variants 11 to 14
		// equal ל variants 3 to 6. Variants 15 and 16 equal ק variants 9 and 10, and variants 17
		// and 18 equal ר variants 9 and 10.
		case 'ֹ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542029); break;
			case 1: name = StringDecoder2.GetString(1580543032); break;
			case 2: name = StringDecoder2.GetString(1580543179); break;
			case 3: name = StringDecoder2.GetString(1580542045); break;
			case 4: name = StringDecoder2.GetString(1580542033); break;
			case 5: name = StringDecoder2.GetString(1580542055); break;
			case 6: name = StringDecoder2.GetString(1580542069); break;
			case 7: name = StringDecoder2.GetString(1580541963); break;
			case 8: name = StringDecoder2.GetString(1580541973); break;
			case 9: name = StringDecoder2.GetString(1580542013); break;
			case 10: name = StringDecoder2.GetString(1580542148); break;
			// Variants 11 to 14 match ל variants 3 to 6. Variants 12 and 13 are also variants 3
			// and 4 of the next-but-one point, so key 1580540804 is used in three branches.
			case 11: name = StringDecoder2.GetString(1580540917); break;
			case 12: name = StringDecoder2.GetString(1580540804); break;
			case 13: name = StringDecoder2.GetString(1580540845); break;
			case 14: name = StringDecoder2.GetString(1580540848); break;
			case 15: name = StringDecoder2.GetString(1580541695); break;
			case 16: name = StringDecoder2.GetString(1580541580); break;
			case 17: name = StringDecoder2.GetString(1580541111); break;
			case 18: name = StringDecoder2.GetString(1580541767); break;
			}
			return name;
		// 15 variants. Variants 1 and 2 equal ד variants 15 and 16, variants 3 and 4 equal ק
		// variants 15 and 16, and variants 13 and 14 equal ר variants 15 and 16.
		case 'ֻ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542228); break;
			case 1: name = StringDecoder2.GetString(1580543138); break;
			case 2: name = StringDecoder2.GetString(1580543820); break;
			case 3: name = StringDecoder2.GetString(1580540269); break;
			case 4: name = StringDecoder2.GetString(1580540285); break;
			case 5: name = StringDecoder2.GetString(1580542244); break;
			case 6: name = StringDecoder2.GetString(1580542267); break;
			case 7: name = StringDecoder2.GetString(1580542408); break;
			case 8: name = StringDecoder2.GetString(1580542425); break;
			case 9: name = StringDecoder2.GetString(1580542446); break;
			case 10: name = StringDecoder2.GetString(1580542459); break;
			case 11: name = StringDecoder2.GetString(1580542338); break;
			case 12: name = StringDecoder2.GetString(1580542372); break;
			case 13: name = StringDecoder2.GetString(1580541731); break;
			case 14: name = StringDecoder2.GetString(1580541746); break;
			}
			return name;
		// This point has five variants. The first three use their own keys, and variants 3 and 4
		// reuse keys from two other places: variants 12 and 13 of the point two cases above, and
		// variants 4 and 5 of ל.
		case 'ּ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580542308); break;
			case 1: name = StringDecoder2.GetString(1580542324); break;
			case 2: name = StringDecoder2.GetString(1580542219); break;
			// Example: GetCharacterName('ּ', 3), GetCharacterName('ֹ', 12) and
			// GetCharacterName('ל', 4) all pass 1580540804 and so return the same result.
			case 3: name = StringDecoder2.GetString(1580540804); break;
			case 4: name = StringDecoder2.GetString(1580540845); break;
			}
			return name;
		// The next few marks and punctuation have two or three variants. Where a mark has three,
		// variant 2 uses its own key here and none of them is shared with the letters.
		case 'ֽ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543676); break;
			case 1: name = StringDecoder2.GetString(1580542284); break;
			case 2: name = StringDecoder2.GetString(1580542302); break;
			}
			return name;
		case '־':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543618); break;
			case 1: name = StringDecoder2.GetString(1580543634); break;
			}
			return name;
		// The point after the maqaf has three variants. Its variant 2 key, 1580543731, is close to
		// the variant 1 key but is a different value.
		case 'ֿ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543726); break;
			case 1: name = StringDecoder2.GetString(1580543742); break;
			case 2: name = StringDecoder2.GetString(1580543731); break;
			}
			return name;
		case '׀':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543692); break;
			case 1: name = StringDecoder2.GetString(1580543708); break;
			}
			return name;
		// The two dots that tell shin from sin have their own two-variant cases. The precomposed
		// shin and sin letters with a dot appear later among the presentation forms.
		case 'ׁ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543504); break;
			case 1: name = StringDecoder2.GetString(1580543520); break;
			}
			return name;
		case 'ׂ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543607); break;
			case 1: name = StringDecoder2.GetString(1580543495); break;
			}
			return name;
		case '׃':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543576); break;
			case 1: name = StringDecoder2.GetString(1580543592); break;
			}
			return name;
		// Hebrew letters have three variants each, except ד, ך, ל, ק and ר, which have more. For a
		// three-variant letter, variant 3 and above return the empty string.
		case 'א':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543908); break;
			case 1: name = StringDecoder2.GetString(1580543924); break;
			case 2: name = StringDecoder2.GetString(1580543561); break;
			}
			return name;
		case 'ב':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543986); break;
			case 1: name = StringDecoder2.GetString(1580543874); break;
			case 2: name = StringDecoder2.GetString(1580543892); break;
			}
			return name;
		case 'ג':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543964); break;
			case 1: name = StringDecoder2.GetString(1580543980); break;
			case 2: name = StringDecoder2.GetString(1580543968); break;
			}
			return name;
		// ד has 23 variants (0 to 22). Variants 0, 1 and 6 use keys of its own. The remaining
		// variants come in pairs reused from the vowel points, in this order: 2-3 from ֲ, 4-5 from
		// ֱ, 7-8 from ִ, 9-10 from ֹ, 11-12 from ַ, 13-14 from ָ, 15-16 from ֻ, 17-18 from ֶ,
		// 19-20 from ְ and 21-22 from ֵ. ק and ר follow the same layout.
		case 'ד':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543478); break;
			case 1: name = StringDecoder2.GetString(1580543366); break;
			// Variants 2 and 3 are the keys of ֲ variants 1 and 2. From here on each pair of
			// variants belongs to one point.
			case 2: name = StringDecoder2.GetString(1580543386); break;
			case 3: name = StringDecoder2.GetString(1580543392); break;
			case 4: name = StringDecoder2.GetString(1580543044); break;
			case 5: name = StringDecoder2.GetString(1580543058); break;
			// Variant 6 is one of the three variants of this letter whose key is not shared with a
			// vowel point, and it breaks the pairing in the middle of the list.
			case 6: name = StringDecoder2.GetString(1580543094); break;
			case 7: name = StringDecoder2.GetString(1580542976); break;
			case 8: name = StringDecoder2.GetString(1580542995); break;
			case 9: name = StringDecoder2.GetString(1580543032); break;
			case 10: name = StringDecoder2.GetString(1580543179); break;
			case 11: name = StringDecoder2.GetString(1580543184); break;
			case 12: name = StringDecoder2.GetString(1580543203); break;
			case 13: name = StringDecoder2.GetString(1580543112); break;
			case 14: name = StringDecoder2.GetString(1580543130); break;
			case 15: name = StringDecoder2.GetString(1580543138); break;
			case 16: name = StringDecoder2.GetString(1580543820); break;
			case 17: name = StringDecoder2.GetString(1580543828); break;
			case 18: name = StringDecoder2.GetString(1580543847); break;
			// Variants 19 and 20 equal ְ variants 1 and 2, and variants 21 and 22 below equal ֵ
			// variants 1 and 2. A new pair added after 22 would extend the variant range.
			case 19: name = StringDecoder2.GetString(1580543756); break;
			case 20: name = StringDecoder2.GetString(1580543775); break;
			case 21: name = StringDecoder2.GetString(1580543780); break;
			case 22: name = StringDecoder2.GetString(1580543799); break;
			}
			return name;
		// Only the middle key differs in range from its neighbours. All three variants are still
		// specific to this letter.
		case 'ה':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543441); break;
			case 1: name = StringDecoder2.GetString(1580644978); break;
			case 2: name = StringDecoder2.GetString(1580543457); break;
			}
			return name;
		case 'ו':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543295); break;
			case 1: name = StringDecoder2.GetString(1580543439); break;
			case 2: name = StringDecoder2.GetString(1580543425); break;
			}
			return name;
		case 'ז':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543241); break;
			case 1: name = StringDecoder2.GetString(1580543257); break;
			case 2: name = StringDecoder2.GetString(1580543277); break;
			}
			return name;
		case 'ח':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580543319); break;
			case 1: name = StringDecoder2.GetString(1580543335); break;
			case 2: name = StringDecoder2.GetString(1580543353); break;
			}
			return name;
		case 'ט':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540599); break;
			case 1: name = StringDecoder2.GetString(1580653299); break;
			case 2: name = StringDecoder2.GetString(1580543303); break;
			}
			return name;
		case 'י':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540573); break;
			case 1: name = StringDecoder2.GetString(1580540589); break;
			case 2: name = StringDecoder2.GetString(1580540583); break;
			}
			return name;
		// Final kaf has seven variants. Variants 3 and 4 reuse ָ variants 3 and 4, and variants 5
		// and 6 reuse ְ variants 3 and 4. The first three are its own keys.
		case 'ך':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540531); break;
			case 1: name = StringDecoder2.GetString(1580540419); break;
			case 2: name = StringDecoder2.GetString(1580540432); break;
			case 3: name = StringDecoder2.GetString(1580540479); break;
			case 4: name = StringDecoder2.GetString(1580540618); break;
			case 5: name = StringDecoder2.GetString(1580540655); break;
			case 6: name = StringDecoder2.GetString(1580540667); break;
			}
			return name;
		case 'כ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540505); break;
			case 1: name = StringDecoder2.GetString(1580540521); break;
			case 2: name = StringDecoder2.GetString(1580540515); break;
			}
			return name;
		// Lamed has seven variants. Variants 3 to 6 reuse ֹ variants 11 to 14, and variants 4 and
		// 5 are also ּ variants 3 and 4.
		case 'ל':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540871); break;
			case 1: name = StringDecoder2.GetString(1580540887); break;
			case 2: name = StringDecoder2.GetString(1580540907); break;
			case 3: name = StringDecoder2.GetString(1580540917); break;
			case 4: name = StringDecoder2.GetString(1580540804); break;
			case 5: name = StringDecoder2.GetString(1580540845); break;
			case 6: name = StringDecoder2.GetString(1580540848); break;
			}
			return name;
		case 'ם':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540699); break;
			case 1: name = StringDecoder2.GetString(1580540715); break;
			case 2: name = StringDecoder2.GetString(1580540728); break;
			}
			return name;
		case 'מ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540769); break;
			case 1: name = StringDecoder2.GetString(1580540785); break;
			case 2: name = StringDecoder2.GetString(1580540683); break;
			}
			return name;
		case 'ן':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540085); break;
			case 1: name = StringDecoder2.GetString(1580540741); break;
			case 2: name = StringDecoder2.GetString(1580540762); break;
			}
			return name;
		case 'נ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540035); break;
			case 1: name = StringDecoder2.GetString(1580540051); break;
			case 2: name = StringDecoder2.GetString(1580540069); break;
			}
			return name;
		case 'ס':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540115); break;
			case 1: name = StringDecoder2.GetString(1580540131); break;
			case 2: name = StringDecoder2.GetString(1580540150); break;
			}
			return name;
		case 'ע':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580539967); break;
			case 1: name = StringDecoder2.GetString(1580540111); break;
			case 2: name = StringDecoder2.GetString(1580540096); break;
			}
			return name;
		case 'ף':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580539917); break;
			case 1: name = StringDecoder2.GetString(1580539933); break;
			case 2: name = StringDecoder2.GetString(1580539923); break;
			}
			return name;
		case 'פ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580539989); break;
			case 1: name = StringDecoder2.GetString(1580540005); break;
			case 2: name = StringDecoder2.GetString(1580540028); break;
			}
			return name;
		case 'ץ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540333); break;
			case 1: name = StringDecoder2.GetString(1580540349); break;
			case 2: name = StringDecoder2.GetString(1580539980); break;
			}
			return name;
		case 'צ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540415); break;
			case 1: name = StringDecoder2.GetString(1580540303); break;
			case 2: name = StringDecoder2.GetString(1580540291); break;
			}
			return name;
		// Qof has 23 variants with the same layout as ד. Variants 2 to 5 and 7 to 22 reuse point
		// keys in the same order, and variants 0, 1 and 6 are its own. The point variants it takes
		// differ from those of ד, so the three letters do not share keys with each other.
		case 'ק':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541509); break;
			case 1: name = StringDecoder2.GetString(1580541525); break;
			case 2: name = StringDecoder2.GetString(1580541551); break;
			case 3: name = StringDecoder2.GetString(1580541563); break;
			case 4: name = StringDecoder2.GetString(1580541469); break;
			case 5: name = StringDecoder2.GetString(1580541481); break;
			// Variant 6 is the unshared key in the middle of the list, just as for ד and ר.
			case 6: name = StringDecoder2.GetString(1580541491); break;
			case 7: name = StringDecoder2.GetString(1580541635); break;
			case 8: name = StringDecoder2.GetString(1580541648); break;
			case 9: name = StringDecoder2.GetString(1580541695); break;
			case 10: name = StringDecoder2.GetString(1580541580); break;
			case 11: name = StringDecoder2.GetString(1580541595); break;
			case 12: name = StringDecoder2.GetString(1580541608); break;
			case 13: name = StringDecoder2.GetString(1580541623); break;
			// Example: GetCharacterName('ק', 14) passes 1580540231, the same key as
			// GetCharacterName('ָ', 22).
			case 14: name = StringDecoder2.GetString(1580540231); break;
			case 15: name = StringDecoder2.GetString(1580540269); break;
			case 16: name = StringDecoder2.GetString(1580540285); break;
			case 17: name = StringDecoder2.GetString(1580540171); break;
			case 18: name = StringDecoder2.GetString(1580540184); break;
			case 19: name = StringDecoder2.GetString(1580540199); break;
			case 20: name = StringDecoder2.GetString(1580540212); break;
			case 21: name = StringDecoder2.GetString(1580540355); break;
			case 22: name = StringDecoder2.GetString(1580540368); break;
			}
			return name;
		// Resh has 23 variants with the same layout as ד and ק. It takes the highest-numbered
		// shared pair from most points, for example ֲ variants 13 and 14 for its variants 2 and 3.
		case 'ר':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580540933); break;
			case 1: name = StringDecoder2.GetString(1580540949); break;
			case 2: name = StringDecoder2.GetString(1580540974); break;
			case 3: name = StringDecoder2.GetString(1580540981); break;
			case 4: name = StringDecoder2.GetString(1580541150); break;
			case 5: name = StringDecoder2.GetString(1580541157); break;
			// Variant 6 is not shared with any point. Every other variant from 2 to 22 repeats a
			// key used in one of the point cases.
			case 6: name = StringDecoder2.GetString(1580541070); break;
			case 7: name = StringDecoder2.GetString(1580541081); break;
			case 8: name = StringDecoder2.GetString(1580541097); break;
			case 9: name = StringDecoder2.GetString(1580541111); break;
			case 10: name = StringDecoder2.GetString(1580541767); break;
			case 11: name = StringDecoder2.GetString(1580541805); break;
			case 12: name = StringDecoder2.GetString(1580541821); break;
			case 13: name = StringDecoder2.GetString(1580541707); break;
			case 14: name = StringDecoder2.GetString(1580541722); break;
			case 15: name = StringDecoder2.GetString(1580541731); break;
			case 16: name = StringDecoder2.GetString(1580541746); break;
			case 17: name = StringDecoder2.GetString(1580541915); break;
			case 18: name = StringDecoder2.GetString(1580541931); break;
			case 19: name = StringDecoder2.GetString(1580541937); break;
			case 20: name = StringDecoder2.GetString(1580541825); break;
			case 21: name = StringDecoder2.GetString(1580541871); break;
			case 22: name = StringDecoder2.GetString(1580541887); break;
			}
			return name;
		// Shin and tav return to the three-variant pattern. The precomposed shin and sin forms
		// with dots are separate presentation-form cases further down.
		case 'ש':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541009); break;
			case 1: name = StringDecoder2.GetString(1580541025); break;
			case 2: name = StringDecoder2.GetString(1580541050); break;
			}
			return name;
		case 'ת':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541375); break;
			case 1: name = StringDecoder2.GetString(1580541007); break;
			case 2: name = StringDecoder2.GetString(1580540993); break;
			}
			return name;
		// The three Yiddish ligatures are single chars with two variants each. Two separate
		// letters in a row would not reach these cases.
		case 'װ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541314); break;
			case 1: name = StringDecoder2.GetString(1580541330); break;
			}
			return name;
		case 'ױ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541409); break;
			case 1: name = StringDecoder2.GetString(1580541425); break;
			}
			return name;
		case 'ײ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541380); break;
			case 1: name = StringDecoder2.GetString(1580541396); break;
			}
			return name;
		// The Arabic section begins with three punctuation marks of two variants each. The Latin
		// comma, semicolon and question mark have no cases here and go to MapCharacter.
		case '،':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541226); break;
			case 1: name = StringDecoder2.GetString(1580541242); break;
			}
			return name;
		case '؛':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541196); break;
			case 1: name = StringDecoder2.GetString(1580541212); break;
			}
			return name;
		case '؟':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580541265); break;
			case 1: name = StringDecoder2.GetString(1580541281); break;
			}
			return name;
		// Hamza has ten variants. Variants 0, 1 and 6 use their own keys, while variants 2 to 5
		// and 7 to 9 reuse harakat keys: ُ v3, ٌ v3, َ v3, ً v2, ِ v1, ٍ v1 and ْ v1, in that
		// order.
		case 'ء':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587688); break;
			case 1: name = StringDecoder2.GetString(1580587704); break;
			case 2: name = StringDecoder2.GetString(1580588254); break;
			case 3: name = StringDecoder2.GetString(1580588855); break;
			case 4: name = StringDecoder2.GetString(1580588204); break;
			case 5: name = StringDecoder2.GetString(1580589044); break;
			// Variant 6 is the only one from 2 upward with a key not taken from a haraka. This
			// matches the position of the unshared variant 6 in the Hebrew letter cases.
			case 6: name = StringDecoder2.GetString(1580541258); break;
			case 7: name = StringDecoder2.GetString(1580588157); break;
			case 8: name = StringDecoder2.GetString(1580588869); break;
			case 9: name = StringDecoder2.GetString(1580588532); break;
			}
			return name;
		case 'آ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587767); break;
			case 1: name = StringDecoder2.GetString(1580587655); break;
			}
			return name;
		case 'أ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587714); break;
			case 1: name = StringDecoder2.GetString(1580587730); break;
			}
			return name;
		case 'ؤ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587560); break;
			case 1: name = StringDecoder2.GetString(1580587576); break;
			}
			return name;
		case 'إ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587639); break;
			case 1: name = StringDecoder2.GetString(1580587527); break;
			}
			return name;
		case 'ئ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587613); break;
			case 1: name = StringDecoder2.GetString(1580587629); break;
			}
			return name;
		case 'ا':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587938); break;
			case 1: name = StringDecoder2.GetString(1580587954); break;
			}
			return name;
		case 'ب':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587906); break;
			case 1: name = StringDecoder2.GetString(1580587922); break;
			}
			return name;
		case 'ة':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588005); break;
			case 1: name = StringDecoder2.GetString(1580588021); break;
			}
			return name;
		case 'ت':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587973); break;
			case 1: name = StringDecoder2.GetString(1580587989); break;
			}
			return name;
		case 'ث':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587818); break;
			case 1: name = StringDecoder2.GetString(1580587834); break;
			}
			return name;
		case 'ج':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587787); break;
			case 1: name = StringDecoder2.GetString(1580587803); break;
			}
			return name;
		case 'ح':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587883); break;
			case 1: name = StringDecoder2.GetString(1580587899); break;
			}
			return name;
		case 'خ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587848); break;
			case 1: name = StringDecoder2.GetString(1580587864); break;
			}
			return name;
		case 'د':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587176); break;
			case 1: name = StringDecoder2.GetString(1580587192); break;
			}
			return name;
		case 'ذ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587145); break;
			case 1: name = StringDecoder2.GetString(1580587161); break;
			}
			return name;
		// Reh has a third variant. Its key, 1580583768, is also used by lam variant 2, by the
		// presentation-form yeh's variant 1 and by the presentation-form alef's variant 1.
		case 'ر':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587241); break;
			case 1: name = StringDecoder2.GetString(1580587257); break;
			// Example: GetCharacterName('ر', 2) and GetCharacterName('ل', 2) call GetString with
			// the same key and so return the same result.
			case 2: name = StringDecoder2.GetString(1580583768); break;
			}
			return name;
		case 'ز':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587214); break;
			case 1: name = StringDecoder2.GetString(1580587230); break;
			}
			return name;
		case 'س':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587055); break;
			case 1: name = StringDecoder2.GetString(1580587071); break;
			}
			return name;
		case 'ش':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587021); break;
			case 1: name = StringDecoder2.GetString(1580587037); break;
			}
			return name;
		case 'ص':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587117); break;
			case 1: name = StringDecoder2.GetString(1580587133); break;
			}
			return name;
		case 'ض':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587085); break;
			case 1: name = StringDecoder2.GetString(1580587101); break;
			}
			return name;
		case 'ط':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587437); break;
			case 1: name = StringDecoder2.GetString(1580587453); break;
			}
			return name;
		case 'ظ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587405); break;
			case 1: name = StringDecoder2.GetString(1580587421); break;
			}
			return name;
		case 'ع':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587501); break;
			case 1: name = StringDecoder2.GetString(1580587517); break;
			}
			return name;
		case 'غ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587315); break;
			case 1: name = StringDecoder2.GetString(1580587459); break;
			}
			return name;
		// Tatweel has four variants, 0 to 3, each with its own key.
		case 'ـ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580587344); break;
			case 1: name = StringDecoder2.GetString(1580587360); break;
			case 2: name = StringDecoder2.GetString(1580587272); break;
			case 3: name = StringDecoder2.GetString(1580587303); break;
			}
			return name;
		case 'ف':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588720); break;
			case 1: name = StringDecoder2.GetString(1580587328); break;
			}
			return name;
		case 'ق':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588688); break;
			case 1: name = StringDecoder2.GetString(1580588704); break;
			}
			return name;
		case 'ك':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588784); break;
			case 1: name = StringDecoder2.GetString(1580588672); break;
			}
			return name;
		// Lam has three variants. Variant 2 is the key shared with reh and two presentation forms,
		// so changing it here changes what all four of those lookups return.
		case 'ل':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588752); break;
			case 1: name = StringDecoder2.GetString(1580588768); break;
			case 2: name = StringDecoder2.GetString(1580583768); break;
			}
			return name;
		case 'م':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588593); break;
			case 1: name = StringDecoder2.GetString(1580588737); break;
			}
			return name;
		case 'ن':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588566); break;
			case 1: name = StringDecoder2.GetString(1580588582); break;
			}
			return name;
		case 'ه':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588662); break;
			case 1: name = StringDecoder2.GetString(1580588550); break;
			}
			return name;
		case 'و':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588630); break;
			case 1: name = StringDecoder2.GetString(1580588646); break;
			}
			return name;
		case 'ى':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588990); break;
			case 1: name = StringDecoder2.GetString(1580588622); break;
			}
			return name;
		case 'ي':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588958); break;
			case 1: name = StringDecoder2.GetString(1580588974); break;
			}
			return name;
		// The harakat start here, with three or four variants each. Their higher variants are
		// where hamza's shared keys come from, so an edit here can change hamza's names too.
		case 'ً':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580589017); break;
			case 1: name = StringDecoder2.GetString(1580589033); break;
			// Variant 2 is also hamza variant 5. Variant 3 below is also ّ variant 2, so key
			// 1580588104 serves two marks.
			case 2: name = StringDecoder2.GetString(1580589044); break;
			case 3: name = StringDecoder2.GetString(1580588104); break;
			}
			return name;
		// Variant 3 is shared with hamza variant 3.
		case 'ٌ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588919); break;
			case 1: name = StringDecoder2.GetString(1580588807); break;
			case 2: name = StringDecoder2.GetString(1580588840); break;
			case 3: name = StringDecoder2.GetString(1580588855); break;
			}
			return name;
		case 'ٍ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588213); break;
			case 1: name = StringDecoder2.GetString(1580588869); break;
			case 2: name = StringDecoder2.GetString(1580588904); break;
			}
			return name;
		// Variant 3 is shared with hamza variant 4. ُ variant 3 after it is hamza variant 2.
		case 'َ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588263); break;
			case 1: name = StringDecoder2.GetString(1580588279); break;
			case 2: name = StringDecoder2.GetString(1580588161); break;
			case 3: name = StringDecoder2.GetString(1580588204); break;
			}
			return name;
		case 'ُ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588049); break;
			case 1: name = StringDecoder2.GetString(1580588065); break;
			case 2: name = StringDecoder2.GetString(1580588083); break;
			case 3: name = StringDecoder2.GetString(1580588254); break;
			}
			return name;
		// Variant 1 is hamza variant 7. For the next two marks, ّ variant 2 repeats ً variant 3,
		// and ْ variant 1 is hamza variant 9.
		case 'ِ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588141); break;
			case 1: name = StringDecoder2.GetString(1580588157); break;
			case 2: name = StringDecoder2.GetString(1580588039); break;
			}
			return name;
		case 'ّ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588463); break;
			case 1: name = StringDecoder2.GetString(1580588479); break;
			case 2: name = StringDecoder2.GetString(1580588104); break;
			}
			return name;
		case 'ْ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588516); break;
			case 1: name = StringDecoder2.GetString(1580588532); break;
			case 2: name = StringDecoder2.GetString(1580588445); break;
			}
			return name;
		// The Arabic-Indic digits have three variants each. The ASCII digits 0 to 9 have no cases
		// here and so go to MapCharacter, which ignores variant.
		case '٠':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588350); break;
			case 1: name = StringDecoder2.GetString(1580588494); break;
			case 2: name = StringDecoder2.GetString(1580588505); break;
			}
			return name;
		case '١':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588402); break;
			case 1: name = StringDecoder2.GetString(1580588290); break;
			case 2: name = StringDecoder2.GetString(1580588306); break;
			}
			return name;
		case '٢':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580588358); break;
			case 1: name = StringDecoder2.GetString(1580588374); break;
			case 2: name = StringDecoder2.GetString(1580588390); break;
			}
			return name;
		case '٣':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585630); break;
			case 1: name = StringDecoder2.GetString(1580585646); break;
			case 2: name = StringDecoder2.GetString(1580585656); break;
			}
			return name;
		case '٤':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585680); break;
			case 1: name = StringDecoder2.GetString(1580585696); break;
			case 2: name = StringDecoder2.GetString(1580585715); break;
			}
			return name;
		case '٥':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585514); break;
			case 1: name = StringDecoder2.GetString(1580585530); break;
			case 2: name = StringDecoder2.GetString(1580585669); break;
			}
			return name;
		case '٦':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585598); break;
			case 1: name = StringDecoder2.GetString(1580585486); break;
			case 2: name = StringDecoder2.GetString(1580585502); break;
			}
			return name;
		case '٧':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585910); break;
			case 1: name = StringDecoder2.GetString(1580585542); break;
			case 2: name = StringDecoder2.GetString(1580585552); break;
			}
			return name;
		case '٨':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585870); break;
			case 1: name = StringDecoder2.GetString(1580585886); break;
			case 2: name = StringDecoder2.GetString(1580585896); break;
			}
			return name;
		case '٩':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585920); break;
			case 1: name = StringDecoder2.GetString(1580585936); break;
			case 2: name = StringDecoder2.GetString(1580585955); break;
			}
			return name;
		// The percent sign and the decimal and thousands separators have two variants each. The
		// star after them has three.
		case '٪':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585764); break;
			case 1: name = StringDecoder2.GetString(1580585780); break;
			}
			return name;
		case '٫':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585827); break;
			case 1: name = StringDecoder2.GetString(1580585734); break;
			}
			return name;
		case '٬':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585122); break;
			case 1: name = StringDecoder2.GetString(1580585795); break;
			}
			return name;
		case '٭':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585186); break;
			case 1: name = StringDecoder2.GetString(1580585202); break;
			case 2: name = StringDecoder2.GetString(1580585111); break;
			}
			return name;
		// The letters added for Persian and Urdu have two variants each. None of their keys
		// appears in another case.
		case 'ٹ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585155); break;
			case 1: name = StringDecoder2.GetString(1580585171); break;
			}
			return name;
		case 'پ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584995); break;
			case 1: name = StringDecoder2.GetString(1580585011); break;
			}
			return name;
		case 'چ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584961); break;
			case 1: name = StringDecoder2.GetString(1580584977); break;
			}
			return name;
		case 'ڈ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585062); break;
			case 1: name = StringDecoder2.GetString(1580585078); break;
			}
			return name;
		case 'ڑ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585031); break;
			case 1: name = StringDecoder2.GetString(1580585047); break;
			}
			return name;
		case 'ژ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585383); break;
			case 1: name = StringDecoder2.GetString(1580585399); break;
			}
			return name;
		case 'ڤ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585351); break;
			case 1: name = StringDecoder2.GetString(1580585367); break;
			}
			return name;
		case 'گ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585447); break;
			case 1: name = StringDecoder2.GetString(1580585463); break;
			}
			return name;
		case 'ں':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585422); break;
			case 1: name = StringDecoder2.GetString(1580585438); break;
			}
			return name;
		case 'ہ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585237); break;
			case 1: name = StringDecoder2.GetString(1580585248); break;
			}
			return name;
		case 'ے':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585343); break;
			case 1: name = StringDecoder2.GetString(1580585231); break;
			}
			return name;
		// U+200C (zero width non-joiner) is escaped because it is invisible. Like every other
		// case, it returns a name from the decoder and is not skipped or treated as whitespace.
		case '\u200C':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583124); break;
			case 1: name = StringDecoder2.GetString(1580583140); break;
			}
			return name;
		// This general punctuation run has two variants per mark. The ordinary hyphen, underscore
		// and quotes are not listed and go to MapCharacter.
		case '―':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580582968); break;
			case 1: name = StringDecoder2.GetString(1580583112); break;
			}
			return name;
		case '‗':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580582941); break;
			case 1: name = StringDecoder2.GetString(1580582956); break;
			}
			return name;
		case '‛':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583017); break;
			case 1: name = StringDecoder2.GetString(1580583025); break;
			}
			return name;
		case '‥':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580567702); break;
			case 1: name = StringDecoder2.GetString(1580583004); break;
			}
			return name;
		// From the music note down to the Hebrew presentation forms, every case has two variants
		// except the new shekel sign and a few Arabic and Hebrew presentation forms.
		case '♫':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581445); break;
			case 1: name = StringDecoder2.GetString(1580581458); break;
			}
			return name;
		case '♥':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596316); break;
			case 1: name = StringDecoder2.GetString(1580581497); break;
			}
			return name;
		case '♣':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596661); break;
			case 1: name = StringDecoder2.GetString(1580581380); break;
			}
			return name;
		case '♠':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596304); break;
			case 1: name = StringDecoder2.GetString(1580581392); break;
			}
			return name;
		case '♂':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581439); break;
			case 1: name = StringDecoder2.GetString(1580581424); break;
			}
			return name;
		case '♀':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581573); break;
			case 1: name = StringDecoder2.GetString(1580581592); break;
			}
			return name;
		case '☼':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581612); break;
			case 1: name = StringDecoder2.GetString(1580653454); break;
			}
			return name;
		case '☻':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581602); break;
			case 1: name = StringDecoder2.GetString(1580581515); break;
			}
			return name;
		case '☺':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580581524); break;
			case 1: name = StringDecoder2.GetString(1580581540); break;
			}
			return name;
		// The geometric shapes and block shading characters are individual labels, not a range
		// check. Shapes between them with no label, even neighbouring code points, go to
		// MapCharacter.
		case '◦':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584269); break;
			case 1: name = StringDecoder2.GetString(1580584284); break;
			}
			return name;
		case '◙':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584302); break;
			case 1: name = StringDecoder2.GetString(1580584318); break;
			}
			return name;
		case '◘':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584193); break;
			case 1: name = StringDecoder2.GetString(1580584237); break;
			}
			return name;
		case '●':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584253); break;
			case 1: name = StringDecoder2.GetString(1580584240); break;
			}
			return name;
		case '○':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584386); break;
			case 1: name = StringDecoder2.GetString(1580584401); break;
			}
			return name;
		case '◄':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584419); break;
			case 1: name = StringDecoder2.GetString(1580584320); break;
			}
			return name;
		case '▼':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584342); break;
			case 1: name = StringDecoder2.GetString(1580584374); break;
			}
			return name;
		case '►':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584004); break;
			case 1: name = StringDecoder2.GetString(1580584036); break;
			}
			return name;
		case '▲':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584058); break;
			case 1: name = StringDecoder2.GetString(1580583960); break;
			}
			return name;
		case '▬':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583982); break;
			case 1: name = StringDecoder2.GetString(1580583989); break;
			}
			return name;
		case '▫':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584132); break;
			case 1: name = StringDecoder2.GetString(1580584155); break;
			}
			return name;
		case '▪':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584160); break;
			case 1: name = StringDecoder2.GetString(1580584183); break;
			}
			return name;
		case '□':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584092); break;
			case 1: name = StringDecoder2.GetString(1580584083); break;
			}
			return name;
		case '■':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584125); break;
			case 1: name = StringDecoder2.GetString(1580584783); break;
			}
			return name;
		case '▓':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584799); break;
			case 1: name = StringDecoder2.GetString(1580584813); break;
			}
			return name;
		case '▒':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584829); break;
			case 1: name = StringDecoder2.GetString(1580584817); break;
			}
			return name;
		case '░':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584707); break;
			case 1: name = StringDecoder2.GetString(1580584721); break;
			}
			return name;
		// The two halves of the integral sign and the reversed not sign each have their own
		// two-variant case.
		case '⌡':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584736); break;
			case 1: name = StringDecoder2.GetString(1580595424); break;
			}
			return name;
		case '⌠':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584911); break;
			case 1: name = StringDecoder2.GetString(1580595398); break;
			}
			return name;
		case '⌐':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584921); break;
			case 1: name = StringDecoder2.GetString(1580584928); break;
			}
			return name;
		// The set and logic operators here are single chars. Sequences that only look like them,
		// such as letters or ASCII symbols in a row, never match these cases.
		case '⊗':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580597051); break;
			case 1: name = StringDecoder2.GetString(1580584844); break;
			}
			return name;
		case '⊕':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580597190); break;
			case 1: name = StringDecoder2.GetString(1580584862); break;
			}
			return name;
		case '⊇':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580597138); break;
			case 1: name = StringDecoder2.GetString(1580584873); break;
			}
			return name;
		case '⊆':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596826); break;
			case 1: name = StringDecoder2.GetString(1580584887); break;
			}
			return name;
		case '⊃':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580597127); break;
			case 1: name = StringDecoder2.GetString(1580584515); break;
			}
			return name;
		case '⊂':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596809); break;
			case 1: name = StringDecoder2.GetString(1580584528); break;
			}
			return name;
		// Each remaining mathematical symbol has two variants with its own keys.
		case '≅':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584551); break;
			case 1: name = StringDecoder2.GetString(1580593930); break;
			}
			return name;
		case '∼':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596706); break;
			case 1: name = StringDecoder2.GetString(1580584462); break;
			}
			return name;
		case '∟':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584474); break;
			case 1: name = StringDecoder2.GetString(1580584485); break;
			}
			return name;
		case '∉':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596853); break;
			case 1: name = StringDecoder2.GetString(1580584500); break;
			}
			return name;
		case '∇':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596760); break;
			case 1: name = StringDecoder2.GetString(1580584641); break;
			}
			return name;
		case '∆':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580593973); break;
			case 1: name = StringDecoder2.GetString(1580584661); break;
			}
			return name;
		case '∃':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580594014); break;
			case 1: name = StringDecoder2.GetString(1580584677); break;
			}
			return name;
		case '∀':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580584695); break;
			case 1: name = StringDecoder2.GetString(1580593998); break;
			}
			return name;
		case '⇔':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580596896); break;
			case 1: name = StringDecoder2.GetString(1580584586); break;
			}
			return name;
		case '⇒':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580595561); break;
			case 1: name = StringDecoder2.GetString(1580584599); break;
			}
			return name;
		case '⇐':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580595533); break;
			case 1: name = StringDecoder2.GetString(1580584611); break;
			}
			return name;
		case '↨':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583244); break;
			case 1: name = StringDecoder2.GetString(1580583257); break;
			}
			return name;
		// The letterlike symbols follow. An omega from another block with the same look would
		// compare as a different char value and not match this label.
		case 'Ω':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583271); break;
			case 1: name = StringDecoder2.GetString(1580593694); break;
			}
			return name;
		case '№':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583289); break;
			case 1: name = StringDecoder2.GetString(1580583177); break;
			}
			return name;
		case 'ℓ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583196); break;
			case 1: name = StringDecoder2.GetString(1580583212); break;
			}
			return name;
		case '℅':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583202); break;
			case 1: name = StringDecoder2.GetString(1580583218); break;
			}
			return name;
		// Euro sign: two variants. Currency signs without a case, such as the dollar sign, go to
		// MapCharacter.
		case '€':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583361); break;
			case 1: name = StringDecoder2.GetString(1580583386); break;
			}
			return name;
		// The new shekel sign is the only currency symbol with four variants (0 to 3). The others
		// have two.
		case '₪':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583407); break;
			case 1: name = StringDecoder2.GetString(1580583423); break;
			case 2: name = StringDecoder2.GetString(1580583307); break;
			case 3: name = StringDecoder2.GetString(1580583326); break;
			}
			return name;
		case '₤':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583339); break;
			case 1: name = StringDecoder2.GetString(1580583355); break;
			}
			return name;
		case '₡':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580566669); break;
			case 1: name = StringDecoder2.GetString(1580582988); break;
			}
			return name;
		// Arabic presentation forms are separate code points from the base letters above, so a
		// shaped form reaches its own branch here, not the base letter's. Several of these share
		// keys with each other and with the base letters.
		case 'ﻴ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583055); break;
			case 1: name = StringDecoder2.GetString(1580583085); break;
			}
			return name;
		case 'ﻳ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583099); break;
			// Variant 1 is key 1580583768, the one shared with reh variant 2, lam variant 2 and
			// variant 1 of the alef form below.
			case 1: name = StringDecoder2.GetString(1580583768); break;
			case 2: name = StringDecoder2.GetString(1580583778); break;
			}
			return name;
		// Variant 1 reuses the key that the next-but-one form uses for variant 0.
		case 'ﻬ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583691); break;
			case 1: name = StringDecoder2.GetString(1580583697); break;
			}
			return name;
		case 'ﻪ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583738); break;
			case 1: name = StringDecoder2.GetString(1580583903); break;
			}
			return name;
		case 'ﻧ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583697); break;
			case 1: name = StringDecoder2.GetString(1580583914); break;
			}
			return name;
		// This form has four variants, three of which repeat elsewhere. Variant 0 is also variant
		// 1 of the two forms below, variant 1 is variant 2 of the next form and variant 1 of the
		// one after, and variant 3 is variant 1 of the last Arabic presentation form.
		case 'ﻤ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583922); break;
			case 1: name = StringDecoder2.GetString(1580583827); break;
			case 2: name = StringDecoder2.GetString(1580583856); break;
			case 3: name = StringDecoder2.GetString(1580583513); break;
			}
			return name;
		// Variants 1 and 2 repeat variants 0 and 1 of the form above. Only variant 0 is its own.
		case 'ﻟ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583548); break;
			case 1: name = StringDecoder2.GetString(1580583922); break;
			case 2: name = StringDecoder2.GetString(1580583827); break;
			}
			return name;
		case 'ﺨ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583429); break;
			case 1: name = StringDecoder2.GetString(1580583827); break;
			}
			return name;
		case 'ﺠ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583442); break;
			case 1: name = StringDecoder2.GetString(1580583922); break;
			}
			return name;
		// Variant 1 is the shared key that also appears for reh, lam and the yeh form above.
		case 'ﺎ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583483); break;
			case 1: name = StringDecoder2.GetString(1580583768); break;
			}
			return name;
		// The last Arabic presentation form. Its variant 1 repeats variant 3 of the four-variant
		// form above.
		case 'ﭼ':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583617); break;
			case 1: name = StringDecoder2.GetString(1580583513); break;
			}
			return name;
		// The Hebrew presentation forms are written as escapes, in descending order from U+FB4B to
		// U+FB1F. Each is one precomposed char with its own keys, so a letter with a point passed
		// as one char hits its case here. The same text sent as a base letter and a separate point
		// would need two calls.
		case '\uFB4B':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583656); break;
			case 1: name = StringDecoder2.GetString(1580583672); break;
			case 2: name = StringDecoder2.GetString(1580583561); break;
			}
			return name;
		case '\uFB4A':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580583572); break;
			case 1: name = StringDecoder2.GetString(1580583589); break;
			case 2: name = StringDecoder2.GetString(1580583605); break;
			}
			return name;
		case '\uFB49':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586307); break;
			case 1: name = StringDecoder2.GetString(1580586322); break;
			}
			return name;
		case '\uFB47':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586363); break;
			case 1: name = StringDecoder2.GetString(1580586251); break;
			}
			return name;
		case '\uFB46':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586257); break;
			case 1: name = StringDecoder2.GetString(1580586275); break;
			}
			return name;
		case '\uFB44':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586443); break;
			case 1: name = StringDecoder2.GetString(1580586456); break;
			}
			return name;
		// Code points in this range that have no label, such as U+FB42, U+FB43 or U+FB45, go to
		// MapCharacter.
		case '\uFB41':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586471); break;
			case 1: name = StringDecoder2.GetString(1580586480); break;
			}
			return name;
		case '\uFB40':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586395); break;
			case 1: name = StringDecoder2.GetString(1580586411); break;
			}
			return name;
		case '\uFB3E':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586417); break;
			case 1: name = StringDecoder2.GetString(1580586049); break;
			}
			return name;
		case '\uFB3C':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586095); break;
			case 1: name = StringDecoder2.GetString(1580586105); break;
			}
			return name;
		case '\uFB3B':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580585985); break;
			case 1: name = StringDecoder2.GetString(1580586001); break;
			}
			return name;
		case '\uFB3A':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586047); break;
			case 1: name = StringDecoder2.GetString(1580586186); break;
			}
			return name;
		case '\uFB39':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586223); break;
			case 1: name = StringDecoder2.GetString(1580586239); break;
			}
			return name;
		case '\uFB38':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586117); break;
			case 1: name = StringDecoder2.GetString(1580586133); break;
			}
			return name;
		case '\uFB36':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586147); break;
			case 1: name = StringDecoder2.GetString(1580586829); break;
			}
			return name;
		// U+FB35 has four variants, 0 to 3. The neighbouring presentation forms have two or three.
		case '\uFB35':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586837); break;
			case 1: name = StringDecoder2.GetString(1580586853); break;
			case 2: name = StringDecoder2.GetString(1580586869); break;
			case 3: name = StringDecoder2.GetString(1580586759); break;
			}
			return name;
		case '\uFB34':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586797); break;
			case 1: name = StringDecoder2.GetString(1580586786); break;
			}
			return name;
		case '\uFB33':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586953); break;
			case 1: name = StringDecoder2.GetString(1580586971); break;
			}
			return name;
		case '\uFB32':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586979); break;
			case 1: name = StringDecoder2.GetString(1580586893); break;
			}
			return name;
		case '\uFB31':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586901); break;
			case 1: name = StringDecoder2.GetString(1580586917); break;
			}
			return name;
		// U+FB2D and U+FB2C have two variants each, and U+FB2B and U+FB2A below have three.
		case '\uFB2D':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586931); break;
			case 1: name = StringDecoder2.GetString(1580586584); break;
			}
			return name;
		case '\uFB2C':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586623); break;
			case 1: name = StringDecoder2.GetString(1580586503); break;
			}
			return name;
		case '\uFB2B':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586533); break;
			case 1: name = StringDecoder2.GetString(1580586549); break;
			case 2: name = StringDecoder2.GetString(1580586692); break;
			}
			return name;
		case '\uFB2A':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586733); break;
			case 1: name = StringDecoder2.GetString(1580586749); break;
			case 2: name = StringDecoder2.GetString(1580586639); break;
			}
			return name;
		// U+FB1F is the last listed character and has four variants. Hebrew presentation forms
		// between U+FB1F and U+FB2A have no cases.
		case '\uFB1F':
			switch (variant)
			{
			case 0: name = StringDecoder2.GetString(1580586647); break;
			case 1: name = StringDecoder2.GetString(1580586663); break;
			case 2: name = StringDecoder2.GetString(1580586674); break;
			case 3: name = StringDecoder2.GetString(1580585303); break;
			}
			return name;
		// Every char value without a label arrives here, including Latin letters, ASCII digits and
		// punctuation, and lone UTF-16 surrogate halves for characters outside the Basic
		// Multilingual Plane. The variant argument is dropped on this path.
		default:
			// The result of MapCharacter is returned unchanged. Unlike the listed cases, this path
			// does not pass through the empty-string fallback, so an unmatched variant makes no
			// difference here.
			return MapCharacter(character);
		}
	}
}
