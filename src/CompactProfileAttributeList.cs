/*
 * Holds a Name string and a Data string, both settable and null until assigned.
 */
using System.Resources;

internal class CompactProfileAttributeList
{
    public string Data
    {
        get { return _data; }
        set { _data = value; }
    }

    string _data;

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    string _name;
}
