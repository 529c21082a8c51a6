/*
 * Page size keyed by its dimensions normalized to portrait, so a landscape and a portrait entry of
 * the same size compare equal, hash alike and share one Identifier.
 */
namespace PrintManager.Net35.PMP8Import
{
	public class PM80PageSize : ImportItem<PM80PageSize>
	{
		public override int DatabaseID
		{
			get
			{
				return this.PageSizeID;
			}
		}

		public int PageSizeID { get; set; }

		[IndexBy]
		public string Name { get; set; }

		public override string Identifier
		{
			get
			{
				return PageSizeDimensionString;
			}
		}

		/// <summary>
		/// only used by the SQL server
		/// </summary>
		internal PM80PageSize()
		{	}

		public PM80PageSize(string name, double width, double height)
		{
			Width = width;
			Height = height;
			// An empty name falls back to the dimension string, which is why Width and Height are
			// set first.
			Name = string.IsNullOrEmpty(name) ? PageSizeDimensionString : name;
		}

		private string _pageSizeDimensionString;
		public string PageSizeDimensionString
		{
			get
			{
				if (this._pageSizeDimensionString == null)
				{
					// Computed once and cached: Width 11, Height 8.5 is landscape, so it swaps to
					// 8.50x11.00, and later Width or Height changes are not reflected; the decimal
					// separator follows the current culture.
					this._pageSizeDimensionString = string.Format("{0:F2}x{1:F2}", AdjustedWidth, AdjustedHeight);
				}
				return this._pageSizeDimensionString;
			}
		}

		public double Width { get; set; }
		public double Height { get; set; }

		public bool IsLandscape
		{
			get
			{
				return (Width > Height);
			}
		}

		public double AdjustedWidth
		{
			get
			{
				return IsLandscape ? Height : Width;
			}
		}

		public double AdjustedHeight
		{
			get
			{
				return IsLandscape ? Width : Height;
			}
		}

		public double GreyscaleCost { get; set; }

		public double ColorCost { get; set; }

		public override bool Equals(object other)
		{
			return other is PM80PageSize && Equals((PM80PageSize)other);
		}

		public override bool Equals(PM80PageSize other)
		{
			return AdjustedWidth == other.AdjustedWidth && AdjustedHeight == other.AdjustedHeight;
		}

		public override int GetHashCode()
		{
			return AdjustedWidth.GetHashCode() * 37
				+ AdjustedHeight.GetHashCode();
		}

		/// <summary>
		/// Lets ImportCollection keep page sizes whose PageSizeID is still 0.
		/// </summary>
		public override bool AllowNULLDatabaseID
		{
			get
			{
				return true;
			}
		}
	}
}
