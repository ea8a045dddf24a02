using System.ComponentModel.Design;
using System.Windows.Forms;

namespace LanmeVia.ChartControl
{
	#region Enumerations

	/// <summary>
	///	Defines constants to specify the style of ticks on the axis of the chart.
	/// </summary>
	public enum ChartTickMarkTypes 
	{
		/// <summary>
		/// Does not display any tick marks
		/// </summary>
		None,
		/// <summary>
		///  Displays ticks forwards towards the chart area
		/// </summary>
		Inside,
		/// <summary>
		/// Displays ticks away from the chart area
		/// </summary>
		Outside,
		/// <summary>
		/// 	Displays ticks as crosses on the axis
		/// </summary>
		Cross
	}

	/// <summary>
	///	Defines constants to specify the style of the major and minor grids on the chart.
	/// </summary>
	public enum ChartGridStyles
	{
		/// <summary>
		/// Does not display any gridlines.
		/// </summary>
		None,
		/// <summary>
		/// Displays minor gridlines corresponding to the minor tick intervals on the axes.
		/// </summary>
		Minor,
		/// <summary>
		/// Displays major gridlines corresponding to the major tick intervals on the axes.
		/// </summary>
		Major
	}
	/// <summary>
	/// Specifies the position of the legend on the chart.
	/// </summary>
	public enum ChartLegendPosition
	{
		/// <summary>
		/// Displays the legend on the top-right corner of the chart.
		/// </summary>
		Top,
		/// <summary>
		/// Displays the legend on the top-left corner of the chart.
		/// </summary>
		Left,
		/// <summary>
		/// Displays the legend on the bottom-right corner of the chart.
		/// </summary>
		Right,
		/// <summary>
		/// Displays the legend on the bottom-left corner of the chart.
		/// </summary>
		Bottom
	}

	/// <summary>
	/// Specifies the style for showing shapes on the curves on the chart.
	/// </summary>
	public enum ChartMarkShapes
	{
		/// <summary>
		/// Does not display any shapes on the charts.
		/// </summary>
		None,
		/// <summary>
		/// Displays circles.
		/// </summary>
		Circle,
		/// <summary>
		/// Displays diamonds.
		/// </summary>
		Diamond,
		/// <summary>
		/// Displays squares.
		/// </summary>
		Square,
		/// <summary>
		/// Displays triangles.
		/// </summary>
		Triangle
	}

	/// <summary>
	/// Specifies the image style for the background image on the chart.
	/// </summary>
	public enum BackgroundImageStyle 
	{
		/// <summary>
		/// Centers the image in the chart.
		/// </summary>
		CenterImage, 
		/// <summary>
		/// Tiles the image on the chart.
		/// </summary>
		TileImage, 
		/// <summary>
		/// Stretches the image over the entire chart.
		/// </summary>
		StretchImage, 
		/// <summary>
		/// Shows the image unscaled and centered in its natural resolution.
		/// </summary>
		UnscalledImage 				
	}

	/// <summary>
	/// Specifies the unit of time used.
	/// </summary>
	public enum ChartTimeUnits
	{
		/// <summary>
		/// The time unit is days.
		/// </summary>		
		Days,
		/// <summary>
		/// The time unit is months.
		/// </summary>		
		Months,
		/// <summary>
		/// The time unit is years.
		/// </summary>		
		Years
	}
	#endregion

	#region Delegates
	// Event Delegates
	/// <summary>
	/// Represents a method that is called when it is necessary to draw a chart.
	/// </summary>
	public delegate void DrawChartEventHandler(object sender, DrawChartEventArgs e);

	/// <summary>
	/// Represents a method that is called when it is necessary to compute the size of the chart.
	/// </summary>
	public delegate void MeasureChartEventHandler(object sender, MeasureChartEventArgs e);
	#endregion
}
