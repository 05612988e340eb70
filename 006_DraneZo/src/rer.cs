/*
 * Mutable holder of three flags, key and salt byte buffers, a counter and an offset, reached only
 * through get/set method pairs that make no checks.
 */
using System.Runtime.CompilerServices;

internal sealed class
#nullable disable
CryptoState
  {
  private bool ready;
  private bool dirty;
  private bool closed;
  private byte[] keyBuffer;
  private byte[] saltBuffer;
  private int counter;
  private int offset;

  public CryptoState()
  {
    // Starts with zero-filled 4-byte buffers, so the getters do not return null until a setter
    // replaces them.
    this.SetKeyBuffer(new byte[4]);
    this.SetSaltBuffer(new byte[4]);
  }

  internal bool GetReady() => this.ready;

  internal void SetReady(bool value) => this.ready = value;

  internal bool GetDirty() => this.dirty;

  internal void SetDirty(bool value) => this.dirty = value;

  internal bool GetClosed() => this.closed;

  internal void SetClosed(bool value) => this.closed = value;

  internal byte[] GetKeyBuffer() => this.keyBuffer;

  /// <summary>
  /// Stores the caller's array reference, so later changes the caller makes to that array show
  /// through.
  /// </summary>
  internal void SetKeyBuffer(byte[] value) => this.keyBuffer = value;

  internal byte[] GetSaltBuffer() => this.saltBuffer;

  internal void SetSaltBuffer(byte[] value) => this.saltBuffer = value;

  internal int GetCounter() => this.counter;

  internal void SetCounter(int value) => this.counter = value;

  internal int GetOffset() => this.offset;

  internal void SetOffset(int value) => this.offset = value;
}
