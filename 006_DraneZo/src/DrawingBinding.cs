/*
 * Describes StyleElement for scripts with four read-write attributes and answers function calls on
 * it by name. Getter calls return the element's content, media or title as a new node. Setter
 * calls store args[0].ToString() and then return whatever the base CallFunction gives for the same
 * call. Content accepts two names for getting and two for setting.
 */
using System;

internal sealed class DrawingBinding : AttributeBinderBase
{
    private static readonly Type drawingType;

    static DrawingBinding()
    {
        drawingType = typeof(StyleElement);
    }

    public override void RegisterDefaults()
    {
        RegisterAttribute(ResourceStrings.GetString(990261335), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990771192), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990109054), AttributeFlags.ReadWrite);
        RegisterAttribute(ResourceStrings.GetString(990425675), AttributeFlags.ReadWrite);
    }

    public override Type ElementType
    {
        get { return drawingType; }
    }

    protected override Type BaseType
    {
        get { return ElementSupport.BaseElementType; }
    }

    /// <summary>
    /// The target's value is cast directly to StyleElement, so calls on any other value throw
    /// InvalidCastException. A name that matches none of the branches throws LookupException.
    /// </summary>
    protected override AttributeNode CallFunction(string name, AttributeNode target, AttributeNode[] args)
    {
        StyleElement element = (StyleElement)target.GetValue();
        if (name == ResourceStrings.GetString(990261319) || name == ResourceStrings.GetString(990857278))
        {
            return CreateNode(element.GetContent());
        }
        if (name == ResourceStrings.GetString(990261427) || name == ResourceStrings.GetString(990857262))
        {
            // Setters read only args[0], so an empty argument array throws
            // IndexOutOfRangeException.
            element.SetContent(args[0].ToString());
            return base.CallFunction(name, target, args);
        }
        if (name == ResourceStrings.GetString(990261423))
        {
            return CreateNode(element.GetMedia());
        }
        if (name == ResourceStrings.GetString(990261405))
        {
            element.SetMedia(args[0].ToString());
            return base.CallFunction(name, target, args);
        }
        if (name == ResourceStrings.GetString(990261379))
        {
            return CreateNode(element.GetTitle());
        }
        if (name == ResourceStrings.GetString(990261501))
        {
            element.SetTitle(args[0].ToString());
            return base.CallFunction(name, target, args);
        }
        throw new LookupException(ResourceStrings.GetString(990261487));
    }
}
