using System;

namespace Library
{
/// <summary>
/// Gives a before/after pair of graphs one vertical scale, so they compare by eye.
/// </summary>
public static class GraphUtil
{
	/// <summary>
	/// Both graphs get the round gridlines and scale of AutoRow over the data of the two.
	/// </summary>
	public static void SyncRow(Graph a, Graph b)
	{
		double lo = 0, hi = 0;
		a.DataRange(ref lo, ref hi);
		b.DataRange(ref lo, ref hi);
		a.RowAuto(lo, hi);
		b.RowAuto(lo, hi);
	}

	/// <summary>
	/// Both graphs get the wider of the two scales; each keeps its own gridlines.
	/// </summary>
	public static void SyncScale(Graph a, Graph b)
	{
		double lo = Math.Min(a.ScaleLow, b.ScaleLow);
		double hi = Math.Max(a.ScaleHigh, b.ScaleHigh);
		a.DataRange(ref lo, ref hi);
		b.DataRange(ref lo, ref hi);
		a.ScaleLow = b.ScaleLow = lo;
		a.ScaleHigh = b.ScaleHigh = hi;
	}
}
}
