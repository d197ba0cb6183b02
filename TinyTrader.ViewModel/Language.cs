/*
 * Wraps a culture looked up by name and exposes its name, a shortened display name and a flag
 * image path. ToString returns the display name, so the object can be shown directly in a list.
 */
using System.Globalization;
using TALRETRA.Utilities;


namespace TinyTrader.ViewModel
{
    public class Language
    {
        private readonly CultureInfo _cultureInfo;

        public Language(string name)
        {
            _cultureInfo = CultureInfo.GetCultureInfo(name);
        }
                
        public string DisplayName
        {
            get {
                // The country suffixes are cut, so with an English UI "English (United States)"
                // becomes "English".
                return _cultureInfo.DisplayName.ToTrimmedString().Replace("(Italy)",string.Empty).Replace("(United States)",string.Empty).ToTrimmedString();
                
            }
        }

        public string Name
        {
            get { return _cultureInfo.Name; }
        }

        public CultureInfo CultureInfo
        {
            get { return _cultureInfo; }
        }

        public object Flag
        {
            // The path is built from the culture name, so "it-IT" gives Images\it-ITFlagSmall.png.
            get { return string.Format(@"Images\{0}FlagSmall.png",_cultureInfo.Name); }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
