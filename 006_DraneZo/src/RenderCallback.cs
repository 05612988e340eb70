/// <summary>
/// Handler taking a sender and an IntPairEventArgs and returning nothing.
/// </summary>
internal delegate void RenderCallback(object sender, IntPairEventArgs e);
