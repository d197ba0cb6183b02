/*
 * Holds a latest version string, a current version string and a download message, each trimmed on
 * construction. It decides whether a new version is available by comparing the two versions part
 * by part as numbers.
 */
using TALRETRA.Utilities;
using System;

namespace TinyTrader.ViewModel.Messages
{
    public class LatestVersionMessage
    {
        public string Latest { get; set; }
        public string Current { get; set; }
        public string DownloadMessage { get; set; }

        public LatestVersionMessage(string latest, string current, string downloadMessage)
        {
            this.Latest = latest.ToTrimmedString();
            this.Current = current.ToTrimmedString();
            this.DownloadMessage = downloadMessage.ToTrimmedString();
        }

        public bool NewVersionAvailable
        {
            get
            {
                // A blank version gives false, and the short-circuit keeps
                // LatestGreaterThanCurrent from running on it.
                return !string.IsNullOrWhiteSpace(this.Latest) &&
                    !string.IsNullOrWhiteSpace(this.Current) &&
                    this.LatestGreaterThanCurrent;
            }
        }

        // Requires version number to have three parts, for example 1.9.4
        public bool LatestGreaterThanCurrent
        {
            get
            {
                string[] current = this.Current.Split('.'),
                         latest = this.Latest.Split('.');
                // Without exactly three parts on both sides, any difference counts as newer, so
                // "2.0" against "1.9.4" gives true.
                if (latest.Length != 3 || current.Length != 3)
                    return this.Latest != this.Current;
                for (int i = 0; i < 3; i++)
                {
                    int latestPart = latest[i].ParseValue<int>(), currentPart = current[i].ParseValue<int>();
                    // The first differing part decides: 1.10.0 against 1.9.4 compares 10 with 9
                    // and gives true, while equal versions end with false.
                    if (latestPart != currentPart) return latestPart > currentPart;
                }
                return false;
            }
        }
    }
}
