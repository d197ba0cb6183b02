/*
 * Wraps a CultureInfo that is looked up by culture name. It exposes a shortened display name, the
 * name itself, and a relative path to a flag image. ToString returns the display name, so lists
 * that show a Language without a template show that text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using TALRETRA.Utilities;

namespace TinyTrader.View
{

    #region public

    public class Language
    {
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public Language(string name)
        {
            // An unknown culture name makes GetCultureInfo throw, so no Language is created for
            // it.
            _cultureInfo = CultureInfo.GetCultureInfo(name);
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName
        {
            get
            {
                // Removes the region suffix for Italy and the United States. For example, "English
                // (United States)" becomes "English " before the final ToTrimmedString call. Other
                // regions keep their suffix.
                return _cultureInfo.DisplayName.ToTrimmedString().Replace("(Italy)", String.Empty).Replace("(United States)", String.Empty).ToTrimmedString();
            }
        }

        public string Name
        {
            get
            {
                return _cultureInfo.Name;
            }
        }

        public CultureInfo CultureInfo
        {
            get
            {
                return _cultureInfo;
            }
        }

        public object Flag
        {
            get
            {
                // The culture name goes straight into the file name, so "it-IT" gives
                // Images\it-ITFlagSmall.png.
                return String.Format(@"Images\{0}FlagSmall.png", _cultureInfo.Name);
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Culture info
        /// </summary>
        private readonly CultureInfo _cultureInfo;

    }

    #endregion public

}
