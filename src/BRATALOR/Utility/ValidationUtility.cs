using System.Globalization;

namespace BRATALOR.Utility
{
    /// <summary>
    /// Checks on the text users type into forms.
    /// </summary>
    public static class ValidationUtility
    {
        /// <summary>
        /// True for an optionally signed whole number that fits in an int ("-100", "25");
        /// false for "", null, "abc" or "1.5".
        /// </summary>
        public static bool IsInteger(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number);
        }
    }
}
