/*
 * Disposable stream state with an integer position, length and capacity, an open flag, and two
 * Length-typed values for state and mode. Each of these can be read and set.
 */
using System;

internal interface IStreamContext : ajt, IElementTree, LayoutNode, IDisposable
{
  int GetPosition();

  void SetPosition(int position);

  Length GetState();

  void SetState(Length state);

  bool IsOpen();

  void SetOpen(bool open);

  int GetLength();

  void SetLength(int length);

  int GetCapacity();

  void SetCapacity(int capacity);

  Length GetMode();

  void SetMode(Length mode);
}
