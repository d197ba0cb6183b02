/*
 * Presents ChartScale enum values as display items: each wrapper holds one value and renders it
 * through ToTrimmedString. AvailableChartScales creates the wrappers once, on first access, and
 * hands back the same list afterwards, so changes a caller makes to that list are seen by all
 * later callers.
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
    /// Base chart scale
    /// </summary>
    public class BaseChartScale
    {
        #region Variable

        /// <summary>
        /// Null until the first read of AvailableChartScales fills it.
        /// </summary>
        private static List<BaseChartScale> _availableChartScales;

        #endregion

        private BaseChartScale(ChartScale chartScale)
        {
            ChartScale = chartScale;
        }

        #region "Properties"

        private ChartScale _chartScale;

        public ChartScale ChartScale
        {
            get { return _chartScale; }
            set { _chartScale = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return ChartScale.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartScale> AvailableChartScales
        {
            get
            {
                if (_availableChartScales == null)
                {
                    // Built once; later reads skip this line because the field is no longer null.
                    _availableChartScales = System.Enum.GetValues(typeof(ChartScale)).Cast<ChartScale>().Select(scale => new BaseChartScale(scale)).ToList();
                }
                return _availableChartScales;
            }
        }

        #endregion
    }
}
