/*
 * Builds ASP.NET WebControls markup from ADO.NET data. DataSetToHtml walks each DataTable, and
 * DataTableToHtml turns one table into a header row plus one row per default-view row.
 * GetCellaValore formats and HTML-encodes each value, and GetTableForEntita wraps the grid under a
 * title row. The grids are assembled through the GetTable, GetTableRow and GetTableCell factories,
 * which turn view state off and treat int.MinValue as "not set". The resulting tree can be
 * rendered to a StringBuilder or a file through an invariant-culture writer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TALRETRA.Utilities;

namespace TALRETRA.Utilities
{
	public static class HtmlUtilities
	{
		/// <summary>
		/// Each get returns a fresh LiteralControl, so every use can be added to a different place
		/// in the tree; DataSetToHtml adds one per table.
		/// </summary>
		public static LiteralControl BreakLine
		{get {return new LiteralControl("<br />");}}
		public const string NonBreakingSpace = "&nbsp;";
         
		/// <summary>
		/// Null and empty both become &amp;nbsp;, while whitespace-only strings pass through
		/// unchanged.
		/// </summary>
		public static string EmptyStringToNonBreakingSpace(string valore)
		{ 
				if(string.IsNullOrEmpty(valore))
					return NonBreakingSpace;
				else return valore;
		}

		public static int BoolToNumber(bool valore)
		{
			return valore ? 1 : 0;
		}
        
		/// <summary>
		/// With sviluppoVerticale true, tables sit side by side in one outer table. Its first row
		/// holds each encoded table name, and its second row holds that table passed through
		/// DataUtilities.FlipDataTable and rendered by DataTableToHtml. Otherwise each rendered
		/// table is stacked below a line break. An empty Tables collection gives an empty panel
		/// when stacked, or an outer table with two empty rows when vertical.
		/// </summary>
		public static Panel DataSetToHtml(string id,DataSet dataSet, bool sviluppoVerticale )
		{
			if (dataSet == null) throw new ArgumentNullException("dataSet");
			Panel output = new Panel();
			output.ID = id;
			Table t; TableRow trHeader; TableRow trData;TableCell tableCell;

			if (sviluppoVerticale)
			{
				t = GetTable(String.Empty, String.Empty);
				trHeader = GetTableRow(String.Empty, String.Empty);trData =GetTableRow(String.Empty, String.Empty);
				// With n tables the outer table has 2 rows and n columns, one nested grid per
				// column.
				foreach (DataTable dataTable in dataSet.Tables)
				{
                    trHeader.Cells.Add(
						GetTableCell(String.Empty, HttpUtility.HtmlEncode(dataTable.TableName), "EntitaTitolo"));
                    tableCell = GetTableCell(String.Empty, String.Empty, "AlignTop");
					tableCell.Controls.Add(DataTableToHtml(DataUtilities.FlipDataTable(dataTable)));
					trData.Cells.Add( tableCell);
				}
			    t.Rows.Add(trHeader);
				t.Rows.Add(trData);
				output.Controls.Add(t);
			}
			else
			{
				foreach (DataTable dataTable in dataSet.Tables)
				{
					output.Controls.Add(BreakLine);
					output.Controls.Add(DataTableToHtml(dataTable));
				}
			}
			return output;
		}

		public static Control DataSetToHtml(string id, DataSet dataSet)
		{
			return DataSetToHtml(id, dataSet, false);
		}

		/// <summary>
		/// A table with no rows still yields its header row. The finished grid is wrapped by
		/// GetTableForEntita under the encoded table name.
		/// </summary>
		public static Table DataTableToHtml(DataTable dataTable)
		{
			if (dataTable == null) throw new ArgumentNullException("dataTable");
			Table t =  GetTable(String.Empty, "EntitaGrid");
			TableRow tr = GetTableRow(String.Empty, "EntitaHeader");

			// costruisce intestazioni
			foreach (DataColumn dataColumn in dataTable.Columns)
			{
				tr.Cells.Add(GetTableCell(String.Empty, HttpUtility.HtmlEncode(dataColumn.ColumnName), String.Empty));
			}
				t.Rows.Add(tr);

			// ApplyDefaultSort orders the view by the primary key when the view has no explicit
			// Sort and the table has a primary key; otherwise row order is left as it is.
			dataTable.DefaultView.ApplyDefaultSort = true;
			foreach (DataRowView rowView in dataTable.DefaultView)
			{
				// Every data row gets the same classes; no alternation is applied.
				tr = GetTableRow(String.Empty, "EntitaItem GreyBG");
				foreach (DataColumn dataColumn in dataTable.Columns)
				{
					if(rowView!=null)
						tr.Cells.Add(GetCellaValore( rowView.Row , dataColumn));
				}
				t.Rows.Add(tr);
			}
		
		return  GetTableForEntita(HttpUtility.HtmlEncode(dataTable.TableName),  t);
		}

		/// <summary>
		/// Dates, Guids, floating values and integral values get special text or right alignment,
		/// and anything else uses ToString(). Text is HTML-encoded before newlines become &lt;br
		/// /&gt;, so only the inserted breaks remain markup: "a&lt;b\nc" becomes "a&amp;lt;b&lt;br
		/// /&gt;c".
		/// </summary>
		private static TableCell GetCellaValore(DataRow datarow, DataColumn dataColumn)
		{
			TableCell c = GetTableCell(String.Empty, String.Empty, String.Empty);
			if (datarow == null || dataColumn == null) return c;
			object o = datarow[dataColumn];
			// DBNull is not null, so database nulls fall through and render as the empty string
			// from DBNull.ToString().
			if (o == null) return c;
			// converte
			string testo = o.ToString();
			if (o is DateTime)
			{
			// These two columns keep the full current-culture DateTime.ToString() text; other
			// dates go through StringUtilities.DateTimeToString.
			if (dataColumn.ColumnName.Equals("data_var_pubblicatore", StringComparison.CurrentCultureIgnoreCase)
			|| dataColumn.ColumnName.Equals("data_var_sottoscrittore", StringComparison.CurrentCultureIgnoreCase))
			{
				testo = ((DateTime)o).ToString();
			}
			else
			{
				testo = StringUtilities.DateTimeToString((DateTime) o);	
			}
			    
			}
			else if (o is Guid)
			{
				testo = ((Guid) o).ToStringEx();
			}
            else if (o is double || o is float)
			{
			    // "F" uses the culture's default decimal count, so 3.14159 becomes 3.14 where that
			    // count is two.
			    testo = Convert.ToDouble(o).ToString("F");
				c.HorizontalAlign = HorizontalAlign.Right;
			}
			else if (o is int || o is short || o is long)
			{
				// Integral values keep their default text and are only right-aligned; decimal and
				// byte are not listed and stay left-aligned.
				c.HorizontalAlign = HorizontalAlign.Right;
			}
			c.Text = HttpUtility.HtmlEncode(testo).Replace("\n", "<br />");
			return c;
		}

		/// <summary>
		/// The title is inserted as literal markup, so callers pass it already encoded, as
		/// DataTableToHtml does.
		/// </summary>
		private static Table GetTableForEntita(string titolo, Table valori)
													  
		{
			Table t = GetTable(String.Empty, "EntitaGrid");
			TableRow tr = GetTableRow(String.Empty, String.Empty);

			TableCell tc = GetTableCell(String.Empty, titolo, "EntitaTitolo");
			tr.Cells.Add(tc);
			t.Rows.Add(tr);

			tr = GetTableRow(String.Empty, String.Empty);
			tc = GetTableCell(String.Empty, String.Empty, String.Empty);
			tc.Controls.Add(valori);
			tr.Cells.Add(tc);
			t.Rows.Add(tr);

			return t;
		}

	/// <summary>
	/// Pulisce un valore destinato ad entrare in un listitem, 
	/// eliminando trimming e caratteri non desiderati
	/// </summary>
		public static ListItem GetCleanListItem(string descrizione, string codice)
		{
			// Prepending string.Empty turns null into "" before Trim, so null arguments give an
			// empty item instead of throwing. Double quotes are removed from the text only, not
			// from the value.
			descrizione = (string.Empty + descrizione).Trim();
			codice = (string.Empty + codice).Trim();
			return new ListItem (descrizione.Replace("\"", string.Empty), codice);
		}

		/// <summary>
		/// The title row's cell calls the client-side ApriChiudi with id on click. The image id and
		/// the content cell id derive from id with fixed suffixes, and srcScambio carries the
		/// second image path.
		/// </summary>
		public static Table GetRiquadroEspandibileStandard(string id, string titolo, Control contenuto)
		{
			Table riquadro = new Table();
			riquadro.ID = id;
			riquadro.CssClass = "VittTable";
			TableRow riga = new TableRow();
			riga.CssClass = "VittTableTitle";
			TableCell c = new TableCell();
			Image immagine = new Image();
			immagine.ID = id + "_imgApriChiudi";
			immagine.ImageUrl = "/RisorseCondivise/Immagini/frecciabluinsu.jpg";
			immagine.Attributes.Add("align", "right");
			immagine.Attributes.Add("srcScambio", "/RisorseCondivise/Immagini/frecciagrigiaingiu.jpg");
			c.Attributes.Add("onclick", "javascript:ApriChiudi('" + id + "');");
			Label etichetta = new Label();
			etichetta.Text = titolo;
			c.Controls.Add(immagine);
			c.Controls.Add(etichetta);
			
			riga.Controls.Add(c);
			
			riquadro.Controls.Add(riga);

			riga = new TableRow();
			c = new TableCell();
			c.ID = id + "_nascondimi";
			c.Attributes.Add("style", "display:'inline';");

			c.Controls.Add(contenuto);
			riga.Controls.Add(c);
			riquadro.Controls.Add(riga);
			return riquadro;
		}
		
		#region Nuova interfaccia

		/// <summary>
		/// int.MinValue means "no border", so that value cannot be requested as a real width.
		/// </summary>
		public static Table GetTable(string id, string cssClass)
		{
			return GetTable(id, cssClass, int.MinValue);
		}

		public static Table GetTable(string id, string cssClass, int bordo)
		{
			Table t = new Table();
			t.ID = id;
			if(bordo!=int.MinValue) t.BorderWidth = Unit.Pixel(bordo);
			t.CssClass = cssClass;
			// With view state off, these controls are not restored on postback and must be rebuilt
			// on every request.
			t.EnableViewState = false;
			return t;
		}

		public static TableRow GetTableRow(string id, string cssClass)
		{
			TableRow tr = new TableRow();
			tr.ID = id;
			tr.CssClass = cssClass;
			tr.EnableViewState = false;
			return tr;
		}

		public static TableCell GetTableCell(string id, string testo, string cssClass)
		{
			return GetTableCell(id, testo, cssClass, int.MinValue, int.MinValue);
		}

		public static TableCell GetTableCell(string id, string testo, string cssClass, int columnSpan)
		{
			return GetTableCell(id, testo, cssClass, columnSpan, int.MinValue);
		}

		/// <summary>
		/// int.MinValue for columnSpan or bordo leaves that property at its default. Text is added
		/// as an unencoded LiteralControl, and null or empty text adds no child.
		/// </summary>
		public static TableCell GetTableCell(string id, string testo, string cssClass, int columnSpan, int bordo)
		{
			TableCell tc = new TableCell();
			tc.ID =id;
			tc.CssClass =cssClass;
			if(columnSpan!=int.MinValue)tc.ColumnSpan = columnSpan;
			if(bordo!=int.MinValue) tc.BorderWidth = Unit.Pixel(bordo);
			tc.EnableViewState = false;
			if(!string.IsNullOrEmpty(testo))
			{
				tc.Controls.Add(new LiteralControl(testo));
			}
			return tc;
		}

		public static Panel GetPanelDiv(string id, string cssClass)
		{
			Panel pnl = new Panel();
			pnl.ID = id;
			pnl.CssClass = cssClass;
			pnl.EnableViewState = false;
			return pnl;
		}

		/// <summary>
		/// A null control yields an empty builder. The builder stays usable after the StringWriter
		/// writing into it is disposed.
		/// </summary>
		public static System.Text.StringBuilder RenderControlToStringBuilder(Control controllo)
		{

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			using (System.IO.StringWriter sw = new System.IO.StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture))
			{
                HtmlTextWriter htmlTextWriter = new HtmlTextWriter(sw);
                if (controllo!=null)controllo.RenderControl(htmlTextWriter);
			}
			return sb;
		}
		
		/// <summary>
		/// File.CreateText creates or overwrites the file and writes UTF-8.
		/// </summary>
		public static void RenderControlToFile(Control controllo, string fileName)
		{
			using (System.IO.StreamWriter sw = System.IO.File.CreateText(fileName))
			{
				sw.Write(HtmlUtilities.RenderControlToStringBuilder(controllo));
			}
		}

		#endregion
	}
}
