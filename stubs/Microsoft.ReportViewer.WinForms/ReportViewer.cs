// Stand-in for Microsoft.Reporting.WinForms.ReportViewer, the report viewer control of the report
// viewer runtime, which no registry serves. It keeps only the members TinyTrader.View calls and
// renders the loaded report plainly: its name, its parameters and the rows of its data sources.
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local }

    public enum DisplayMode { PrintLayout }

    public enum ZoomMode { FullPage }

    public class ReportViewer : Control
    {
        private PageSettings _pageSettings;
        private string _renderedText = string.Empty;

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            BackColor = Color.White;
        }

        public LocalReport LocalReport { get; private set; }
        public ProcessingMode ProcessingMode { get; set; }
        public bool DocumentMapCollapsed { get; set; }
        public ZoomMode ZoomMode { get; set; }

        /// <summary>Drops the loaded report and what was rendered from it.</summary>
        public void Reset()
        {
            LocalReport = new LocalReport();
            _renderedText = string.Empty;
            Invalidate();
        }

        public void SetDisplayMode(DisplayMode mode)
        {
        }

        public PageSettings GetPageSettings()
        {
            return _pageSettings ?? new PageSettings();
        }

        public void SetPageSettings(PageSettings pageSettings)
        {
            _pageSettings = pageSettings;
        }

        /// <summary>Renders the report from its definition name, parameters and data sources.</summary>
        public void RefreshReport()
        {
            var text = new StringBuilder();
            text.AppendLine(LocalReport.DisplayName);
            foreach (ReportParameter parameter in LocalReport.Parameters)
                text.AppendLine(parameter.Name + ": " + string.Join(", ", parameter.Values));
            foreach (ReportDataSource source in LocalReport.DataSources)
            {
                text.AppendLine();
                text.AppendLine(source.Name);
                if (source.Value == null) continue;
                foreach (DataRow row in source.Value.Rows)
                    text.AppendLine(string.Join("\t", row.ItemArray));
            }
            _renderedText = text.ToString();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, _renderedText, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                                  TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.ExpandTabs);
        }
    }
}
