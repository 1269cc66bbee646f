// Stand-in for the ArabicSupport text-shaping plugin: the text passes through unchanged.
namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string str)
        {
            return str;
        }
    }
}
