using System.Collections;

/// <summary>
/// Node list used as a stack: Push appends and returns the new count, and Pop removes the last
/// item.
/// </summary>
public class XMLNodeList : ArrayList
{
    public XMLNodeList() { }

    public XMLNode Pop()
    {
        XMLNode item = (XMLNode)this[Count - 1];
        this.Remove(item);
        return item;
    }

    public int Push(XMLNode item)
    {
        this.Add(item);
        return Count;
    }
}
