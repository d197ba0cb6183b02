/*
 * Carries four values for an about box: whether the build is a trial, the trial label, the
 * application data folder and a computer ID. All are set by the constructor and have private
 * setters, so a message cannot be changed after it is created.
 */
using GalaSoft.MvvmLight.Messaging;

namespace TinyTrader.ViewModel.Messages
{
    public class AboutBoxMessage
    {
        /// <summary>
        /// Arguments are stored as given; no null or empty check is made.
        /// </summary>
        public AboutBoxMessage(bool trialVersion, string trialVersionLabel, string applicationDataFolder, string computerID)
        {
            TrialVersion = trialVersion;
            TrialVersionLabel = trialVersionLabel;
            ApplicationDataFolder = applicationDataFolder;
            ComputerID = computerID;
        }

        #region Properties

        private bool _trialVersion;
        public bool TrialVersion
        {
            get { return _trialVersion; }
            private set { _trialVersion = value; }
        }

        private string _trialVersionLabel;
        public string TrialVersionLabel
        {
            get { return _trialVersionLabel; }
            private set { _trialVersionLabel = value; }
        }

        private string _applicationDataFolder;
        public string ApplicationDataFolder
        {
            get { return _applicationDataFolder; }
            private set { _applicationDataFolder = value; }
        }

        private string _computerID;
        public string ComputerID
        {
            get { return _computerID; }
            private set { _computerID = value; }
        }

        #endregion
    }
}
