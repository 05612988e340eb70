/*
 * Receives one object value per Receive call.
 */
using System.Drawing.Drawing2D;

interface IValueSink2 {
  void Receive ( object value ) ; 
}
