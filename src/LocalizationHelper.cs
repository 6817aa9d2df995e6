using System.Globalization;
using SeeTec.TextResources;

namespace AdministrationTool
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Whether the tool has texts for the current UI culture or one of its parents.
        /// </summary>
        public static bool IsValidCulture()
        {
            for (CultureInfo culture = CultureInfo.CurrentUICulture; !culture.Equals(CultureInfo.InvariantCulture); culture = culture.Parent)
            {
                if (Resource1.ResourceManager.GetResourceSet(culture, true, false) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null stands for the Windows default and equals only itself.
        /// </summary>
        public static bool CulturesEqual(CultureInfo a, CultureInfo b)
        {
            return Equals(a, b);
        }
    }
}
