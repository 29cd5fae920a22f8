/*
 * Parses "major.minor.patch[-suffix]" strings and orders them. The < and > operators compare only
 * the three numbers. The <= and >= operators go through CompareTo, which also ranks a suffix
 * containing "alpha" below any other. The == and != operators compare formatted strings.
 */
using System;
using System.Linq;

namespace Fenvato.Utilities
{
	////////////////////////////////////////////////////////////
	public struct SemVer
	{
		/// <summary>
		/// Used as the version when none can be fetched, and it formats as 0.0.0.
		/// </summary>
		public static SemVer Empty = new SemVer("0.0.0");

		////////////////////////////////////////////////////////////
		public SemVer(string verString) : this()
		{
			Major     = 0;
			Minor     = 0;
			Patch     = 0;
			Extension = string.Empty;

			// With fewer than two dots the numbers stay 0, so "1.2" gives 0.0.0, though a suffix
			// is still read.
			var dots = verString.Count(x => x == '.');

			if (dots >= 2)
			{
				var sver = verString.Split('.');

				// Unparsable parts stay 0 and extra parts are ignored, so "1.x.3.4" gives 1.0.3.
				int.TryParse(sver[0], out int major);
				int.TryParse(sver[1], out int minor);
				int.TryParse(sver[2].Split('-')[0], out int patch);

				this.Major = major;
				this.Minor = minor;
				this.Patch = patch;
			}

			// Only the text between the first and second hyphen is kept, so "1.0.0-rc-2" stores
			// "-rc".
			if (verString.Contains('-'))
				this.Extension = string.Format("-{0}", verString.Split('-')[1]);
		}

		////////////////////////////////////////////////////////////
		public int    Major     { get; set; }
		public int    Minor     { get; set; }
		public int    Patch     { get; set; }
		public string Extension { get; set; }

		////////////////////////////////////////////////////////////
		public static bool operator <(SemVer left, SemVer right)
		{
			if (left.Major != right.Major)
				return left.Major < right.Major;

			if (left.Minor != right.Minor)
				return left.Minor < right.Minor;

			return left.Patch < right.Patch;
		}

		////////////////////////////////////////////////////////////
		public static bool operator >(SemVer left, SemVer right)
		{
			return right < left;
		}

		////////////////////////////////////////////////////////////
		public static bool operator <=(SemVer left, SemVer right)
		{
			var cmp  = left.CompareTo(right);

			// CompareTo returns only -1, 0 or 1.
			return cmp == -1 || cmp == 0;
		}

		////////////////////////////////////////////////////////////
		public static bool operator >=(SemVer left, SemVer right)
		{
			return right <= left;
		}

		////////////////////////////////////////////////////////////
		public static bool operator ==(SemVer left, SemVer right)
		{
			// Suffixes count here, so 1.0.0-beta != 1.0.0 even though CompareTo calls them equal.
			return left.ToString() == right.ToString();
		}

		////////////////////////////////////////////////////////////
		public static bool operator !=(SemVer left, SemVer right)
		{
			return left.ToString() != right.ToString();
		}

		////////////////////////////////////////////////////////////
		public override string ToString()
		{
			return string.Format("{0}.{1}.{2}{3}", this.Major, this.Minor, this.Patch, this.Extension);
		}

		////////////////////////////////////////////////////////////
		public int CompareTo(SemVer value)
		{
			// For example, 1.0.0-alpha compared with 1.0.0 gives cur 0 and val 1, so the result is
			// -1.
			var val = value.Extension.Contains("alpha") ? 0 : 1;
			var cur = Extension.Contains("alpha") ? 0 : 1;

			if (this.Major != value.Major)
				return this.Major > value.Major ? 1 : -1;

			if (this.Minor != value.Minor)
				return this.Minor > value.Minor ? 1 : -1;

			if (this.Patch != value.Patch)
				return this.Patch > value.Patch ? 1 : -1;

			if (cur == val)
				return 0;

			return cur > val ? 1 : -1;
		}
	}
}
