/*
 * Reads three tables from an OLE DB data source and prints them to standard output as one
 * XML-serialized DataSet. Main rebuilds the connection string from the first argument. One adapter
 * then fills the Portafogli, Portafoglio and Titoli tables into the same DataSet, swapping its
 * select command before each Fill.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace TinyTrader.ViewModel32 {
    public static class Program {
        private static void Main(string[] args) {
            // Throws if no argument is given, and each § becomes a space, so "Data§Source=x"
            // yields "Data Source=x".
            string connectionString = args[0].Replace("§", " ");
            Console.Write(GetEzquoteDataSet(connectionString));
        }

        private static string GetEzquoteDataSet(string connectionString) {
            using (OleDbConnection cnn = new OleDbConnection(connectionString)) {
                using (OleDbDataAdapter da = new OleDbDataAdapter()) {
                    using (DataSet ds = new DataSet()) {
                        da.SelectCommand = new OleDbCommand("SELECT * FROM Portafogli", cnn);
                        // Fill opens the closed connection itself and closes it again afterwards.
                        da.Fill(ds, "Portafogli");

                        da.SelectCommand = new OleDbCommand("SELECT * FROM Portafoglio", cnn);
                        da.Fill(ds, "Portafoglio");

                        da.SelectCommand = new OleDbCommand("SELECT * FROM Titoli", cnn);
                        da.Fill(ds, "Titoli");

                        return SerializeToXml(ds).ToString();
                    }
                }
            }
        }

        private static StringBuilder SerializeToXml(object oggetto) {
            if (oggetto == null) throw new ArgumentNullException("oggetto");

            // Built from the runtime type, here DataSet, so its tables and rows are written.
            var serializer = new XmlSerializer(oggetto.GetType());
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb)) {
                serializer.Serialize(writer, oggetto);
            }
            // Disposing the StringWriter leaves the builder's text intact.
            return sb;
        }
    }
}
