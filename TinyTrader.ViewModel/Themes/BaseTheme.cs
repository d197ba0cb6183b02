/*
 * Maps each ThemeType value to a BaseTheme whose ResourceDictionary is loaded from a WPF theme
 * assembly or from the TALRETRA.CustomControls.WPF assembly. GetTheme picks the resource path by a
 * switch and loads it with Application.LoadComponent; AvailableThemes calls GetTheme for every
 * enum value on first read and caches the result, so every dictionary is loaded at that point, not
 * when a theme is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Reflection;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;
using TALRETRA.YahooHelper.Finance.API;
using TALRETRA.CustomControls.WPF;

namespace TinyTrader.ViewModel.Themes
{
    /// <summary>
    /// Base theme
    /// </summary>
    public class BaseTheme
    {
        #region "Variables"

        /// <summary>
        /// Null until AvailableThemes is first read.
        /// </summary>
        private static List<BaseTheme> _availableThemes;

        #endregion

        #region "Enums"

        public enum ThemeType
        {
            Default,
            AeroNormal,
            BubbleCreme,
            BureauBlack,
            BureauBlue,
            ExpressionLight,
            LunaNormal,
            LunaMetallic,
            LunaHomeStead,
            Royale,
            WhistlerBlue
        }

        #endregion

        #region "Properties"

        public static List<BaseTheme> AvailableThemes
        {
            get
            {
                if (_availableThemes == null)
                {
                    _availableThemes = System.Enum.GetValues(typeof(ThemeType)).Cast<ThemeType>().Select(themeType => BaseTheme.GetTheme(themeType)).ToList();
                }
                return _availableThemes;
            }
        }

        /// <summary>
        /// Left null for ThemeType.Default, which takes the default branch of GetTheme.
        /// </summary>
        public ResourceDictionary ResourceDictionary { get; set; }

        private ThemeType _theme;

        public string Name
        {
            get
            {
                return Theme.ToTrimmedString();
            }
        }

        public ThemeType Theme
        {
            get { return _theme; }
            private set { _theme = value; }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Private, so instances come only from GetTheme, which sets Theme.
        /// </summary>
        private BaseTheme()
        {
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Five values map to fixed resource paths in WPF theme assemblies, five to XAML files in
        /// the custom controls assembly named after the value, and Default to no dictionary at all.
        /// </summary>
        public static BaseTheme GetTheme(ThemeType theme)
        {
            var baseTheme = new BaseTheme { Theme = theme };

            Uri resourceUri;
            switch (theme)
            {
                case ThemeType.AeroNormal:
                    resourceUri = new Uri("PresentationFramework.Aero;V3.0.0.0;31bf3856ad364e35;component\\themes/Aero.NormalColor.xaml", UriKind.Relative);
                    break;
                case ThemeType.LunaNormal:
                    resourceUri = new Uri("PresentationFramework.Luna;V3.0.0.0;31bf3856ad364e35;component\\themes/Luna.NormalColor.xaml", UriKind.Relative);
                    break;
                case ThemeType.LunaMetallic:
                    resourceUri = new Uri("PresentationFramework.Luna;V3.0.0.0;31bf3856ad364e35;component\\themes/Luna.Metallic.xaml", UriKind.Relative);
                    break;
                case ThemeType.LunaHomeStead:
                    resourceUri = new Uri("PresentationFramework.Luna;V3.0.0.0;31bf3856ad364e35;component\\themes/Luna.Homestead.xaml", UriKind.Relative);
                    break;
                case ThemeType.Royale:
                    resourceUri = new Uri("PresentationFramework.Royale;V3.0.0.0;31bf3856ad364e35;component\\themes/Royale.NormalColor.xaml", UriKind.Relative);
                    break;
                case ThemeType.BubbleCreme:
                case ThemeType.BureauBlack:
                case ThemeType.BureauBlue:
                case ThemeType.ExpressionLight:
                case ThemeType.WhistlerBlue:
                    // The assembly holding CustomDataGrid supplies the version that is put into
                    // the resource path.
                    var assembly = Assembly.GetAssembly(typeof(TALRETRA.CustomControls.WPF.CustomDataGrid.CustomDataGrid));
                    // The inner Format inserts the version and turns {{0}} into {0}; the outer
                    // Format then inserts the enum name, so BureauBlack ends in
                    // "themes/BureauBlack.xaml".
                    resourceUri = new Uri(string.Format(string.Format("TALRETRA.CustomControls.WPF;V{0};component\\\\themes/{{0}}.xaml", assembly.GetName().Version), theme), UriKind.Relative);
                    break;
                default:
                    // Among the current values only ThemeType.Default reaches here; the theme is
                    // returned without loading anything.
                    return baseTheme;
            }

            // The as cast yields null if the loaded component is not a ResourceDictionary; an
            // exception from LoadComponent propagates to the caller, including through
            // AvailableThemes.
            baseTheme.ResourceDictionary = Application.LoadComponent(resourceUri) as ResourceDictionary;
            return baseTheme;
        }

        #endregion
    }
}
