// Stands in for the DevExpress library (DevExpress.Utils and DevExpress.Data): a small replacement
// built on Windows Forms controls, for running under Mono. Only what ZalriRix's forms use.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric }
    /// <summary>
    /// DevExpress's own HorzAlignment also has Near and Center, which this stub leaves out, so only
    /// the values the forms pass can be named here.
    /// </summary>
    public enum HorzAlignment { Default, Far }
    public enum VertAlignment { Center }

    [Flags]
    public enum StyleOptions
    {
        StyleEnabled = 1, UseBackColor = 2, UseDrawFocusRect = 4, UseFont = 8,
        UseForeColor = 16, UseHorzAlignment = 32, UseImage = 64
    }

    /// <summary>How a grid column turns a cell value into text.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        internal string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            var f = value as IFormattable;
            if (FormatType == FormatType.Numeric && f != null && !(value is DateTime) && !string.IsNullOrEmpty(FormatString))
            {
                try { return f.ToString(FormatString, CultureInfo.CurrentCulture); }
                catch (FormatException) { }
            }
            if (value is DateTime && ((DateTime)value).TimeOfDay == TimeSpan.Zero)
                return ((DateTime)value).ToShortDateString();
            return value.ToString();
        }
    }

    /// <summary>A named look; only the font, colours and horizontal alignment are applied.</summary>
    public class ViewStyle
    {
        internal Font Font;
        internal HorzAlignment HorzAlignment;
        internal Color BackColor, ForeColor;

        public ViewStyle(string name, string parentName, Font font, string text, StyleOptions options,
            bool flagA, bool flagB, bool flagC, HorzAlignment horzAlignment, VertAlignment vertAlignment,
            Image image, Color backColor, Color foreColor)
            : this(font, horzAlignment, backColor, foreColor) { }

        internal ViewStyle(Font font, HorzAlignment horzAlignment, Color backColor, Color foreColor)
        {
            Font = font;
            HorzAlignment = horzAlignment;
            BackColor = backColor;
            ForeColor = foreColor;
        }
    }

    public class ViewStyleEx : ViewStyle
    {
        /// <summary>
        /// The second back colour and the gradient mode are ignored here, unlike DevExpress, where
        /// they blend the background from BackColor into BackColor2.
        /// </summary>
        public ViewStyleEx(string name, string parentName, Font font, StyleOptions options,
            Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
            : base(font, HorzAlignment.Default, backColor, foreColor) { }

        public ViewStyleEx(string name, string parentName, Font font, string text, StyleOptions options,
            bool flagA, bool flagB, bool flagC, HorzAlignment horzAlignment, VertAlignment vertAlignment,
            Image image, Color backColor, Color foreColor, Color backColor2, LinearGradientMode gradientMode)
            : base(font, horzAlignment, backColor, foreColor) { }
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { None, Sum, Count, Custom }

    public class SelectionChangedEventArgs : EventArgs { }
}
