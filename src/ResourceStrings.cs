/*
 * Fixed table from id to string; Lookup throws KeyNotFoundException for any id that is not listed.
 */
using System.Collections.Generic;

internal static class ResourceStrings
{
    private static readonly Dictionary<int, string> _strings = new Dictionary<int, string>
    {
        { -202449048, ", " }
    };

    public static string Lookup(int id)
    {
        return _strings[id];
    }
}
