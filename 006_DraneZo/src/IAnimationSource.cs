using DraneZo;

using DraneZo.Annotations;

using DraneZo.Forms;

/// <summary>
/// Clone returns a new AnimationEffect rather than this interface type.
/// </summary>
internal interface IAnimationSource {
    AnimationEffect Clone();
}
