/*
 * Shifts a color's lightness by a factor from -1 to 1 while keeping its alpha; a factor of zero
 * returns the color unchanged.
 */
using System.Drawing;

namespace System.Drawing.PieChart
{
    /// <summary> To apply color operations </summary>
	public struct ColorUtil
	{
		public static readonly float BrightnessEnhancementFactor1 = 0.3f;
		public static readonly float BrightnessEnhancementFactor2 = 0.5f;

		public static Color CreateColorWithCorrectedLightness(Color color, float correctionFactor) 
		{ 
			System.Diagnostics.Debug.Assert(correctionFactor <= 1 && correctionFactor >= -1);
			if (correctionFactor == 0)
				return color;
			float red = color.R; 
			float green = color.G; 
			float blue = color.B;
        
			if (correctionFactor < 0) 
			{ 
				// A factor of -0.25 becomes a scale of 0.75, so a channel of 200 drops to 150; a
				// factor of -1 gives black.
				correctionFactor = 1 + correctionFactor; 
				red *= correctionFactor; 
				green *= correctionFactor; 
				blue *= correctionFactor; 
			} 
			else 
			{ 
				// Moves each channel toward 255: a factor of 0.5 on 100 gives 177.5, which the int
				// cast truncates to 177.
				red = (255 - red) * correctionFactor + red; 
				green = (255 - green) * correctionFactor + green; 
				blue = (255 - blue) * correctionFactor + blue; 
			} 
			return Color.FromArgb(color.A , (int)red, (int)green, (int)blue);            
		} 
	}
}
