/*
 * Shows a report in a window using a local report viewer control. The constructor hooks the window
 * events and creates the close command before loading the XAML. When the native window is ready,
 * the report is built from ReportStream, DataSet, Titolo and Version, so the caller sets these
 * before showing the window. The viewer is disabled for an expired trial, and a notice follows the
 * first render. On closing, the page settings are saved for the next report and the control is
 * disposed.
 */
using System.CodeDom.Compiler;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Drawing.Printing;
using Microsoft.Reporting.WinForms;
using System.Data;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System.ComponentModel;

namespace TinyTrader.View {
    public partial class ReportViewer : Window {
        #region Properties
        public Stream ReportStream { get; set; }
        /// <summary>
        /// Each table becomes a report data source under its TableName.
        /// </summary>
        public DataSet DataSet {
            get;
            set;
        }
        /// <summary>
        /// Used both as the window title and as the report's display name.
        /// </summary>
        public string Titolo {
            get;
            set;
        }
        public string Version {
            get;
            set;
        }
        public bool TrialVersion {
            get;
            set;
        }
        /// <summary>
        /// Together with TrialVersion, disables the viewer and triggers the notice.
        /// </summary>
        public bool Expired {
            get;
            set;
        }
        public RelayCommand CloseCommand {
            get;
            set;
        }
        public string CloseLabel {
            get { return Properties.Resources.CloseLabel; }
        }
        #endregion Properties
        #region Methods
        public ReportViewer() {
            this.Closing += this.ReportViewerClosing;
            this.SourceInitialized += this.ReportViewerSourceInitialized;
            this.ContentRendered += this.ReportViewerContentRendered;
            this.CloseCommand = new RelayCommand(this.Close);
            // Last, so the close button's binding finds CloseCommand when it reads it.
            this.InitializeComponent();
        }

        private void ReportViewerContentRendered(object sender, System.EventArgs e) {
            // ContentRendered fires once, so the notice appears only after the first display.
            if (this.TrialVersion && this.Expired) {
                Messenger.Default.Send(new DialogMessage(ViewModel.Properties.Resources.FeatureAvailableOnRegisteredVersionOnly, null));
            }
        }

        private void ReportViewerSourceInitialized(object sender, System.EventArgs e) {
            TALRETRA.Utilities.NativeMethods.DisableMinimize(this);
            this.Title = this.Titolo;
            // Reset starts from a new LocalReport, so nothing from an earlier report remains.
            this.reportViewer1.Reset();
            this.reportViewer1.ProcessingMode = ProcessingMode.Local;
            this.reportViewer1.DocumentMapCollapsed = true;
			this.reportViewer1.LocalReport.DataSources.Clear();
			AddDataTablesToReport(this.reportViewer1.LocalReport, this.DataSet);
            // Clearing the embedded resource and path leaves the stream as the only definition
            // source.
            this.reportViewer1.LocalReport.ReportEmbeddedResource = string.Empty;
            this.reportViewer1.LocalReport.ReportPath = string.Empty;
            this.reportViewer1.LocalReport.DisplayName = this.Titolo;
            this.reportViewer1.LocalReport.LoadReportDefinition(this.ReportStream);
            // Parameters are set after LoadReportDefinition because they belong to the loaded
            // definition.
            this.reportViewer1.LocalReport.SetParameters(new ReportParameter("Version", this.Version));
            this.reportViewer1.LocalReport.SetParameters(new ReportParameter("Language", CultureInfo.CurrentCulture.ToString()));
            this.reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            this.reportViewer1.ZoomMode = Microsoft.Reporting.WinForms.ZoomMode.FullPage;
            this.reportViewer1.Enabled = !(this.TrialVersion && this.Expired);
            // Reuses the page settings saved when an earlier viewer closed.
            if (ViewModel.Properties.Settings.Default.PageSettings != null) this.reportViewer1.SetPageSettings(ViewModel.Properties.Settings.Default.PageSettings);
            this.reportViewer1.RefreshReport();
            this.reportViewer1.Show();
        }
		/// <summary>
		/// A null dataSet throws when its Tables are read.
		/// </summary>
		public static void AddDataTablesToReport(LocalReport report, DataSet dataSet) {
			foreach (DataTable dt in dataSet.Tables) {
				report.DataSources.Add(new ReportDataSource(dt.TableName, dt));
			} //Fine foreach 
		}

        private void ReportViewerClosing(object sender, CancelEventArgs e) {
			// Skips saving and disposing if the control is already gone or being disposed.
			if (this.reportViewer1 != null && !this.reportViewer1.Disposing && !this.reportViewer1.IsDisposed) {
				// Page settings are saved only when a printer is installed.
				if (PrinterSettings.InstalledPrinters.Count > 0) ViewModel.Properties.Settings.Default.PageSettings = this.reportViewer1.GetPageSettings();
				this.reportViewer1.Dispose();
			}
        }
        #endregion Methods
    }
}
