/// <summary>
/// Takes one untyped value per Put call and returns nothing.
/// </summary>
interface IValueSink {
    void Put(object value);
}
