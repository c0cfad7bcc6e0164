// Stand-in for NCover's licence check, NCover.Utilities.NCoverKey: it always refuses.
namespace NCover.Utilities
{
    /// <summary>
    /// The licence check.
    /// </summary>
    public static class NCoverKey
    {
        /// <summary>
        /// The check's outcome; None means a valid licence.
        /// </summary>
        public enum LicenseError
        {
            None,
            NoLicense
        }

        public static LicenseError CheckLicenseForErrors()
        {
            return LicenseError.NoLicense;
        }

        public static string TextForLicenseError(LicenseError error)
        {
            return "No valid NCover licence was found (" + error + ").";
        }
    }
}
