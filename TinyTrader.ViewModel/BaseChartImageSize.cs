/*
 * Wraps each ChartImageSize enum value in an object whose ToString gives display text from
 * ToTrimmedString, and exposes one shared list of those wrappers. The list is built on the first
 * read of AvailableChartImageSizes and reused afterwards, so every caller gets the same list and
 * the same wrapper instances.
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
using ChartImageSize = TALRETRA.YahooHelper.Finance.Finance.ChartImageSize;

namespace TinyTrader.ViewModel
{
    /// <summary>
    /// Base chart image size
    /// </summary>
    public class BaseChartImageSize
    {
        #region Variable

        /// <summary>
        /// Null until AvailableChartImageSizes is first read; holds the cached list after that.
        /// </summary>
        private static List<BaseChartImageSize> _availableChartImageSizes;

        #endregion

        private BaseChartImageSize(ChartImageSize chartImageSize)
        {
            ChartImageSize = chartImageSize;
        }

        #region "Properties"

        private ChartImageSize _chartImageSize;

        public ChartImageSize ChartImageSize
        {
            get { return _chartImageSize; }
            set { _chartImageSize = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return ChartImageSize.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartImageSize> AvailableChartImageSizes
        {
            get
            {
                if (_availableChartImageSizes == null)
                {
                    // One wrapper per enum value, in the order Enum.GetValues returns them, which
                    // is sorted by underlying value.
                    _availableChartImageSizes = System.Enum.GetValues(typeof(ChartImageSize)).Cast<ChartImageSize>().Select(size => new BaseChartImageSize(size)).ToList();
                }
                return _availableChartImageSizes;
            }
        }

        #endregion
    }
}
