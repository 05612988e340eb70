/*
 * Read-only text styling: six colors, bold, italic, underline and strike flags, font size, line
 * height, letter and word spacing, box edges, width and height, opacity, blur, spread, offsets,
 * radius, rotation, decorations and positioned texts.
 */
using System;

using System.Drawing;

using System.Collections.Generic;



interface ITextAppearance {
  Color GetFillColor      ( ) ; 
  bool IsBold          ( ) ; 
  Color GetStrokeColor   ( ) ; 
  Color GetShadowColor      ( ) ; 
  Color GetBorderColor     ( ) ; 
  Color GetBackColor      ( ) ; 
  Color GetOutlineColor    ( ) ; 
  ITextDecoration GetTextDecoration       ( ) ; 
  /// <summary>
  /// Padding, margin and indent return ITextDecoration, the same type as the text decoration.
  /// </summary>
  ITextDecoration GetPadding      ( ) ; 
  ITextDecoration GetMargin      ( ) ; 
  ITextDecoration GetIndent      ( ) ; 
  float GetFontSize       ( ) ; 
  float GetLineHeight      ( ) ; 
  float GetLetterSpacing       ( ) ; 
  float GetWordSpacing      ( ) ; 
  float GetTop       ( ) ; 
  float GetRight       ( ) ; 
  float GetBottom        ( ) ; 
  float GetLeft  ( ) ; 
  float GetWidth        ( ) ; 
  float GetHeight   ( ) ; 
  float GetOpacity       ( ) ; 
  float GetBlur     ( ) ; 
  float GetSpread  ( ) ; 
  float GetOffsetX       ( ) ; 
  float GetOffsetY     ( ) ; 
  float GetRadius        ( ) ; 
  float GetRotation    ( ) ; 
  bool IsItalic     ( ) ; 
  bool IsUnderlined           ( ) ; 
  bool IsStriked   ( ) ; 
  /// <summary>
  /// Each positioned text pairs a PointF with its string.
  /// </summary>
  IEnumerable< Tuple< PointF, string>> GetPositionedTexts  ( ) ; 
}
