// The settings objects of the Chart control (lines, texts, labels, legend, grid, axes with their
// scales, and the series with its values), plus the event arguments of the chart delegates. Every
// setter calls back to the chart, which repaints.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LanmeVia.ChartControl
{
	/// <summary> Base of the settings objects: a change to any of them repaints the chart. </summary>
	public abstract class ChartPart
	{
		internal readonly Action Changed;

		internal ChartPart(Action changed)
		{
			Changed = changed;
		}

		protected void Set<T>(ref T field, T value)
		{
			field = value;
			Changed();
		}
	}

	public class ChartLine : ChartPart
	{
		private Color color;
		private DashStyle dash = DashStyle.Solid;

		internal ChartLine(Action changed, Color color) : base(changed)
		{
			this.color = color;
		}

		public Color Color { get { return color; } set { Set(ref color, value); } }
		public DashStyle Dash { get { return dash; } set { Set(ref dash, value); } }

		internal Pen CreatePen(float width)
		{
			return new Pen(color, width) { DashStyle = dash };
		}
	}

	/// <summary> A caption; a null Font means the chart's Font. </summary>
	public class ChartText : ChartPart
	{
		private string text;
		private Font font;
		private Color color = SystemColors.ControlText;

		internal ChartText(Action changed, string text) : base(changed)
		{
			this.text = text;
		}

		public string Text { get { return text; } set { Set(ref text, value); } }
		public Font Font { get { return font; } set { Set(ref font, value); } }
		public Color Color { get { return color; } set { Set(ref color, value); } }
	}

	/// <summary> Tick or point labels. </summary>
	public class ChartLabels : ChartPart
	{
		private Color color = SystemColors.ControlText;
		private float rotation;
		private bool visible = true;

		internal ChartLabels(Action changed) : base(changed) { }

		public Color Color { get { return color; } set { Set(ref color, value); } }
		public float Rotation { get { return rotation; } set { Set(ref rotation, value); } }
		public bool Visible { get { return visible; } set { Set(ref visible, value); } }
	}

	public class ChartLegend : ChartPart
	{
		private ChartLegendPosition position = ChartLegendPosition.Right;

		internal ChartLegend(Action changed) : base(changed)
		{
			Border = new ChartLine(changed, SystemColors.WindowText);
		}

		public ChartLine Border { get; }
		public ChartLegendPosition Position { get { return position; } set { Set(ref position, value); } }
	}

	public class ChartGrid : ChartPart
	{
		internal ChartGrid(Action changed) : base(changed)
		{
			Line = new ChartLine(changed, Color.LightGray);
		}

		public ChartLine Line { get; }
	}

	/// <summary> An axis scale, seen by the chart as numbers from From to To in steps of Step. </summary>
	public abstract class ChartScale : ChartPart
	{
		internal ChartScale(Action changed) : base(changed) { }

		internal abstract double From { get; }
		internal abstract double To { get; }
		internal abstract double Step { get; }
		internal abstract string Format(double value);
	}

	/// <summary> A date scale; MajorUnit is in days. </summary>
	public class ChartDateScale : ChartScale
	{
		private DateTime minimum = DateTime.Today;
		private DateTime maximum = DateTime.Today.AddMonths(1);
		private double majorUnit = 1;

		internal ChartDateScale(Action changed) : base(changed) { }

		public DateTime Minimum { get { return minimum; } set { Set(ref minimum, value); } }
		public DateTime Maximum { get { return maximum; } set { Set(ref maximum, value); } }
		public double MajorUnit { get { return majorUnit; } set { Set(ref majorUnit, value); } }

		internal override double From { get { return minimum.ToOADate(); } }
		internal override double To { get { return maximum.ToOADate(); } }
		internal override double Step { get { return majorUnit; } }

		internal override string Format(double value)
		{
			return DateTime.FromOADate(value).ToString("%d");
		}
	}

	public class ChartValueScale : ChartScale
	{
		private decimal minimum;
		private decimal maximum = 100;
		private decimal majorUnit = 10;

		internal ChartValueScale(Action changed) : base(changed) { }

		public decimal Minimum { get { return minimum; } set { Set(ref minimum, value); } }
		public decimal Maximum { get { return maximum; } set { Set(ref maximum, value); } }
		public decimal MajorUnit { get { return majorUnit; } set { Set(ref majorUnit, value); } }

		internal override double From { get { return (double)minimum; } }
		internal override double To { get { return (double)maximum; } }
		internal override double Step { get { return (double)majorUnit; } }

		internal override string Format(double value)
		{
			return value.ToString("#,##0.##");
		}
	}

	public class ChartAxis<TScale> : ChartPart where TScale : ChartScale
	{
		internal ChartAxis(Action changed, TScale scale) : base(changed)
		{
			Line = new ChartLine(changed, SystemColors.WindowText);
			Labels = new ChartLabels(changed);
			Title = new ChartText(changed, string.Empty);
			Scale = scale;
		}

		public ChartLine Line { get; }
		public ChartLabels Labels { get; }
		public ChartText Title { get; }
		public TScale Scale { get; }
	}

	public class ChartMark : ChartPart
	{
		private Color borderColor = Color.Navy;
		private Color fillColor = Color.White;

		internal ChartMark(Action changed) : base(changed) { }

		public Color BorderColor { get { return borderColor; } set { Set(ref borderColor, value); } }
		public Color FillColor { get { return fillColor; } set { Set(ref fillColor, value); } }
	}

	/// <summary> Lines from each point to both axes. </summary>
	public class ChartProjections : ChartPart
	{
		private bool visible;

		internal ChartProjections(Action changed) : base(changed)
		{
			Labels = new ChartLabels(changed);
			Line = new ChartLine(changed, Color.Gray);
		}

		public bool Visible { get { return visible; } set { Set(ref visible, value); } }
		public ChartLabels Labels { get; }
		public ChartLine Line { get; }
	}

	public class ChartSeries : ChartPart
	{
		internal ChartSeries(Action changed) : base(changed)
		{
			Title = new ChartText(changed, "Series");
			Line = new ChartLine(changed, Color.Navy);
			Mark = new ChartMark(changed);
			Projections = new ChartProjections(changed);
			Values = new ChartSeriesValueCollection(changed);
		}

		public ChartText Title { get; }
		public ChartLine Line { get; }
		public ChartMark Mark { get; }
		public ChartProjections Projections { get; }
		public ChartSeriesValueCollection Values { get; }
	}

	public class ChartSeriesValue
	{
		public ChartSeriesValue(DateTime x, decimal y)
		{
			X = x;
			Y = y;
		}

		public DateTime X { get; }
		public decimal Y { get; }
	}

	public class ChartSeriesValueCollection : Collection<ChartSeriesValue>
	{
		private readonly Action changed;

		internal ChartSeriesValueCollection(Action changed)
		{
			this.changed = changed;
		}

		public void AddRange(ChartSeriesValue[] values)
		{
			foreach (ChartSeriesValue value in values)
				Items.Add(value);
			changed();
		}

		protected override void InsertItem(int index, ChartSeriesValue item)
		{
			base.InsertItem(index, item);
			changed();
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			changed();
		}
	}

	public class DrawChartEventArgs : EventArgs { }

	public class MeasureChartEventArgs : EventArgs { }
}
