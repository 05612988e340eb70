/// <summary>
/// Dispatch surface with six overloads, one each for line, text, shape, image, group and path
/// elements. Each overload takes the element and an IActionTarget, and the compiler picks it from
/// the element's static type.
/// </summary>
internal interface IVisitorDispatch
    {
        void Dispatch(LineElement element, IActionTarget target);

        void Dispatch(TextElement element, IActionTarget target);

        void Dispatch(ShapeElement element, IActionTarget target);

        void Dispatch(ImageElement element, IActionTarget target);

        void Dispatch(GroupElement element, IActionTarget target);

        void Dispatch(PathElement element, IActionTarget target);
    }
