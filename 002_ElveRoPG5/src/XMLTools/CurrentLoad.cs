namespace ElveRo.PG5.XMLTools
{
	/// <summary>
	/// A current on the 5V and 24V supplies, in mA.
	/// </summary>
	public struct CurrentLoad
	{
		public int iLoad5V;
		public int iLoad24V;

		public CurrentLoad(int iLoad5V, int iLoad24V)
		{
			this.iLoad5V = iLoad5V;
			this.iLoad24V = iLoad24V;
		}

		public static CurrentLoad operator +(CurrentLoad a, CurrentLoad b)
		{
			return new CurrentLoad(a.iLoad5V + b.iLoad5V, a.iLoad24V + b.iLoad24V);
		}

		/// <summary>
		/// A load is greater when either supply draws more.
		/// </summary>
		public static bool operator >(CurrentLoad a, CurrentLoad b)
		{
			return a.iLoad5V > b.iLoad5V || a.iLoad24V > b.iLoad24V;
		}

		public static bool operator <(CurrentLoad a, CurrentLoad b)
		{
			return b > a;
		}
	}
}
