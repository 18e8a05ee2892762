/*
 * Gives a new MyRoth empty strings and eight zero-filled 100-entry decimal arrays, and squeezes
 * layout whitespace out of XML text.
 */
namespace RothCalc
{
	using System;
	using System.Text.RegularExpressions;

	using Library;

	public partial class RothCalc : BaseCalc
	{
		partial class MyRoth
		{
			public MyRoth()
			{
				DESCRIPTION = string.Empty;
				PROD_INDEX = string.Empty;
				RIDER_CODE = string.Empty;
				WITHDRAWAL = new decimal[100];
				new_gross = new decimal[100];
				new_due = new decimal[100];
				new_rate = new decimal[100];
				interest = new decimal[100];
				withdrawal = new decimal[100];
				income = new decimal[100];
				balance = new decimal[100];
			}
		}

		/// <summary>Tax tables are kept per age as XML text, without the layout whitespace.</summary>
		class MyXMLText
		{
			public static string Collapse(string xml)
			{
				// Only gaps that are all whitespace between '>' and the next '<' go, so "<a>\n
				// <b/></a>" becomes "<a><b/></a>", while "<a> x </a>" keeps its spaces.
				return Regex.Replace(xml, @">\s+<", "><").Trim();
			}
		}
	}
}
