/*
 * Wraps each ChartTimeSpan value in an object whose text is that value's ToTrimmedString result,
 * and offers all of them as one list built on the first read of AvailableChartTimeSpans. The list
 * holds one entry per enum value, in the order Enum.GetValues returns them (ascending by
 * underlying value), and later reads return the same list object.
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
    /// Base chart time span
    /// </summary>
    public class BaseChartTimeSpan
    {
        #region Variable

        /// <summary>
        /// Cached list of all ChartTimeSpan values, filled on first access.
        /// </summary>
        private static List<BaseChartTimeSpan> _availableChartTimeSpans;

        #endregion

        /// <summary>
        /// Private so instances only come from AvailableChartTimeSpans.
        /// </summary>
        private BaseChartTimeSpan(ChartTimeSpan chartTimeSpan)
        {
            ChartTimeSpan = chartTimeSpan;
        }

        #region "Properties"

        private ChartTimeSpan _chartTimeSpan;

        public ChartTimeSpan ChartTimeSpan
        {
            get { return _chartTimeSpan; }
            // The entries are cached and shared, so setting this changes the value every holder of
            // the list sees.
            set { _chartTimeSpan = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return ChartTimeSpan.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartTimeSpan> AvailableChartTimeSpans
        {
            get
            {
                if (_availableChartTimeSpans == null)
                {
                    // Runs once, while the field is still null; after that every caller gets this
                    // same list, so adding or removing items alters it for all of them.
                    _availableChartTimeSpans = System.Enum.GetValues(typeof(ChartTimeSpan)).Cast<ChartTimeSpan>().Select(timeSpan => new BaseChartTimeSpan(timeSpan)).ToList();
                }
                return _availableChartTimeSpans;
            }
        }

        #endregion
    }
}
