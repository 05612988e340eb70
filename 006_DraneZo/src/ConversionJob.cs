/// <summary>
/// Runs one conversion inside a temporary scope, using the converter and evaluator that Initialize
/// builds from Inner. ProcessJob evaluates a value, binds it into a new scope set on the document,
/// and converts; the previous scope is restored in finally even on failure, and an IHandlerResult
/// thrown by the converter becomes a Failed binding.
/// </summary>
internal sealed class ConversionJob : WrapperBase2<JobInput>
{
	private DocumentConverter converter;

	private Evaluator evaluator;

	protected override void Initialize(PageContext2 context)
	{
		converter = new DocumentConverter(Inner.chms());
		evaluator = Evaluator.btje(Inner.chmq());
	}

	protected override ValueBinding2 ProcessJob(PageContext2 context)
	{
		Value2 value = evaluator.__n9c6a5aa9bc2bd7d9df971a27(context);
		ExecutionContext document = context.document;
		ArgumentNode argument = NameFormatter2.fnlg(document.alej(), value);
		ValueBase2 previousScope = document.alei().alsd;
		BindingScope scope = TypeResolver.gxto(document, argument, previousScope, true, true);
		document.algb(scope);
		try
		{
			return converter.aude(context);
		}
		catch (IHandlerResult ex)
		{
			return new ValueBinding2(CellFlags.Failed, ex.bpib(), (Handler2)Inner);
		}
		finally
		{
			document.algb(previousScope);
		}
	}
}
