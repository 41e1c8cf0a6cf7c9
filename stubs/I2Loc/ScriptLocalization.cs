// Stand-in for I2 Localization's ScriptLocalization (I2.Loc): no translation data exists, so a term translates to itself.
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// Returns the term itself.
        /// </summary>
        public static string Get(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return Term;
        }
    }
}
