/*
 * Accepts one handler object per Handle call.
 */
using System.Drawing.Drawing2D;

interface IHandlerSink {
  void Handle  ( IHandler2 handler ) ; 
}
