// Stands in for the DevExpress export library (XtraExport and XtraGrid.Export): a small replacement
// built on Windows Forms controls, for running under Mono. It writes a grid's shown columns and
// rows, with their display texts, to an HTML page or to a SpreadsheetML (Excel 2003 XML) sheet.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using DevExpress.XtraExport;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraExport
{
    public interface IExportProvider
    {
        void Export(GridView view, IList<DataRow> rows);
    }

    /// <summary>Writes one HTML document with a single table: captions, rows, then the footer.</summary>
    public class ExportHtmlProvider : IExportProvider
    {
        readonly string fileName;

        public ExportHtmlProvider(string fileName) { this.fileName = fileName; }

        public void Export(GridView view, IList<DataRow> rows)
        {
            List<GridColumn> cols = view.VisibleColumns;
            var html = new StringBuilder();
            html.Append("<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n");
            html.Append("<title>").Append(WebUtility.HtmlEncode(view.Name ?? "")).Append("</title>\r\n</head>\r\n<body>\r\n");
            html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\">\r\n<tr>");
            foreach (GridColumn c in cols)
                html.Append("<th width=\"").Append(c.Width).Append("\">").Append(Cell(c.Caption)).Append("</th>");
            html.Append("</tr>\r\n");
            foreach (DataRow r in rows) AppendRow(html, view, cols, c => c.GetDisplayText(r), "td");
            if (ExportXlsProvider.HasFooter(view, cols)) AppendRow(html, view, cols, c => c.SummaryItem.SummaryText, "th");
            html.Append("</table>\r\n</body>\r\n</html>\r\n");
            File.WriteAllText(fileName, html.ToString(), new UTF8Encoding(false));
        }

        static void AppendRow(StringBuilder html, GridView view, List<GridColumn> cols, Func<GridColumn, string> text, string tag)
        {
            html.Append("<tr>");
            foreach (GridColumn c in cols)
            {
                bool right = view.GridControl != null && view.GridControl.IsRightAligned(c);
                html.Append('<').Append(tag).Append(right ? " align=\"right\">" : " align=\"left\">")
                    .Append(Cell(text(c))).Append("</").Append(tag).Append('>');
            }
            html.Append("</tr>\r\n");
        }

        static string Cell(string text) { return text == "" ? "&nbsp;" : WebUtility.HtmlEncode(text); }
    }

    /// <summary>
    /// Writes a SpreadsheetML 2003 workbook, which Excel and LibreOffice Calc open as a sheet even
    /// under an .xls name. Numbers keep their raw values; other cells get the grid's display text.
    /// </summary>
    public class ExportXlsProvider : IExportProvider
    {
        const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
        readonly string fileName;

        public ExportXlsProvider(string fileName) { this.fileName = fileName; }

        internal static bool HasFooter(GridView view, List<GridColumn> cols)
        {
            return view.OptionsView.ShowFooter && cols.Exists(c => c.SummaryItem.SummaryText != "");
        }

        /// <summary>
        /// The output is XML text rather than the binary Excel workbook that the DevExpress
        /// provider writes, so the file stays XML whatever its extension.
        /// </summary>
        public void Export(GridView view, IList<DataRow> rows)
        {
            List<GridColumn> cols = view.VisibleColumns;
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", Ss);
                w.WriteAttributeString("xmlns", "ss", null, Ss);
                w.WriteStartElement("Styles", Ss);
                w.WriteStartElement("Style", Ss);
                w.WriteAttributeString("ID", Ss, "h");
                w.WriteStartElement("Font", Ss);
                w.WriteAttributeString("Bold", Ss, "1");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("Worksheet", Ss);
                w.WriteAttributeString("Name", Ss, "Sheet1");
                w.WriteStartElement("Table", Ss);
                foreach (GridColumn c in cols)
                {
                    w.WriteStartElement("Column", Ss);
                    w.WriteAttributeString("Width", Ss, c.Width.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                WriteRow(w, cols, c => c.Caption, true);
                foreach (DataRow r in rows) WriteRow(w, cols, c => c.GetValue(r), false);
                if (HasFooter(view, cols)) WriteRow(w, cols, c => c.SummaryItem.SummaryText, true);
                w.WriteEndDocument();
            }
        }

        static void WriteRow(XmlWriter w, List<GridColumn> cols, Func<GridColumn, object> value, bool bold)
        {
            w.WriteStartElement("Row", Ss);
            foreach (GridColumn c in cols)
            {
                object v = value(c);
                bool number = v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint
                    || v is long || v is ulong || v is float || v is double || v is decimal;
                w.WriteStartElement("Cell", Ss);
                if (bold) w.WriteAttributeString("StyleID", Ss, "h");
                w.WriteStartElement("Data", Ss);
                w.WriteAttributeString("Type", Ss, number ? "Number" : "String");
                w.WriteString(number ? Convert.ToString(v, CultureInfo.InvariantCulture)
                    : v as string ?? c.DisplayFormat.Format(v));
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }
    }
}

namespace DevExpress.XtraGrid.Export
{
    public class GridViewExportLink
    {
        readonly GridView view;
        readonly IExportProvider provider;

        internal GridViewExportLink(GridView view, IExportProvider provider)
        {
            this.view = view;
            this.provider = provider;
        }

        /// <summary>True: every shown row; false: only the selected rows.</summary>
        public bool ExportAll { get; set; } = true;

        /// <summary>Writes the provider's file at once; the flag is accepted for the callers' sake.</summary>
        public void ExportTo(bool closeFile)
        {
            provider.Export(view, view.ShownRows(ExportAll));
        }
    }
}
