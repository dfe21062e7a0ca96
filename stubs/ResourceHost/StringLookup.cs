// Stand-in for the program's store of hidden strings (ResourceHost.StringLookup), whose data
// is not in this source. It decodes nothing: every call returns the number it is given as
// text, so the window and messages show numbers where the program's texts were.
namespace ResourceHost
{
    internal static class StringLookup
    {
        internal static string GetString(int number)
        {
            return number.ToString();
        }
    }
}
