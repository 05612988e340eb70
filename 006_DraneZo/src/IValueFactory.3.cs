/// <summary>
/// Creates a T0 from an HttpSession node and an attribute name.
/// </summary>
internal interface IValueFactory<T0> : any {
    T0 Create(HttpSession node, string attribute);
}
