/// <summary>
/// Holds seven numeric channel fields, each starting at -10 to mean "unset", plus primary and
/// active flags that follow source and gain. LoadSettings parses "id,value" pairs into the fields
/// through ApplyValue. Serialize writes each set field back as the same kind of pair after a prefix
/// and ends with a semicolon. ApplyTo chooses which render calls to make according to which fields
/// hold in-range values. Setting source to 1 or gain to 1..7 switches a flag on, and setting a flag
/// directly overwrites source or gain.
/// </summary>
internal abstract class ChannelSettings : ValueBase3
{
	private bool primary;

	private bool active;

	public abstract override string Describe();

	public abstract bool IsExtended();

	/// <summary>
	/// The -10 start value is what Serialize skips as unset, and it also falls outside every range
	/// check in ApplyTo.
	/// </summary>
	private int channel = -10;

	private int mode = -10;

	private float bandwidth = -10f;

	private float frequency = -10f;

	private int source = -10;

	private int gain = -10;

	private int offset = -10;

	public virtual int GetMode()
	{
		return mode;
	}

	public virtual void SetMode(int value)
	{
		mode = value;
	}

	public virtual float GetBandwidth()
	{
		return bandwidth;
	}

	public virtual void SetBandwidth(float value)
	{
		bandwidth = value;
	}

	public virtual float GetFrequency()
	{
		return frequency;
	}

	public virtual void SetFrequency(float value)
	{
		frequency = value;
	}

	public virtual int GetChannel()
	{
		return channel;
	}

	public virtual void SetChannel(int value)
	{
		channel = value;
	}

	public virtual int GetSource()
	{
		return source;
	}

	public virtual void SetSource(int value)
	{
		source = value;
		// This only switches primary on when source is 1; any other source leaves the flag as it
		// was.
		UpdatePrimary();
	}

	public virtual int GetGain()
	{
		return gain;
	}

	public virtual void SetGain(int value)
	{
		gain = value;
		// A gain of 1..7 switches active on; zero or a negative gain does not clear it.
		UpdateActive();
	}

	public virtual int GetOffset()
	{
		return offset;
	}

	public virtual void SetOffset(int value)
	{
		offset = value;
	}

	public virtual bool IsActive()
	{
		return active;
	}

	public virtual void SetActive(bool value)
	{
		active = value;
		// Switching the flag forces gain to 0 (off) or 3 (on), so the flag and gain agree
		// afterwards.
		if (!active)
		{
			gain = 0;
		}
		else
		{
			gain = 3;
		}
	}

	public virtual bool IsPrimary()
	{
		return primary;
	}

	public virtual void SetPrimary(bool value)
	{
		primary = value;
		// Turning primary off sets source to 0 and turning it on sets 1, which matches what
		// UpdatePrimary expects.
		if (!primary)
		{
			source = 0;
		}
		else
		{
			source = 1;
		}
	}

	public override int LoadSettings(string settings)
	{
		// The first two characters are skipped, so input of length 2 or less loads nothing; after
		// that, tokens alternate id and value, e.g. "xx6,3" sets gain 3 and switches active on.
		// The result is 0 in every case.
		if (settings.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(settings.Substring(2), ",");
			while (tokenizer.gwth())
			{
				int id = int.Parse(tokenizer.gwti());
				float value = float.Parse(tokenizer.gwti(), ValueBase3.bmmv);
				ApplyValue(id, value);
			}
		}
		return 0;
	}

