// Stand-in for Microsoft.Reporting.WinForms.LocalReport, ReportDataSource and ReportParameter of
// the report viewer runtime, which no registry serves: the report definition, its data sources and
// its parameters, with only the members TinyTrader.View calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();
        private XmlDocument _definition;

        public LocalReport()
        {
            DataSources = new Collection<ReportDataSource>();
        }

        public Collection<ReportDataSource> DataSources { get; private set; }
        public string ReportEmbeddedResource { get; set; }
        public string ReportPath { get; set; }
        public string DisplayName { get; set; }
        public IEnumerable<ReportParameter> Parameters { get { return _parameters; } }

        /// <summary>Reads the report definition (RDL XML) from the stream.</summary>
        public void LoadReportDefinition(Stream report)
        {
            _definition = new XmlDocument();
            _definition.Load(report);
        }

        /// <summary>
        /// Sets a parameter the loaded definition declares (a ReportParameter element of that
        /// name); like the real report, it refuses one the definition does not declare.
        /// </summary>
        public void SetParameters(ReportParameter parameter)
        {
            if (_definition == null) throw new InvalidOperationException("The report definition has not been specified.");
            bool declared = false;
            foreach (XmlElement element in _definition.GetElementsByTagName("ReportParameter", "*"))
                if (element.GetAttribute("Name") == parameter.Name) declared = true;
            if (!declared) throw new ArgumentException("The report does not declare the parameter " + parameter.Name + ".");
            _parameters.RemoveAll(p => p.Name == parameter.Name);
            _parameters.Add(parameter);
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; private set; }
        public DataTable Value { get; private set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new[] { value };
        }

        public string Name { get; private set; }
        public string[] Values { get; private set; }
    }
}
