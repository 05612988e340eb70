/// <summary>
/// Sets volume, balance and mute, and reports the state as rvd.
/// </summary>
internal interface IVolumeControl {
  void SetVolume(double volume);
  void SetBalance(double balance);
  void SetMuted(bool muted);
  rvd GetState();
}
