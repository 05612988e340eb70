/*
 * Reads characters one at a time, classifies each through CodeTables5, and returns a code for it.
 * The class of the previous character is kept in state, and class 33 sets a flag that affects only
 * the next character. Reset returns to the start state 0xFF, in which the next character always
 * yields 4.
 */
using System.Globalization;

internal sealed class LineBreaker
{
	private byte state;
	private bool escaped;
	public LineBreaker()
	{
		this.Reset();
	}
	public void Reset()
	{
		// 0xFF means no character has been read since the last Reset.
		this.state = 0xFF;
		this.escaped = false;
	}
	public byte Next(char _Char)
	{
		byte type = CodeTables5.LookupCharCode(_Char);
		switch (type)
		{
			case 0:
			case 1:
			case 32:
			case 36:
				type = 2;
				break;
			case 31:
				UnicodeCategory category = char.GetUnicodeCategory(_Char);
				if (category == UnicodeCategory.NonSpacingMark || category == UnicodeCategory.SpacingCombiningMark)
				{
					type = 9;
				}
				else
				{
					type = 2;
				}
				break;
		}

		switch (this.state)
		{
			case 0xFF:
				this.state = type;

				// A combining mark (class 9) that comes first is stored as class 2.
				if (this.state == 9)
				{
					this.state = 2;
				}
				return 4;

			case 6:
			case 23:
			case 24:
				this.Reset();
				this.state = type;
				return 5;
			// State 11 followed by class 23 falls through to the checks below instead of
			// resetting.
			case 11:
				if (type != 23)
				{
					this.Reset();
					this.state = type;
					return 5;
				}
				break;
		}

		switch (type)
		{
			case 6:
			case 11:
			case 23:
			case 24:
				this.state = type;
				return 4;
			case 33:
				this.escaped = true;
				return 4;
			default:
				// The flag is cleared here, so it affects only the character right after the class
				// 33 one.
				bool unescape = this.escaped;
				this.escaped = false;

				byte action = CodeTables5.LookupCode(this.state, type);

				switch (action)
				{
					case 0:
					case 4:
						this.state = type;
						break;
					case 1:
						this.state = type;
						if (unescape)
						{
							return 1;
						}
						else
						{
							return 4;
						}
					case 2:
						if (unescape)
						{
							this.state = type;
							return 2;
						}
						return 4;

					case 3:
						if (unescape)
							this.state = type;

						return 3;
				}
				return action;
		}
	}
}
