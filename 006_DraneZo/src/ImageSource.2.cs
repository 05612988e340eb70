/// <summary>
/// Converts any object, with wrz options, into a qwv.
/// </summary>
internal interface ImageSource
{
    global::qwv Convert(object value, global::wrz options);
}
