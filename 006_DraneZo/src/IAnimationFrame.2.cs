/*
 * Extends IRectangleTester with an integer duration and play and pause controls.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IAnimationFrame : IRectangleTester
{
  int GetDuration();

  void Play();

  void Pause();
}
