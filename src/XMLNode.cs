/*
 * Hashtable-based XML tree with path lookup. GetObject splits a path on '>' and walks it. A name
 * that resolves to a list must be followed by a numeric index choosing the child node, and any
 * other value is returned at once. The typed getters cast that result, giving null on a type
 * mismatch.
 */
using System;
using System.Collections;

public class XMLNode : Hashtable
{
    public XMLNode()
    {
    }

    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }

    public XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }

    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }

    private Object GetObject(string path)
    {
        string[] parts = path.Split(">".ToCharArray());

        XMLNode parent = this;
        XMLNodeList nodes = null;
        bool fromArray = false;

        for (int i = 0; i < parts.Length; i++)
        {
            if (fromArray)
            {
                // For "book>0>title", this reads the list under book, takes item 0, then returns
                // its title entry.
                parent = (XMLNode)nodes[int.Parse(parts[i])];
                fromArray = false;
                continue;
            }

            object child = parent[parts[i]];
            if (child is ArrayList)
            {
                nodes = (XMLNodeList)child;
                fromArray = true;
            }
            else
            {
                return child;
            }
        }

        if (fromArray)
            return nodes;

        return parent;
    }
}
