/*
 * Checks that HtmlUtilities.DataSetToHtml turns a DataSet into HTML that keeps the table name, the
 * column order and the row order, HTML-encodes cell text, and writes doubles with two decimals.
 * With the third argument true, each table is first passed through DataUtilities.FlipDataTable.
 * Every test builds its input with TwoRowSet and reads the output through Render.
 */
using System.Data;
using TALRETRA.Utilities;
using Xunit;

namespace TinyTrader.Tests
{
    public class HtmlUtilitiesTests
    {
        /// <summary>
        /// One table of two rows. The second symbol holds '&lt;', so the rendered page must show it
        /// as &amp;lt;.
        /// </summary>
        private static DataSet TwoRowSet()
        {
            var table = new DataTable("Titoli");
            table.Columns.Add("Symbol", typeof(string));
            table.Columns.Add("Price", typeof(double));
            table.Rows.Add("ENI.MI", 12.3456);
            table.Rows.Add("A<B", 7.0);
            var set = new DataSet();
            set.Tables.Add(table);
            return set;
        }

        private static string Render(System.Web.UI.Control control)
        {
            return HtmlUtilities.RenderControlToStringBuilder(control).ToString();
        }

        private static void AssertInOrder(string html, string first, string second)
        {
            Assert.Contains(first, html);
            Assert.Contains(second, html);
            // IndexOf finds the first occurrence of each text. The order check therefore compares
            // where each text first appears in the page.
            Assert.True(html.IndexOf(first) < html.IndexOf(second), first + " before " + second);
        }

        [Fact]
        public void StackedLayoutListsColumnsAsHeadersAndRowsInOrder()
        {
            string html = Render(HtmlUtilities.DataSetToHtml("p", TwoRowSet()));

            Assert.Contains("Titoli", html);
            AssertInOrder(html, "Symbol", "Price");
            AssertInOrder(html, "ENI.MI", "A&lt;B");
            // "F" formats with the current culture and two decimals, so 12.3456 renders as 12.35
            // or 12,35. Building the expected text with the same call keeps the test independent
            // of the culture.
            Assert.Contains(12.3456.ToString("F"), html);
        }

        [Fact]
        public void SideBySideLayoutFlipsEachTableSoColumnNamesBecomeRows()
        {
            string html = Render(HtmlUtilities.DataSetToHtml("p", TwoRowSet(), true));
            DataTable flipped = DataUtilities.FlipDataTable(TwoRowSet().Tables[0]);

            Assert.Equal("Titoli", flipped.TableName);
            Assert.Equal(2, flipped.Rows.Count);
            // A 2×2 table flips into one row per original column (2 rows). Each row has one column
            // for the column name plus one per original row (3 columns), so Rows[0] reads Symbol,
            // ENI.MI, A<B.
            Assert.Equal(3, flipped.Columns.Count);
            Assert.Equal("Symbol", flipped.Rows[0][0]);
            Assert.Equal("A<B", flipped.Rows[0][2]);
            Assert.Equal("Price", flipped.Rows[1][0]);
            Assert.Contains("EntitaTitolo", html);
            AssertInOrder(html, "ENI.MI", "A&lt;B");
            AssertInOrder(html, "A&lt;B", 12.3456.ToString("F"));
        }
    }
}