	public override void ApplyTo(RenderContext2 context)
	{
		// Bit mask: 1 means frequency is within 0..32767.998, 2 means primary or active is set,
		// and 4 means offset is within 0..65535.
		int numberRegister = 0;
		if (frequency >= 0f && frequency <= 32767.998f)
		{
			numberRegister++;
		}
		if (primary || active)
		{
			numberRegister += 2;
		}
		if (offset >= 0 && offset <= 65535)
		{
			numberRegister += 4;
		}
		// Passed to the unconditional call below; it is false only when mode is 1.
		bool bold = true;
		if (mode == 1)
		{
			bold = false;
		}
		// Values 5..7 (a valid offset plus anything else) take the full call. For example,
		// frequency 12 with active set and offset still -10 gives 1+2=3, which takes the third
		// branch. A value of 0 makes none of these calls.
		if (4 < numberRegister)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n59b6cb57b1500848d1ae5191(CharsetMapper.bhev(offset), active, primary, (int)frequency, bold, IsExtended());
		}
		else if (4 == numberRegister)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n70eedf2e02afc7ce262ca871(CharsetMapper.bhev(offset), IsExtended());
		}
		else if (3 == numberRegister)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n1d169b2529c2128d86088a5c(primary, active, frequency, IsExtended());
		}
		else if (2 == numberRegister)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n3cb8569b33affa04ceb51462(primary, active, IsExtended());
		}
		else if (1 == numberRegister)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n5e63f46f804df965bb544b80(frequency, IsExtended());
		}
		context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__n1b37ceb13acedd53238d0449(bold, IsExtended());
		// Bandwidth must lie in 0.1..576 and is used only when frequency is outside the open
		// range. At a frequency of exactly 0 both the frequency bit and bandwidth apply.
		if (bandwidth >= 0.1f && bandwidth <= 576f && (frequency <= 0f || frequency >= 32767.998f))
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__naf0dcb558f85b1d0261733a3(bandwidth, IsExtended());
		}
		// An unset gain (-10) fails this range and is not sent.
		if (gain >= -7 && gain <= 7)
		{
			context.__nb905b5d755922750d24dffae().__n0143df6be2e2a8bc2a66b6ee().__nc123b52dc6a4415e16a66b12(gain, IsExtended());
		}
	}

	/// <summary>
	/// Writes ids 1..7 in field order after the prefix. For example, prefix "ab" with mode 2 and
	/// gain 3 yields "ab2,2,6,3;".
	/// </summary>
	public string Serialize(string prefix)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(prefix);
		if (channel != -10)
		{
			stringBuilder.Append(1);
			stringBuilder.Append(',');
			stringBuilder.Append(channel);
			stringBuilder.Append(',');
		}
		if (mode != -10)
		{
			stringBuilder.Append(2);
			stringBuilder.Append(',');
			stringBuilder.Append(mode);
			stringBuilder.Append(',');
		}
		if (bandwidth != -10f)
		{
			stringBuilder.Append(3);
			stringBuilder.Append(',');
			// Float fields go through the shared formatter with ValueBase3.bmmu, while integer
			// fields are appended directly.
			string value = __n7504658cfab83d4f65d4ef0a(bandwidth, ValueBase3.bmmu);
			stringBuilder.Append(value);
			stringBuilder.Append(',');
		}
		if (frequency != -10f)
		{
			stringBuilder.Append(4);
			stringBuilder.Append(',');
			string value2 = __n7504658cfab83d4f65d4ef0a(frequency, ValueBase3.bmmu);
			stringBuilder.Append(value2);
			stringBuilder.Append(',');
		}
		if (source != -10)
		{
			stringBuilder.Append(5);
			stringBuilder.Append(',');
			stringBuilder.Append(source);
			stringBuilder.Append(',');
		}
		if (gain != -10)
		{
			stringBuilder.Append(6);
			stringBuilder.Append(',');
			stringBuilder.Append(gain);
			stringBuilder.Append(',');
		}
		if (offset != -10)
		{
			stringBuilder.Append(7);
			stringBuilder.Append(',');
			stringBuilder.Append(offset);
		}
		// Removes the comma left after the last field written, since only offset omits it.
		char c = stringBuilder[stringBuilder.Length - 1];
		if (c == ',')
		{
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Integer fields truncate the parsed float, and ids outside 1..7 are ignored.
	/// </summary>
	private void ApplyValue(int id, float value)
	{
		switch (id)
		{
		case 1:
			channel = (int)value;
			break;
		case 2:
			mode = (int)value;
			break;
		case 3:
			bandwidth = value;
			break;
		case 4:
			frequency = value;
			break;
		case 5:
			source = (int)value;
			UpdatePrimary();
			break;
		case 6:
			gain = (int)value;
			UpdateActive();
			break;
		case 7:
			offset = (int)value;
			break;
		}
	}

	private void UpdatePrimary()
	{
		if (source == 1)
		{
			primary = true;
		}
	}

	private void UpdateActive()
	{
		if (gain > 0 && gain < 8)
		{
			active = true;
		}
	}
}
