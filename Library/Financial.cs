namespace Library
{
	using System;

	/// <summary>
	/// Annuity formulas with the spreadsheet sign convention: money received is positive, money
	/// paid is negative. end = true puts the payments at the end of each period.
	/// </summary>
	public class Financial
	{
		/// <summary>Level payment per period that brings pv to fv over nper periods.</summary>
		public static double PMT(double fv, double pv, double rate, double nper, bool end)
		{
			if (rate == 0.0)
				return -(pv + fv) / nper;
			double f = Math.Pow(1.0 + rate, nper);
			double type = end ? 0.0 : 1.0;
			return -rate * (fv + pv * f) / ((1.0 + rate * type) * (f - 1.0));
		}

		/// <summary>Number of periods (fractional) for payments pmt to bring pv to fv.</summary>
		public static double N(double fv, double pv, double pmt, double rate, bool end)
		{
			if (rate == 0.0)
				return -(pv + fv) / pmt;
			double p = pmt * (1.0 + rate * (end ? 0.0 : 1.0));
			return Math.Log((p - fv * rate) / (p + pv * rate)) / Math.Log(1.0 + rate);
		}
	}
}
