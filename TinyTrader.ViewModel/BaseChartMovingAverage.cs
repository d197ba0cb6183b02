/*
 * Wraps each MovingAverageInterval value in an object for display, with ToString delegating to
 * ToTrimmedString. The private constructor means instances come only from
 * AvailableChartMovingAverages, which builds one wrapper per enum value on first read and returns
 * that same cached list on every later read.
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
    /// Base chart moving average
    /// </summary>
    public class BaseChartMovingAverage
    {
        /// <summary>
        /// Lazily filled cache; stays null until the static property is first accessed.
        /// </summary>
        private static List<BaseChartMovingAverage> _availableChartMovingAverages;

        private BaseChartMovingAverage(MovingAverageInterval movingAverageInterval)
        {
            MovingAverageInterval = movingAverageInterval;
        }

        #region "Properties"

        private MovingAverageInterval _movingAverageInterval;

        public MovingAverageInterval MovingAverageInterval
        {
            get { return _movingAverageInterval; }
            set { _movingAverageInterval = value; }
        }

        #endregion

        #region "Methods"

        public override string ToString()
        {
            return MovingAverageInterval.ToTrimmedString();
        }

        #endregion

        #region "Static Properties"

        public static List<BaseChartMovingAverage> AvailableChartMovingAverages
        {
            get
            {
                if (_availableChartMovingAverages == null)
                {
                    // Enum.GetValues yields values sorted by underlying value, so the list follows
                    // that order rather than any display order.
                    _availableChartMovingAverages = System.Enum.GetValues(typeof(MovingAverageInterval)).Cast<MovingAverageInterval>().Select(avg => new BaseChartMovingAverage(avg)).ToList();
                }
                return _availableChartMovingAverages;
            }
        }

        #endregion
    }
}
