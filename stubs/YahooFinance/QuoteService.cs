// Stand-in for the public Yahoo Finance quote service, which no longer exists: the quotes CSV
// (/d/quotes.csv), the historical table CSV (/table.csv), the symbol suggestions (/autoc) and the
// chart images (/z) that TALRETRA.YahooHelper asks for. It answers from a CSV price file with the
// columns Symbol,Name,Currency,Date,Open,High,Low,Close,Volume (one line per symbol and day).
// Charts are drawn blank. Usage: YahooFinance <port> <price file>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

namespace YahooFinance
{
    public sealed class QuoteService : IDisposable
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        class Row
        {
            public string Symbol, Name, Currency;
            public DateTime Date;
            public double Open, High, Low, Close;
            public long Volume;
        }

        readonly List<Row> _rows;
        readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Reads the price file and answers on http://127.0.0.1:port/ until disposed.
        /// </summary>
        public QuoteService(int port, string priceFile)
        {
            _rows = File.ReadAllLines(priceFile).Skip(1).Where(l => l.Trim().Length > 0).Select(l =>
            {
                string[] columns = SplitCsv(l);
                return new Row
                {
                    Symbol = columns[0], Name = columns[1], Currency = columns[2],
                    Date = DateTime.ParseExact(columns[3], "yyyy-MM-dd", Inv),
                    Open = double.Parse(columns[4], Inv), High = double.Parse(columns[5], Inv), Low = double.Parse(columns[6], Inv),
                    Close = double.Parse(columns[7], Inv), Volume = long.Parse(columns[8], Inv)
                };
            }).OrderBy(r => r.Date).ToList();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        static void Main(string[] args)
        {
            using (new QuoteService(int.Parse(args[0], Inv), args[1]))
            {
                Console.WriteLine("Listening on http://127.0.0.1:{0}/ ; Enter stops.", args[0]);
                Console.ReadLine();
            }
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; } // closed
                int status = 200;
                string type = "text/plain";
                byte[] body;
                try
                {
                    Dictionary<string, string> q = Query(context.Request.RawUrl);
                    string path = context.Request.Url.AbsolutePath;
                    if (path.EndsWith("/quotes.csv")) body = Text(Quotes(q));
                    else if (path.EndsWith("/table.csv")) body = Text(Table(q));
                    else if (path.EndsWith("/autoc")) body = Text(Suggest(q));
                    else if (path.EndsWith("/z")) { body = Chart(q); type = "image/png"; }
                    else body = null;
                }
                catch (Exception) { body = null; } // a request it cannot read gets the 404 page
                if (body == null)
                {
                    status = 404;
                    type = "text/html";
                    body = Text("<html><body>Sorry, the page you requested was not found.</body></html>");
                }
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static byte[] Text(string text)
        {
            return text == null ? null : Encoding.UTF8.GetBytes(text);
        }

        static Dictionary<string, string> Query(string rawUrl)
        {
            int start = rawUrl.IndexOf('?');
            return (start < 0 ? "" : rawUrl.Substring(start + 1)).Split('&').Where(p => p.Length > 0)
                .Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
        }

        List<Row> RowsOf(string symbol)
        {
            return _rows.Where(r => r.Symbol == symbol).ToList();
        }

        /// <summary>
        /// One line per symbol, with the fields of f (a letter and an optional digit each); an
        /// unknown symbol gets "N/A" in every field but its own.
        /// </summary>
        string Quotes(Dictionary<string, string> q)
        {
            string[] fields = Regex.Matches(q["f"], "[a-z][0-9]?").Cast<Match>().Select(m => m.Value).ToArray();
            StringBuilder answer = new StringBuilder();
            foreach (string symbol in q["s"].Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                List<Row> rows = RowsOf(symbol);
                answer.AppendLine(string.Join(",", fields.Select(f => f == "s" ? Quoted(symbol) : rows.Count == 0 ? "N/A" : Field(f, rows))));
            }
            return answer.ToString();
        }

        static string Field(string field, List<Row> rows)
        {
            Row last = rows[rows.Count - 1];
            double previous = rows.Count > 1 ? rows[rows.Count - 2].Close : last.Close;
            double change = last.Close - previous;
            string percent = (previous == 0 ? 0 : change / previous * 100).ToString("+0.00;-0.00;0.00", Inv) + "%";
            switch (field)
            {
                case "n": return Quoted(last.Name);
                case "c1": return Signed(change);
                case "c": return Quoted(Signed(change) + " - " + percent);
                case "p2": return Quoted(percent);
                case "c4": return Quoted(last.Currency);
                case "h": return last.High.ToString(Inv);
                case "d1": return Quoted(last.Date.ToString("M/d/yyyy", Inv));
                case "t1": return Quoted("4:00pm"); // the file holds closing prices
                case "o": return last.Open.ToString(Inv);
                case "p": return previous.ToString(Inv);
                case "v": return last.Volume.ToString(Inv);
                case "l1": return last.Close.ToString(Inv);
                default: return "N/A"; // limits and exchange are not in the file
            }
        }

        static string Signed(double value)
        {
            return value.ToString("+0.######;-0.######;0", Inv);
        }

        static string Quoted(string value)
        {
            return "\"" + value + "\"";
        }

        /// <summary>
        /// Bars of s from a/b/c to d/e/f (month from 0), daily, weekly or monthly (g), newest
        /// first; none gives the 404 page.
        /// </summary>
        string Table(Dictionary<string, string> q)
        {
            DateTime from = new DateTime(int.Parse(q["c"], Inv), int.Parse(q["a"], Inv) + 1, int.Parse(q["b"], Inv));
            DateTime to = new DateTime(int.Parse(q["f"], Inv), int.Parse(q["d"], Inv) + 1, int.Parse(q["e"], Inv));
            List<Row> rows = RowsOf(q["s"]).Where(r => r.Date >= from && r.Date <= to).ToList();
            if (rows.Count == 0) return null;
            Func<DateTime, DateTime> period =
                q["g"] == "w" ? (Func<DateTime, DateTime>)(d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7)))
                : q["g"] == "m" ? (Func<DateTime, DateTime>)(d => new DateTime(d.Year, d.Month, 1))
                : d => d;
            StringBuilder answer = new StringBuilder("Date,Open,High,Low,Close,Volume,Adj Close\n");
            foreach (List<Row> bar in rows.GroupBy(r => period(r.Date)).Select(g => g.ToList()).Reverse())
            {
                double close = bar[bar.Count - 1].Close;
                // Adj Close repeats the bar's close ({4} is written twice). The real Yahoo table
                // adjusted that column for splits and dividends.
                answer.AppendFormat(Inv, "{0:yyyy-MM-dd},{1},{2},{3},{4},{5},{4}\n", bar[0].Date, bar[0].Open,
                    bar.Max(r => r.High), bar.Min(r => r.Low), close, bar.Sum(r => r.Volume));
            }
            return answer.ToString();
        }

        /// <summary>
        /// Symbols whose ticker or name holds the query, as the callback's JSON argument.
        /// </summary>
        string Suggest(Dictionary<string, string> q)
        {
            string text = q["query"];
            var result = _rows.Where(r => r.Symbol.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 || r.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                .GroupBy(r => r.Symbol).Select(g => g.First())
                .Select(r => new
                {
                    symbol = r.Symbol,
                    name = r.Name,
                    exch = "",
                    type = r.Symbol.StartsWith("^") ? "I" : r.Symbol.EndsWith("=X") ? "CUR" : "S",
                    exchDisp = "",
                    typeDisp = r.Symbol.StartsWith("^") ? "Index" : r.Symbol.EndsWith("=X") ? "Currency" : "Equity"
                }).ToArray();
            string json = new JavaScriptSerializer().Serialize(new { ResultSet = new { Query = text, Result = result } });
            return (q.ContainsKey("callback") ? q["callback"] : "YAHOO.Finance.SymbolSuggest.ssCallback") + "(" + json + ")";
        }

        /// <summary>
        /// A blank chart of the size z (s, m, l) for a known symbol.
        /// </summary>
        byte[] Chart(Dictionary<string, string> q)
        {
            if (RowsOf(q["s"]).Count == 0) return null;
            string size = q.ContainsKey("z") ? q["z"] : "m";
            return BlankPng(size == "s" ? 512 : size == "l" ? 1024 : 800, size == "s" ? 288 : size == "l" ? 576 : 355);
        }

        /// <summary>
        /// A white 8-bit greyscale PNG.
        /// </summary>
        static byte[] BlankPng(int width, int height)
        {
            byte[] pixels = new byte[(width + 1) * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = (byte)(i % (width + 1) == 0 ? 0 : 255);
            MemoryStream zlib = new MemoryStream();
            zlib.WriteByte(0x78); zlib.WriteByte(0x01);
            using (DeflateStream deflate = new DeflateStream(zlib, CompressionMode.Compress, true)) deflate.Write(pixels, 0, pixels.Length);
            uint a = 1, b = 0;
            foreach (byte p in pixels) { a = (a + p) % 65521; b = (b + a) % 65521; }
            zlib.Write(BigEndian((b << 16) | a), 0, 4);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", BigEndian((uint)width).Concat(BigEndian((uint)height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", zlib.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte t in typed)
            {
                crc ^= t;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian((uint)data.Length), 0, 4);
            png.Write(typed, 0, typed.Length);
            png.Write(BigEndian(~crc), 0, 4);
        }

        static byte[] BigEndian(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static string[] SplitCsv(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
