/// <summary>
/// Processes one page using its operator collection and resources.
/// </summary>
internal interface IPageProcessor
    {
        void Process(DraneZo.Page page, DraneZo.OperatorCollection operators, DraneZo.Resources resources);
    }
