/*
 * A serializable item that holds an enabled flag, a text string and a target Node behind plain
 * getters and setters, and hands itself to a visitor.
 */
using System;

[System.Serializable]
internal sealed class ConfigEntry2 : ItemBase3
{
    private bool enabled;
    
    private string text;
    
    private Node target;
    
    public bool GetEnabled()
    {
        return this.enabled;
    }
    
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    
    public string GetText()
    {
        return this.text;
    }
    
    public void SetText(string value)
    {
        this.text = value;
    }
    
    public Node GetTarget()
    {
        return this.target;
    }
    
    public void SetTarget(Node value)
    {
        this.target = value;
    }
    
    [System.Diagnostics.DebuggerStepThrough]
    public override void Process(IVisitor8 visitor)
    {
        // Passing this lets the compiler choose the Visit overload that best matches ConfigEntry2.
        visitor.Visit(this);
    }
}
