/*
 * Stores waveforms keyed by their channel number and exposes each channel's samples through the
 * indexer.
 */
using System.Collections.Generic;

internal sealed class PageRegistry
{
	private readonly Dictionary<int, Waveform> waveforms = new Dictionary<int, Waveform>();

	public int Register(Waveform waveform)
	{
		Guard2.RequireNotNull(waveform, StringDecoder2.GetString(1580727349));
		// Dictionary.Add throws on a channel that is already registered, so each channel holds one
		// waveform.
		waveforms.Add(waveform.Channel(), waveform);
		return waveform.Channel();
	}

	public bool Contains(int channel)
	{
		return waveforms.ContainsKey(channel);
	}

	/// <summary>
	/// An unregistered channel throws KeyNotFoundException; check Contains first.
	/// </summary>
	public float[] this[int channel] => waveforms[channel].Samples();
}
