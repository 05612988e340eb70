using System;
using GalnoRas.Metadata.Common;
namespace GalnoRas.Metadata.Formats.Raw.Cr2;

/// <summary>
/// Represents CR2 Personal Func Values.
/// </summary>
public sealed class Cr2PersonalFuncValuesPackage : RawDictionaryBasePackage
{
    /// <summary>
    /// Value of PF1 key.
    /// </summary>
    public ushort PF1Value { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305606)).ToStruct<long>(0L); }

    /// <summary>
    /// Every value here is stored as a long, the type each getter asks ToStruct for. A getter and
    /// its setter must share one tag key; changing only one makes the getter fall back to its
    /// default.
    /// </summary>
    internal void SetPF1Value(ushort value) { this.SetValue(TagKeys.GetTagName(-510305606), (object)(long)value); }

    /// <summary>
    /// Value of PF2 key.
    /// </summary>
    public ushort PF2Value { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305653)).ToStruct<long>(0L); }

    /// <summary>
    /// An absent key reads as 0 through the 0L default, so a missing value and a stored zero cannot
    /// be told apart. This holds for every property here.
    /// </summary>
    internal void SetPF2Value(ushort value) { this.SetValue(TagKeys.GetTagName(-510305653), (object)(long)value); }

    /// <summary>
    /// Value of PF3 key.
    /// </summary>
    public ushort PF3Value { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305644)).ToStruct<long>(0L); }

    /// <summary>
    /// Widening a ushort to long loses nothing, so any value set here reads back unchanged. A
    /// larger long under the key wraps on the getter's cast in an unchecked context: 70000 reads as
    /// 4464.
    /// </summary>
    internal void SetPF3Value(ushort value) { this.SetValue(TagKeys.GetTagName(-510305644), (object)(long)value); }

    /// <summary>
    /// Value of PF4 Exposure Time Min key.
    /// </summary>
    public ushort PF4ExposureTimeMin { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305691)).ToStruct<long>(0L); }

    internal void SetPF4ExposureTimeMin(ushort value) { this.SetValue(TagKeys.GetTagName(-510305691), (object)(long)value); }

    /// <summary>
    /// Value of PF4 Exposure Time Max key.
    /// </summary>
    public ushort PF4ExposureTimeMax { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305668)).ToStruct<long>(0L); }

    /// <summary>
    /// Min and max sit under separate keys and are set independently; nothing here checks that the
    /// minimum does not exceed the maximum.
    /// </summary>
    internal void SetPF4ExposureTimeMax(ushort value) { this.SetValue(TagKeys.GetTagName(-510305668), (object)(long)value); }

    /// <summary>
    /// Value of PF5 Aperture Min key.
    /// </summary>
    public ushort PF5ApertureMin { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305701)).ToStruct<long>(0L); }

    internal void SetPF5ApertureMin(ushort value) { this.SetValue(TagKeys.GetTagName(-510305701), (object)(long)value); }

    /// <summary>
    /// Value of PF5 Aperture Max key.
    /// </summary>
    public ushort PF5ApertureMax { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305746)).ToStruct<long>(0L); }

    /// <summary>
    /// As with the exposure pair, aperture min and max are not checked against each other.
    /// </summary>
    internal void SetPF5ApertureMax(ushort value) { this.SetValue(TagKeys.GetTagName(-510305746), (object)(long)value); }

    /// <summary>
    /// Value of PF8 Bracket Shots key.
    /// </summary>
    public ushort PF8BracketShots { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305791)).ToStruct<long>(0L); }

    internal void SetPF8BracketShots(ushort value) { this.SetValue(TagKeys.GetTagName(-510305791), (object)(long)value); }

    /// <summary>
    /// Value of PF19 Shooting Speed Low key.
    /// </summary>
    public ushort PF19ShootingSpeedLow { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305765)).ToStruct<long>(0L); }

    internal void SetPF19ShootingSpeedLow(ushort value) { this.SetValue(TagKeys.GetTagName(-510305765), (object)(long)value); }

    /// <summary>
    /// Value of PF19 Shooting Speed High key.
    /// </summary>
    public ushort PF19ShootingSpeedHigh { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305808)).ToStruct<long>(0L); }

    /// <summary>
    /// Low and high shooting speeds are likewise independent values with no ordering enforced.
    /// </summary>
    internal void SetPF19ShootingSpeedHigh(ushort value) { this.SetValue(TagKeys.GetTagName(-510305808), (object)(long)value); }

    /// <summary>
    /// Value of PF20 Max Continous Shots key.
    /// </summary>
    public ushort PF20MaxContinousShots { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305844)).ToStruct<long>(0L); }

    internal void SetPF20MaxContinousShots(ushort value) { this.SetValue(TagKeys.GetTagName(-510305844), (object)(long)value); }

    /// <summary>
    /// Value of PF23 Shutter Button Time key.
    /// </summary>
    public ushort PF23ShutterButtonTime { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305880)).ToStruct<long>(0L); }

    /// <summary>
    /// The three PF23 times use separate keys; setting one leaves the others as they were.
    /// </summary>
    internal void SetPF23ShutterButtonTime(ushort value) { this.SetValue(TagKeys.GetTagName(-510305880), (object)(long)value); }

    /// <summary>
    /// Value of PF23 FE Lock Time key.
    /// </summary>
    public ushort PF23FELockTime { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305916)).ToStruct<long>(0L); }

    internal void SetPF23FELockTime(ushort value) { this.SetValue(TagKeys.GetTagName(-510305916), (object)(long)value); }

    /// <summary>
    /// Value of PF23 Post Release Time key.
    /// </summary>
    public ushort PF23PostReleaseTime { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305889)).ToStruct<long>(0L); }

    internal void SetPF23PostReleaseTime(ushort value) { this.SetValue(TagKeys.GetTagName(-510305889), (object)(long)value); }

    /// <summary>
    /// Value of PF25 AE Mode key.
    /// </summary>
    public ushort PF25AEMode { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305931)).ToStruct<long>(0L); }

    /// <summary>
    /// Each PF25 value is stored as the number given, with no range or enumeration check, so any
    /// ushort is accepted.
    /// </summary>
    internal void SetPF25AEMode(ushort value) { this.SetValue(TagKeys.GetTagName(-510305931), (object)(long)value); }

    /// <summary>
    /// Value of PF25 Metering Mode key.
    /// </summary>
    public ushort PF25MeteringMode { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305980)).ToStruct<long>(0L); }

    internal void SetPF25MeteringMode(ushort value) { this.SetValue(TagKeys.GetTagName(-510305980), (object)(long)value); }

    /// <summary>
    /// Value of PF25 Drive Mode key.
    /// </summary>
    public ushort PF25DriveMode { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305955)).ToStruct<long>(0L); }

    internal void SetPF25DriveMode(ushort value) { this.SetValue(TagKeys.GetTagName(-510305955), (object)(long)value); }

    /// <summary>
    /// Value of PF25 AF Mode key.
    /// </summary>
    public ushort PF25AFMode { get => (ushort)this.GetValue(TagKeys.GetTagName(-510305999)).ToStruct<long>(0L); }

    internal void SetPF25AFMode(ushort value) { this.SetValue(TagKeys.GetTagName(-510305999), (object)(long)value); }

    /// <summary>
    /// Value of PF25 AF Point Sel key.
    /// </summary>
    public ushort PF25AFPointSel { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306048)).ToStruct<long>(0L); }

    internal void SetPF25AFPointSel(ushort value) { this.SetValue(TagKeys.GetTagName(-510306048), (object)(long)value); }

    /// <summary>
    /// Value of PF25 Image Size key.
    /// </summary>
    public ushort PF25ImageSize { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306021)).ToStruct<long>(0L); }

    internal void SetPF25ImageSize(ushort value) { this.SetValue(TagKeys.GetTagName(-510306021), (object)(long)value); }

    /// <summary>
    /// Value of PF25 WB Mode key.
    /// </summary>
    public ushort PF25WBMode { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306065)).ToStruct<long>(0L); }

    internal void SetPF25WBMode(ushort value) { this.SetValue(TagKeys.GetTagName(-510306065), (object)(long)value); }

    /// <summary>
    /// Value of PF25 Parameters key.
    /// </summary>
    public ushort PF25Parameters { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306050)).ToStruct<long>(0L); }

    internal void SetPF25Parameters(ushort value) { this.SetValue(TagKeys.GetTagName(-510306050), (object)(long)value); }

    /// <summary>
    /// Value of PF25 Color Matrix key.
    /// </summary>
    public ushort PF25ColorMatrix { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306095)).ToStruct<long>(0L); }

    internal void SetPF25ColorMatrix(ushort value) { this.SetValue(TagKeys.GetTagName(-510306095), (object)(long)value); }

    /// <summary>
    /// Value of PF27 Value key.
    /// </summary>
    public ushort PF27Value { get => (ushort)this.GetValue(TagKeys.GetTagName(-510306133)).ToStruct<long>(0L); }

    internal void SetPF27Value(ushort value) { this.SetValue(TagKeys.GetTagName(-510306133), (object)(long)value); }
} 
