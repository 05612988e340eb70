/*
 * Display state holding rotation, smoothing, antialiasing, page index, resolution, current tile
 * and source, plus an image store; GetImages returns it as an int-keyed dictionary, GetImage takes
 * an int index, and CreateSource builds a tile from an element reference.
 */
using System.Collections.Generic;

internal interface IDisplayState
{
  void SetCurrentRotation(int rotation);

  bool Smoothing();

  void Smoothing(bool value);

  void SetAntialiasing(bool value);

  int PageIndex();

  void PageIndex(int value);

  ImageTile Current();

  void Current(ImageTile value);

  int Resolution();

  void Resolution(int value);

  ElementRef Source();

  void Source(ElementRef value);

  void DecodeImage(byte[] data);

  void PlaceAt(float x, float y);

  void ClearAll();

  void PruneEmpty();

  void RemoveCurrent();

  IDictionary<int, ImageTile> GetImages();

  ImageTile GetImage(int index);

  ImageTile CreateSource(ElementRef source);

  ColorValue8 ApplyStep(ColorValue8 color);
}
