/*
 * Bundles what a portfolio print needs into one object: the portfolio, trial and expiry flags, a
 * version string and a DataTable of field names. The constructor assigns each argument through its
 * property, and every property keeps a public setter, so any value can still be replaced after
 * construction.
 */
using TinyTrader.Model;
using System.Data;

namespace TinyTrader.ViewModel.Messages
{
    public class PrintPortfolioMessage
    {
        private Portfolio _portfolio;
        private bool _trialVersion;
        private bool _expired;
        private string _version;
        private DataTable _fieldNames;
        public Portfolio Portfolio
        {
            get { return _portfolio; }
            set { _portfolio = value; }
        }

        public bool TrialVersion
        {
            get { return _trialVersion; }
            set { _trialVersion = value; }
        }

        public bool Expired
        {
            get { return _expired; }
            set { _expired = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public DataTable FieldNames
        {
            get { return _fieldNames; }
            set { _fieldNames = value; }
        }

        /// <summary>
        /// No argument is checked, so a null portfolio, version or table is stored as given.
        /// </summary>
        public PrintPortfolioMessage(Portfolio portfolio, bool trialVersion, bool expired, string version, DataTable fieldNames)
        {
            Portfolio = portfolio;
            TrialVersion = trialVersion;
            Expired = expired;
            Version = version;
            FieldNames = fieldNames;
        }
    }
}
