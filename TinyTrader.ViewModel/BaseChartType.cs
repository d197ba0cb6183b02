/*
 * Turns every ChartType value into a BaseChartType whose ToString gives
 * ChartType.ToTrimmedString(), and exposes them as a static list created the first time
 * AvailableChartTypes is read. There is one entry per value, following Enum.GetValues order,
 * ascending by underlying value.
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
    /// Base chart type
    /// </summary>
    public class BaseChartType
    {
        #region Variable

        /// <summary>
        /// Cached list of all ChartType values, filled on first access.
        /// </summary>
        private static List<BaseChartType> _availableChartTypes;

        #endregion

        /// <summary>
        /// Private so instances only come from AvailableChartTypes.
        /// </summary>
        private BaseChartType(ChartType chartType)
        {
            ChartType = chartType;
        }

        #region "Properties"

        private ChartType _chartType;

        public ChartType ChartType
        {
            get { return _chartType; }
            // Because instances live in the shared cached list, assigning here alters that entry
            // for all its users.
            set { _chartType = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return ChartType.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartType> AvailableChartTypes
        {
            get
            {
                if (_availableChartTypes == null)
                {
                    // Filled only while the field is null; every later read returns this same List
                    // instance, so edits to it are seen by all callers.
                    _availableChartTypes = System.Enum.GetValues(typeof(ChartType)).Cast<ChartType>().Select(chartType => new BaseChartType(chartType)).ToList();
                }
                return _availableChartTypes;
            }
        }

        #endregion
    }
}
