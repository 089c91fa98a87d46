namespace BrivaVik.Utils
{
    public static class StringExtensions
    {
        /// <summary>
        /// Puts value where the text has the # marker.
        /// </summary>
        public static string ReplaceHashtag(this string text, string value)
        {
            return text.Replace("#", value);
        }
    }
}
