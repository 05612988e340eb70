/// <summary>
/// Every method returns IFluentBuilder, so name, value, pair and Build calls can be chained in one
/// expression.
/// </summary>
internal interface IFluentBuilder : IPathBuilderBase
{
  IFluentBuilder WithName(ITextRun name);

  IFluentBuilder Build();

  IFluentBuilder WithValue(ITextRun value);

  IFluentBuilder WithPair(ITextRun name, PdfDictionary value);
}
