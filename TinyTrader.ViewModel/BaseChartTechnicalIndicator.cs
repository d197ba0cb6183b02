/*
 * Turns the TechnicalIndicator enum into a list of wrapper objects for listing, each showing its
 * value via ToTrimmedString. Construction is private, so the only source of instances is
 * AvailableChartTechnicalIndicators, which creates one wrapper per enum value when first read and
 * caches the list in a static field for every later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TALRETRA.Utilities;
using TALRETRA.YahooHelper;
using TALRETRA.YahooHelper.Finance;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// Base chart technical indicator
    /// </summary>
    public class BaseChartTechnicalIndicator
    {
        #region Variable

        /// <summary>
        /// Shared by all callers; null before the first read of AvailableChartTechnicalIndicators.
        /// </summary>
        private static List<BaseChartTechnicalIndicator> _availableChartTechnicalIndicators;

        #endregion

        private BaseChartTechnicalIndicator(TechnicalIndicator technicalIndicator)
        {
            TechnicalIndicator = technicalIndicator;
        }

        #region "Properties"

        private TechnicalIndicator _technicalIndicator;

        public TechnicalIndicator TechnicalIndicator
        {
            get { return _technicalIndicator; }
            set { _technicalIndicator = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            // Display text depends entirely on the ToTrimmedString extension from
            // TALRETRA.Utilities.
            return TechnicalIndicator.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartTechnicalIndicator> AvailableChartTechnicalIndicators
        {
            get
            {
                if (_availableChartTechnicalIndicators == null)
                {
                    _availableChartTechnicalIndicators = System.Enum.GetValues(typeof(TechnicalIndicator)).Cast<TechnicalIndicator>().Select(indicator => new BaseChartTechnicalIndicator(indicator)).ToList();
                }
                return _availableChartTechnicalIndicators;
            }
        }

        #endregion
    }
}
