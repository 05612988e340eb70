/*
 * Maps a ParseResult to the StyleApplier3 handler for its type. The constructor creates one
 * handler of each kind over the same ScriptWriter, and Convert returns whichever shared instance
 * matches. Three static settings — a name, an enabled flag and a list of attribute names — are
 * shared by every instance. They are read only during construction, so they must be set before a
 * registry is created.
 */
using System;
using System.Collections.Generic;

internal sealed class ElementHandlerRegistry : IConverter
{
	private readonly ImageLogger imageLogger;

	private readonly CubicBezierPathWriter bezierPathWriter;

	private readonly PositionReporter positionReporter;

	private readonly PathCommandBuilder pathCommandBuilder;

	private readonly EscapedTextEmitter escapedTextEmitter;

	private readonly SyncHandler syncHandler;

	private readonly TreeWalker4 treeWalker;

	private readonly ChainedLinkResolver linkResolver;

	private static string currentName;

	private static bool enabled;

	private static IList<string> attributeNames;

	internal ElementHandlerRegistry(ScriptWriter docPro_)
	{
		// The handler receives the static name and flag as they stand at construction time.
		this.imageLogger = new ImageLogger(docPro_, ElementHandlerRegistry.GetCurrentName(), ElementHandlerRegistry.IsEnabled());
		this.bezierPathWriter = new CubicBezierPathWriter(docPro_);
		this.positionReporter = new PositionReporter(docPro_);
		this.pathCommandBuilder = new PathCommandBuilder(docPro_);
		this.escapedTextEmitter = new EscapedTextEmitter(docPro_);
		// These three handlers also receive this registry as their IConverter.
		this.treeWalker = new TreeWalker4(docPro_, this);
		this.syncHandler = new SyncHandler(docPro_, this);
		this.linkResolver = new ChainedLinkResolver(docPro_, this);
		this.ApplyAttributeNames(docPro_);
	}

	internal static string GetCurrentName()
	{
		return ElementHandlerRegistry.currentName;
	}

	internal static void SetCurrentName(string authorName_)
	{
		ElementHandlerRegistry.currentName = authorName_;
	}

	internal static bool IsEnabled()
	{
		return ElementHandlerRegistry.enabled;
	}

	internal static void SetEnabled(bool localize_)
	{
		ElementHandlerRegistry.enabled = localize_;
	}

	internal static IList<string> GetAttributeNames()
	{
		return ElementHandlerRegistry.attributeNames;
	}

	internal static void SetAttributeNames(IList<string> annoationPropertyNames_)
	{
		ElementHandlerRegistry.attributeNames = annoationPropertyNames_;
	}

	private void ApplyAttributeNames(ScriptWriter docPro_)
	{
		// Passes the list last given to SetAttributeNames, or null if it was never called.
		docPro_.AddAttributes(ElementHandlerRegistry.GetAttributeNames());
	}

	public StyleApplier3 Convert(ParseResult docPro_)
	{
		StyleApplier3 commandSpecialist = null;
		// These are exact runtime-type comparisons, so subclasses of the listed types match none
		// of them. Only BaseOffset is tested with is, and it is tested last, so a listed type that
		// also derives from BaseOffset keeps its own handler. Any other input yields null.
		if (docPro_.GetType() == typeof(LayoutBlock))
		{
			commandSpecialist = this.imageLogger;
		}
		else if (docPro_.GetType() == typeof(VisitableNode4))
		{
			commandSpecialist = this.bezierPathWriter;
		}
		else if (docPro_.GetType() == typeof(PolylineShape))
		{
			commandSpecialist = this.pathCommandBuilder;
		}
		else if (docPro_.GetType() == typeof(TargetBinding))
		{
			commandSpecialist = this.positionReporter;
		}
		else if (docPro_.GetType() == typeof(BoxLayout))
		{
			commandSpecialist = this.escapedTextEmitter;
		}
		else if (docPro_.GetType() == typeof(Offset2))
		{
			commandSpecialist = this.syncHandler;
		}
		else if (docPro_.GetType() == typeof(LayoutBox))
		{
			commandSpecialist = this.linkResolver;
		}
		else if (docPro_ is BaseOffset)
		{
			commandSpecialist = this.treeWalker;
		}
		return commandSpecialist;
	}
}
