using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Drawing
{
	/// <summary>
	/// A Quadrilateral with four sides in a closed plane
	/// </summary>
	public class Quadrilateral
	{
		/// <summary>
		/// Shared template of point types: start, then three lines. Constructors clone it, so it
		/// must never be changed in place.
		/// </summary>
		private static readonly byte[] s_quadrilateralPointTypes = new byte[] {(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line}; 


		/// <summary> An empty quadrilateral object </summary>
		public static readonly Quadrilateral Empty = new Quadrilateral();

		private GraphicsPath m_path = new GraphicsPath();

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrilateral"/> class.
		/// </summary>
		protected Quadrilateral() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Quadrilateral"/> class.
		/// </summary>
		/// <param name="toClose">Indicates whether to close the shape or not</param>
		public Quadrilateral(PointF point1, PointF point2, PointF point3, PointF point4, bool toClose)
		{
			// Clone so the close flag below doesn't leak into the shared template and close every
			// later quadrilateral.
			byte[] pointTypes = (byte[]) s_quadrilateralPointTypes.Clone();
			if (toClose)
			{
				// Flagging the last point closes the subpath, so drawing joins point4 back to
				// point1.
				pointTypes[3] = (byte)(pointTypes[3] | (byte)PathPointType.CloseSubpath);
			}
			m_path =  new GraphicsPath(new PointF[] {point1, point2, point3, point4}, pointTypes);
		}

		/// <summary> Draws the quadrilateral </summary>
		public void Draw(Graphics graphics, Pen pen, Brush brush)
		{
			graphics.FillPath(brush, m_path);
			graphics.DrawPath(pen, m_path);
		}

		/// <summary> Checks whether the give point lies inside this quadrilateral </summary>
		/// <param name="point">Location to check for</param>
		/// <returns>True if the given point lies inside this quadrilateral</returns>
		public bool Contains(PointF point)
		{
			// Empty's path has no points. Returning false here keeps the static overload from
			// indexing an empty array.
			if (m_path.PointCount == 0 || m_path.PathPoints.Length == 0) return false;
			return Contains(point, m_path.PathPoints);
		}

		/// <summary>
		/// Even-odd crossing test. The closing edge is always tested whatever toClose was, and
		/// cornerPoints must not be empty.
		/// </summary>
		public static bool Contains(PointF point, PointF[] cornerPoints)
		{
			int intersectCount = 0;
			for (int i = 1; i < cornerPoints.Length; i++)
				if (DoesIntersects(point, cornerPoints[i], cornerPoints[i-1]))
					intersectCount++;

			if (DoesIntersects(point, cornerPoints[cornerPoints.Length - 1], cornerPoints[0]))
				intersectCount++;

			return !(((intersectCount % 2) == 0));
		}


		/// <summary> Does the "segment" connecting the two points intersects with the vertical line "drawn" at the point </summary>
		/// <remarks> Algo - Draws a vertical line from the point under consideration, 
		/// if this line intersects the side formed by the two points, invert the fact. 
		/// At the end of the loop if we have found even number of intersection then the point lies outside else if the number is odd
		/// point is considered to be inside </remarks>
		private static bool DoesIntersects(PointF point, PointF point1, PointF point2)
		{
			float xa = point2.X;
			float ya = point2.Y;
			float xb = point1.X;
			float yb = point1.Y;
			// One end strictly left and the other at or right of point.X. Vertical edges never
			// pass, so xa - xb is never zero, and a shared vertex counts once.
			if ( (xa < point.X) && (xb >= point.X) || 
				(xa >= point.X) && (xb < point.X))
			{
				// Edge's Y at point.X. For edge (0,0)-(10,10) and point (5,2), yVal is 5 > 2, so
				// it counts as a crossing.
				float yVal = (((ya-yb)/(xa-xb)) * (point.X - xb)) + yb;
				return(yVal > point.Y);
			}
			return false;
		}
	}
}
