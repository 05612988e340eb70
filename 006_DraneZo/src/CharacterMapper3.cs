internal sealed partial class CharacterMapper3
{
	/// <summary>
	/// Static lock object held by the class; no member shown here takes it.
	/// </summary>
	private static readonly object syncLock = new object();

	/// <summary>
	/// Two-step lookup: the map turns the numeric code into a name, and ReadCharLocked turns that
	/// name into the returned character.
	/// </summary>
	public static char ToCharacter(int code, BaseMap map)
	{
		return ReadCharLocked(map.GetName(code));
	}

	/// <summary>
	/// Returns the map code of the first variant name of the character that the map knows, trying
	/// the variant names in index order.
	/// </summary>
	public static int MeasureCharacter(char character, BaseMap map)
	{
		// The value is used as the number of variant indices to try. It comes from the switch
		// below, so it is never negative; for example 'ּ' gives 5, so indices 0 through 4 are
		// tried.
		int count = GetCharacterWidth(character);
		if (count == 0)
		{
			// A character with no variants returns -1 here without consulting the map. Callers
			// therefore get the same negative value as a character whose variants are all unknown.
			return -1;
		}
		// The count is at least 1 from here on, so the loop always assigns result. This starting
		// value is never returned.
		int result = 0;
		for (int i = 0; i < count; i++)
		{
			// Each index gives a different name for the same character, and the map resolves that
			// name to a code. A negative code means the map has no entry for that name.
			int value = map.GetCode(GetCharacterName(character, i));
			// Result is updated before the test, so a character whose variants are all unknown
			// returns the code from its last variant. For example, with variant codes -1, -1 the
			// method returns -1; with -1, 7 it returns 7.
			result = value;
			if (value >= 0)
			{
				// The first known variant wins, so the variant order decides which code a
				// character with several known names maps to.
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Despite its name, this returns a count of variant names, which MeasureCharacter loops over.
	/// Characters listed in the switch get a fixed count. Every other character gets 1 or 0,
	/// depending on MapCharacter.
	/// </summary>
	public static int GetCharacterWidth(char character)
	{
		// Each case group returns a constant count. Changing a character's group changes how many
		// GetCharacterName indices MeasureCharacter will query for it.
		switch (character)
		{
			case ' ':
			case '|':
			case '\u00A0':
			case '\u00AD':
			case '\u00AF':
			case '\u00B5':
			case '·':
			case 'Ċ':
			case 'ċ':
			case 'Đ':
			case 'đ':
			case 'Ė':
			case 'ė':
			case 'Ġ':
			case 'ġ':
			case 'Ģ':
			case 'ģ':
			case 'İ':
			case 'Ķ':
			case 'ķ':
			case 'Ļ':
			case 'ļ':
			case 'Ŀ':
			case 'ŀ':
			case 'Ņ':
			case 'ņ':
			case 'ŉ':
			case 'Ő':
			case 'ő':
			case 'Ŗ':
			case 'ŗ':
			case 'Ţ':
			case 'ţ':
			case 'Ű':
			case 'ű':
			case 'Ż':
			case 'ż':
			case 'ſ':
			case 'Ǿ':
			case 'ǿ':
			case 'ʼ':
			case 'ʽ':
			case '˜':
			case '̀':
			case '́':
			case '̃':
			case '̉':
			case '̣':
			case '΅':
			case 'ς':
			case 'ϑ':
			case 'ϒ':
			case 'ϕ':
			case 'ϖ':
			case 'Ё':
			case 'Ђ':
			case 'Ѓ':
			case 'Є':
			case 'Ѕ':
			case 'І':
			case 'Ї':
			case 'Ј':
			case 'Љ':
			case 'Њ':
			case 'Ћ':
			case 'Ќ':
			case 'Ў':
			case 'Џ':
			case 'А':
			case 'Б':
			case 'В':
			case 'Г':
			case 'Д':
			case 'Е':
			case 'Ж':
			case 'З':
			case 'И':
			case 'Й':
			case 'К':
			case 'Л':
			case 'М':
			case 'Н':
			case 'О':
			case 'П':
			case 'Р':
			case 'С':
			case 'Т':
			case 'У':
			case 'Ф':
			case 'Х':
			case 'Ц':
			case 'Ч':
			case 'Ш':
			case 'Щ':
			case 'Ъ':
			case 'Ы':
			case 'Ь':
			case 'Э':
			case 'Ю':
			case 'Я':
			case 'а':
			case 'б':
			case 'в':
			case 'г':
			case 'д':
			case 'е':
			case 'ж':
			case 'з':
			case 'и':
			case 'й':
			case 'к':
			case 'л':
			case 'м':
			case 'н':
			case 'о':
			case 'п':
			case 'р':
			case 'с':
			case 'т':
			case 'у':
			case 'ф':
			case 'х':
			case 'ц':
			case 'ч':
			case 'ш':
			case 'щ':
			case 'ъ':
			case 'ы':
			case 'ь':
			case 'э':
			case 'ю':
			case 'я':
			case 'ё':
			case 'ђ':
			case 'ѓ':
			case 'є':
			case 'ѕ':
			case 'і':
			case 'ї':
			case 'ј':
			case 'љ':
			case 'њ':
			case 'ћ':
			case 'ќ':
			case 'ў':
			case 'џ':
			case 'Ѣ':
			case 'ѣ':
			case 'Ѳ':
			case 'ѳ':
			case 'Ѵ':
			case 'ѵ':
			case 'Ґ':
			case 'ґ':
			case 'ә':
			case '֖':
			case '֗':
			case '֛':
			case '֣':
			case '֤':
			case '֥':
			case '֦':
			case '֧':
			case '֪':
			case '־':
			case '׀':
			case 'ׁ':
			case 'ׂ':
			case '׃':
			case 'װ':
			case 'ױ':
			case 'ײ':
			case '،':
			case '؛':
			case '؟':
			case 'آ':
			case 'أ':
			case 'ؤ':
			case 'إ':
			case 'ئ':
			case 'ا':
			case 'ب':
			case 'ة':
			case 'ت':
			case 'ث':
			case 'ج':
			case 'ح':
			case 'خ':
			case 'د':
			case 'ذ':
			case 'ز':
			case 'س':
			case 'ش':
			case 'ص':
			case 'ض':
			case 'ط':
			case 'ظ':
			case 'ع':
			case 'غ':
			case 'ف':
			case 'ق':
			case 'ك':
			case 'م':
			case 'ن':
			case 'ه':
			case 'و':
			case 'ى':
			case 'ي':
			case '٪':
			case '٫':
			case '٬':
			case 'ٹ':
			case 'پ':
			case 'چ':
			case 'ڈ':
			case 'ڑ':
			case 'ژ':
			case 'ڤ':
			case 'گ':
			case 'ں':
			case 'ہ':
			case 'ے':
			case '\u200C':
			case '―':
			case '‗':
			case '‛':
			case '‥':
			case '₡':
			case '₤':
			case '€':
			case '℅':
			case 'ℓ':
			case '№':
			case 'Ω':
			case '↨':
			case '⇐':
			case '⇒':
			case '⇔':
			case '∀':
			case '∃':
			case '∆':
			case '∇':
			case '∉':
			case '∟':
			case '∼':
			case '≅':
			case '⊂':
			case '⊃':
			case '⊆':
			case '⊇':
			case '⊕':
			case '⊗':
			case '⌐':
			case '⌠':
			case '⌡':
			case '░':
			case '▒':
			case '▓':
			case '■':
			case '□':
			case '▪':
			case '▫':
			case '▬':
			case '▲':
			case '►':
			case '▼':
			case '◄':
			case '○':
			case '●':
			case '◘':
			case '◙':
			case '◦':
			case '☺':
			case '☻':
			case '☼':
			case '♀':
			case '♂':
			case '♠':
			case '♣':
			case '♥':
			case '♫':
			case '\uFB2C':
			case '\uFB2D':
			case '\uFB31':
			case '\uFB32':
			case '\uFB33':
			case '\uFB34':
			case '\uFB36':
			case '\uFB38':
			case '\uFB39':
			case '\uFB3A':
			case '\uFB3B':
			case '\uFB3C':
			case '\uFB3E':
			case '\uFB40':
			case '\uFB41':
			case '\uFB44':
			case '\uFB46':
			case '\uFB47':
			case '\uFB49':
			case 'ﭼ':
			case 'ﺎ':
			case 'ﺠ':
			case 'ﺨ':
			case 'ﻧ':
			case 'ﻪ':
			case 'ﻬ':
			case 'ﻴ':
				// Characters in this largest group have two variant names, at indices 0 and 1.
				return 2;
			case 'ֽ':
			case 'ֿ':
			case 'א':
			case 'ב':
			case 'ג':
			case 'ה':
			case 'ו':
			case 'ז':
			case 'ח':
			case 'ט':
			case 'י':
			case 'כ':
			case 'ם':
			case 'מ':
			case 'ן':
			case 'נ':
			case 'ס':
			case 'ע':
			case 'ף':
			case 'פ':
			case 'ץ':
			case 'צ':
			case 'ש':
			case 'ת':
			case 'ر':
			case 'ل':
			case 'ٍ':
			case 'ِ':
			case 'ّ':
			case 'ْ':
			case '٠':
			case '١':
			case '٢':
			case '٣':
			case '٤':
			case '٥':
			case '٦':
			case '٧':
			case '٨':
			case '٩':
			case '٭':
			case '\uFB2A':
			case '\uFB2B':
			case '\uFB4A':
			case '\uFB4B':
			case 'ﻟ':
			case 'ﻳ':
				// Groups below this one hold fewer characters with larger counts, up to 25 for a
				// single character.
				return 3;
			case '֑':
			case 'ـ':
			case 'ً':
			case 'ٌ':
			case 'َ':
			case 'ُ':
			case '₪':
			case '\uFB1F':
			case '\uFB35':
			case 'ﻤ':
				return 4;
			case 'ּ':
				return 5;
			case 'ך':
			case 'ל':
				return 7;
			case 'ֳ':
				return 9;
			case 'ء':
				return 10;
			case 'ֱ':
			case 'ֲ':
			case 'ִ':
			case 'ֵ':
			case 'ֶ':
			case 'ַ':
			case 'ֻ':
				return 15;
			case 'ְ':
				return 18;
			case 'ֹ':
				return 19;
			case 'ד':
			case 'ק':
			case 'ר':
				return 23;
			case 'ָ':
				return 25;
		}
		// For characters not listed above, a non-empty mapping counts as exactly one variant name,
		// at index 0.
		if (MapCharacter(character) != string.Empty)
		{
			return 1;
		}
		// A zero count makes MeasureCharacter return -1 without calling the map.
		return 0;
	}
}
