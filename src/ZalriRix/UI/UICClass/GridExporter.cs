/*
 * Exports a DevExpress grid's main view to a temporary file. A shared context menu item writes an
 * XLS file and opens it through the shell. ExportToHTML writes an HTML file and returns its path.
 * The static constructor builds the menu once.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Export;
using DevExpress.XtraGrid;
using DevExpress.XtraExport;
using ZalriRix.Common;

namespace ZalriRix.UI.UICClass
{
    public class GridExporter
    {
        private static ContextMenu ExportMenu;
        private static MenuItem MIExportToXLS;

        static GridExporter()
        {
            MIExportToXLS = new MenuItem("Export To XLS",new EventHandler(ExportToXLS));
            ExportMenu = new ContextMenu();
            ExportMenu.MenuItems.Add(MIExportToXLS);
        }
        
        public static ContextMenu GridContextMenu
        {
            get { return ExportMenu; }
        }
       
        private static void ExportToXLS(Object sender, EventArgs e)
        {
            // The grid is reached through the clicked item's parent menu and its SourceControl, so
            // the cast fails unless the menu was opened on a GridControl.
            MenuItem sel = (MenuItem)sender;
            ContextMenu menu = (ContextMenu)sel.Parent;
            GridControl control = (GridControl)menu.SourceControl;
            string xlsFilePath = CommonResource.GenerateTempFileName("xls");
            DevExpress.XtraExport.IExportProvider provider = new ExportXlsProvider(xlsFilePath);
            DevExpress.XtraGrid.Export.GridViewExportLink link = (GridViewExportLink)control.MainView.CreateExportLink(provider);
            link.ExportAll = true;
            link.ExportTo(true);
            // Passes the written file to the shell's OPEN verb, so it opens in whatever program is
            // registered for .xls files.
            Win32.ShellExecute(0,"OPEN",xlsFilePath,string.Empty,string.Empty,1);

        }
        /// <summary>
        /// Unlike the menu handler, this returns the temp path and leaves opening the file to the
        /// caller.
        /// </summary>
        public static string ExportToHTML(DevExpress.XtraGrid.GridControl exportGrid)
        {
            string htmlFilePath = CommonResource.GenerateTempFileName("html");
            DevExpress.XtraExport.IExportProvider provider = new ExportHtmlProvider(htmlFilePath);
            DevExpress.XtraGrid.Export.GridViewExportLink link = (GridViewExportLink)exportGrid.MainView.CreateExportLink(provider);
            link.ExportAll = true;
            link.ExportTo(true);
            return htmlFilePath;
        }
    }
}
