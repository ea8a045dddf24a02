/*
 * Static helpers that ready DevExpress controls for display. One loads an image combo box from a
 * DataTable. The other gives a grid view a flat, read-only list look with small-font styles and
 * attaches GridExporter's shared export menu. Both only change the control they are passed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
namespace ZalriRix.UI.UICClass
{
	public class ComponentOperations
	{
		public ComponentOperations()
		{     
		}
		public static void fillComboBox(ImageComboBoxEdit cmb, DataTable oTable, string sDisplayField, string sValueField, bool nullable)
		{
            // Clearing first means that a repeated call replaces the items instead of adding to
            // them.
            cmb.Properties.Items.Clear();
			// When nullable, the first item has empty text and DBNull as its value, so the user
			// can choose no value.
			if (nullable)
				cmb.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("",System.DBNull.Value));
			// Each row adds one item, and both fields go through ToString, so item values are
			// strings whatever the column type.
			foreach(DataRow oRow in oTable.Rows)
			    cmb.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(oRow[sDisplayField].ToString(),oRow[sValueField].ToString()));
		}
		public static void setGridListBoxStyle(DevExpress.XtraGrid.Views.Grid.GridView aGridView)
		{
			aGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			aGridView.FocusRectStyle = DrawFocusRectStyle.None; 
			aGridView.OptionsBehavior.AutoSelectAllInEditor = false;
			// Turning editing off while keeping sorting on makes the grid a read-only list that
			// the user can still reorder by column.
			aGridView.OptionsBehavior.Editable = false;
			aGridView.OptionsCustomization.AllowFilter = false;
			aGridView.OptionsCustomization.AllowGroup = false;
			aGridView.OptionsCustomization.AllowSort = true;
			aGridView.OptionsPrint.PrintHorzLines = false;
			aGridView.OptionsPrint.PrintVertLines = false;
			aGridView.OptionsView.RowAutoHeight = true;
			aGridView.OptionsView.ShowDetailButtons = false;
			aGridView.OptionsView.ShowFilterPanel = false;
			aGridView.OptionsView.ShowGroupPanel = false;
			aGridView.OptionsView.ShowHorzLines = false;
			aGridView.OptionsView.ShowIndicator = false;
			aGridView.OptionsView.ShowVertLines = false;
			// Each AddReplace overwrites the named style on the GridControl, not just on this
			// view, and uses Arial Unicode MS at 7 points.
			aGridView.GridControl.Styles.AddReplace("Row", new DevExpress.Utils.ViewStyleEx("Row", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, SystemColors.Window, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			// Focused row and focused cell share the orange back color 247,187,75, while the
			// selected row keeps the window color, so only focus is highlighted.
			aGridView.GridControl.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyleEx("FocusedRow", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, Color.FromArgb(247,187,75), SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			aGridView.GridControl.Styles.AddReplace("SelectedRow", new DevExpress.Utils.ViewStyleEx("SelectedRow", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, SystemColors.Window, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			aGridView.GridControl.Styles.AddReplace("Preview", new DevExpress.Utils.ViewStyleEx("Preview", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, SystemColors.Window, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			aGridView.GridControl.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyleEx("FocusedCell", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, Color.FromArgb(247,187,75), SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			aGridView.GridControl.Styles.AddReplace("HideSelectionRow", new DevExpress.Utils.ViewStyleEx("HideSelectionRow", "Grid", new Font("Arial Unicode MS", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, SystemColors.Window, SystemColors.WindowText, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			// Every grid styled here shares one static menu, so its export item acts on whichever
			// grid the menu was opened from.
			aGridView.GridControl.ContextMenu = GridExporter.GridContextMenu;
		}
	}
}
