/*
 * Holds process-wide settings in a replaceable static instance. The constructor picks a separator
 * kind and two setting strings depending on InitState.IsReady, and QueryAmount passes them with
 * the access and secret keys into a lookup that returns a ledger amount. Several methods hand this
 * instance to a call resolved through ResourceLoader7, and the static helpers report toggle states
 * by comparing bufferSize with 256.
 */
using System;

internal sealed class ServiceSettings
{
	private string accessKey;

	private string secretKey;

	private SeparatorKind separatorKind;

	private string firstSetting;

	private string secondSetting;

	/// <summary>
	/// Starting at 4096 means the parameterless GetToggleState reports Off and IsBufferInRange is
	/// false until bufferSize is changed.
	/// </summary>
	private int bufferSize = 4096;

	public ServiceSettings()
	{
		bool ready = InitState.IsReady();
		if (ready)
		{
			separatorKind = SeparatorKind.KindTwo;
			firstSetting = StringDecoder2.GetString(1581225331);
			secondSetting = StringDecoder2.GetString(1581225236);
		}
		else
		{
			separatorKind = SeparatorKind.KindThree;
			firstSetting = StringDecoder2.GetString(1580478045);
			secondSetting = StringDecoder2.GetString(1580478054);
		}
	}

	/// <summary>
	/// Created during type initialization; ResetInstance replaces it with a fresh object,
	/// discarding the old object's state.
	/// </summary>
	internal static ServiceSettings Instance = new ServiceSettings();

	public static ServiceSettings GetInstance()
	{
		return Instance;
	}

	internal bool InvokeRemote(string first, string second)
	{
		object[] args = new object[3];
		args[0] = this;
		args[1] = first;
		args[2] = second;
		return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "f4eu8Ci+()", args);
	}

	private bool ContainsKnownLabel(ResultList results)
	{
		bool result = false;
		// A null or empty list yields false; only the first result's label is checked,
		// lower-cased, for any of three substrings.
		bool hasItems = results != null && results.Count > 0;
		if (hasItems)
		{
			string text = results[0].GetLabel();
			if (text != null)
			{
				text = text.ToLower();
				bool matches = text.IndexOf(StringDecoder2.GetString(1580477963)) != -1 || text.IndexOf(StringDecoder2.GetString(1580477982)) != -1 || text.IndexOf(StringDecoder2.GetString(1580477999)) != -1;
				if (matches)
				{
					result = true;
				}
			}
		}
		return result;
	}

	internal static ToggleState3 GetToggleState()
	{
		// A null Instance yields Off instead of throwing; only a bufferSize of exactly 256 gives
		// On.
		return (Instance == null || Instance.bufferSize != 256) ? ToggleState3.Off : ToggleState3.On;
	}

	internal static bool IsBufferInRange()
	{
		// True only for 257 through 271, so 256 itself does not count.
		return Instance.bufferSize > 256 && Instance.bufferSize < 272;
	}

	internal static ToggleState3 GetToggleState(ExecutionMode mode)
	{
		if (GetToggleState() == ToggleState3.On)
		{
			return ToggleState3.On;
		}
		// Otherwise On only when bufferSize equals 256 plus the mode's numeric value; for example,
		// a mode with value 3 needs bufferSize 259.
		return (Instance.bufferSize == 256 + (int)mode) ? ToggleState3.On : ToggleState3.Off;
	}

	internal static void ResetInstance()
	{
		Instance = new ServiceSettings();
	}

	internal decimal InvokeDecimal()
	{
		object[] args = new object[1];
		args[0] = this;
		return (decimal)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), ";/'c\\Ci+'p", args);
	}

	internal decimal QueryAmount()
	{
		// Both keys must be set, or this throws before any configuration is built.
		if (accessKey == null || secretKey == null)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580478159));
		}
		decimal result = default(decimal);
		try
		{
			ConfigurationWrapper configuration = new ConfigurationWrapper(separatorKind, firstSetting, secondSetting);
			ResultList results = configuration.CreateEditor().fauv(StringDecoder2.GetString(1580717323), null, null, null, accessKey, secretKey);
			bool empty = results == null || results.Count <= 0;
			if (empty)
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580478088));
			}
			ContentHolder first = results[0];
			// Entries are fetched using the offset of the first result only; later results are
			// ignored.
			EntryCollection13 entries = configuration.CreateEditor().fauy(first.GetOffset());
			bool hasEntries = entries != null && entries.Count > 0;
			if (hasEntries)
			{
				// The first entry whose description matches supplies the amount; with no match the
				// method returns decimal zero.
				foreach (LedgerEntry current in entries)
				{
					bool matches = current.GetDescription().Equals(StringDecoder2.GetString(1580478120));
					if (matches)
					{
						result = current.GetAmount();
						break;
					}
				}
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
		return result;
	}

	internal void RunSetup()
	{
		object[] args = new object[1];
		args[0] = this;
		ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
		invoker.hnie(ResourceLoader7.dzdk(), "95/-VCi+(@", args);
	}

	internal string GetVersionString()
	{
		object[] args = new object[1];
		args[0] = this;
		return (string)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "'PV;tCi+'M", args);
	}

	internal static void ResetBufferSize()
	{
		// Restores the constructor's default, so the parameterless GetToggleState reports Off and
		// IsBufferInRange is false again.
		Instance.bufferSize = 4096;
	}
}
