/*
 * Converts between packed ARGB uint values and Color through hex text, and sets every Special
 * level of a dweller to 10.
 */
using System.Drawing;
using System.Globalization;
using Fenvato.Fallout;

namespace Fenvato
{
	////////////////////////////////////////////////////////////
	public static class Extensions
	{
		////////////////////////////////////////////////////////////
		public static Color ToColor(this uint dec)
		{
			// Eight hex digits parse into int as two's complement, so 0xFF00FF00 yields opaque
			// green instead of overflowing.
			var hex = dec.ToString("X");
			var value = int.Parse(hex, NumberStyles.HexNumber);
			return Color.FromArgb(value);
		}

		////////////////////////////////////////////////////////////
		public static uint ToUInt32(this Color color)
		{
			// A negative ARGB such as -16711936 prints as hex FF00FF00, which parses back to the
			// unsigned value.
			var argb = color.ToArgb();
			var hex = argb.ToString("X");
			return uint.Parse(hex, NumberStyles.HexNumber);
		}

		////////////////////////////////////////////////////////////
		public static void MaxSpecial(this Dweller dweller)
		{
			dweller.Special.S.Level = 10;
			dweller.Special.P.Level = 10;
			dweller.Special.E.Level = 10;
			dweller.Special.C.Level = 10;
			dweller.Special.I.Level = 10;
			dweller.Special.A.Level = 10;
			dweller.Special.L.Level = 10;
		}
	}
}
