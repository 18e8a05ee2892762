/*
 * Builds the list of products offered for a client from a shared product profile. A PoolList makes
 * one PoolItem per profile record, and every item reads its fields through that one profile by
 * prefixing its record name. A ProdList then keeps only the selected pool items that report state
 * approval and an age range fitting the client, turning each into a ProdItem snapshot. Product
 * details come from running the product's own calculation object with action "GetInfo".
 */
using System;
using System.Collections;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Win32;
using Library;

namespace RothForm
{
	/// <summary>
	/// Points at one record of a shared profile; every property reads root-prefixed keys, so items
	/// stay valid only while that profile is unchanged.
	/// </summary>
	public class PoolItem
	{
		public string rpath;
		public ProdProfile profile;
		public string root;

		public PoolItem(string rpath, ProdProfile profile, string root)
		{
			this.rpath = rpath;
			this.profile = profile;
			this.root = root;
		}

		public string CompanyIndex
		{
			get {return profile.GetString(root+".Company");}
		}

		public string ProductIndex
		{
			get {return profile.GetString(root+".Index");}
		}

		public string TheKey
		{
			get
			{
				// Joins company and product index, e.g. "C1" and "P2" give "C1_P2", the key used
				// to save the selection.
				return CompanyIndex+"_"+ProductIndex;
			}
		}

		public string CompanyName
		{
			get {return profile.GetString(root+".Company().Name");}
		}

		public string ProductName
		{
			get {return profile.GetString(root+".Name");}
		}

		public string ProductClass
		{
			get {return profile.GetString(root+".Class");}
		}

		public bool Select
		{
			// The selection is stored inverted in the ".Root" key, so a record with that key unset
			// or false counts as selected.
			get {return !profile.GetBoolean(root+".Root");}
			set {profile.SetData(root+".Root", !value);}
		}

		public bool IsIndexed
		{
			get
			{
				if (string.Compare(profile.GetString(root+".Class"), "EIA", true) == 0)
				{return true;}
				else
				{return false;}
			}
		}

		public bool IsVariable
		{
			get
			{
				if (string.Compare(profile.GetString(root+".Class"), "VA", true) == 0)
				{return true;}
				else
				{return false;}
			}
		}

		/// <summary>
		/// Returns null when the product lacks state approval or the client's age falls outside
		/// AgeMin..AgeMax, and a filled ProdItem otherwise.
		/// </summary>
		public ProdItem GetInfo(Packet DataPerson, DateTime dop)
		{
			ProdItem PItem = null;

			string p_idx = ProductIndex;
			string c_name = CompanyName;
			string p_name = ProductName;
			string p_class = ProductClass;
			bool is_indexed = IsIndexed;
			bool is_variable = IsVariable;

			Packet TheData = new Packet();
			Packet TheInfo = new Packet();
			Packet TheProof = new Packet();

			// Without a ClientDOB the birth date is estimated as today minus ClientAge years.
			DateTime dob = DateTime.Today.AddYears(-DataPerson.GetInt32("ClientAge"));
			if (DataPerson.TestValue("ClientDOB"))
			{dob = DataPerson.GetDateTime("ClientDOB");}
			TheData["ClientDOB"] = dob;

			// Age is measured at the proposal date dop, not today.
			int age = PersonAge.CalcAgeLast(dob, dop);
			TheData["ClientAge"] = age;
			TheData["ClientSex"] = DataPerson.GetInt32("ClientSex");
			TheData["ClientStateCode"] = DataPerson.GetString("ClientStateCode");
			TheData["ClientStateName"] = DataPerson.GetString("ClientStateName");

			TheInfo["DateOfProposal"] = dop;
			TheInfo["AgeStart"] = age;
			TheInfo["AgeStop"] = 100;
			TheInfo["PropStateCode"] = TheData["ClientStateCode"];
			TheInfo["PropStateName"] = TheData["ClientStateName"];
			TheInfo["Type"] = 1;

			// The income start age is at least 60 and at least five years ahead, e.g. age 52 gives
			// 60 and age 58 gives 63.
			int income_age = Math.Max(60, age+5);

			// Runs the product's calculation with the "GetInfo" action; the fields read below come
			// back in TheProof.
			DoCalc(TheData, TheInfo, TheProof, "GetInfo");

			bool state_approval = TheProof.GetBoolean("StateApproval");
			int age_min = TheProof.GetInt32("AgeMin");
			int age_max = TheProof.GetInt32("AgeMax");
			int age_expire = TheProof.GetInt32("AgeExpire");
			decimal prem_min = TheProof.GetDecimal("PremSingleMin");
			decimal prem_max = TheProof.GetDecimal("PremSingleMax");
			decimal g_rate = TheProof.GetDecimal("GRate");
			decimal i_rate = TheProof.GetDecimal("IRate");
			decimal bonus_rate = TheProof.GetDecimal("BonusRate");
			decimal bonus_prem = TheProof.GetDecimal("BonusPremium");
			int year_period = TheProof.GetInt32("GuarPeriod");
			int year_guar = TheProof.GetInt32("GuarYears");
			int year_surr = TheProof.GetInt32("SurrYears");
			int rider_idx = 0;
			int rider_age_min = 0;
			int rider_age_max = 0;
			string rider_name = "";
			if (TheProof.TestArray("LIBR"))
			{
				int rider_count = TheProof.SizeArray("LIBR");
				// Riders are scanned from last to first, and the first one whose AgeTo reaches
				// income_age wins. rider_idx is 1-based, and 0 means no rider matched.
				for (int i=rider_count; i>0; i--)
				{
					Packet TheRider = TheProof.GetPacket("LIBR", i-1);
					int age_from = TheRider.GetInt32("AgeFrom");
					int age_to = TheRider.GetInt32("AgeTo");
					if (income_age <= age_to)
					{
						rider_idx = i;
						rider_age_min = age_from;
						rider_age_max = age_to;
						rider_name = TheRider.GetString("Name");
						break;
					}
				}
			}
			if ((state_approval)&&(age>=age_min)&&(age<=age_max))
			{
				PItem = new ProdItem(p_idx,
									 c_name, p_name, p_class,
									 is_indexed, is_variable,
									 age_min, age_max, age_expire,
									 prem_min, prem_max,
									 g_rate, i_rate, bonus_rate, bonus_prem,
									 year_period, year_guar, year_surr,
									 rider_idx, rider_age_min, rider_age_max, rider_name);
			}
			return PItem;
		}

		public void DoCalc(Packet data_person, Packet data_in, Packet data_out, string action)
		{
			// The profile is shared by all items. Root is pointed at this record so relative keys
			// like "ObjCalc" resolve here, then cleared for the next user, even when the call throws.
			profile.Root = root;
			try
			{
				ProdCalcLoad.Invoke(rpath, profile.GetString("ObjCalc"), profile, data_person, data_in, data_out, action);
			}
			finally
			{
				profile.Root = "";
			}
		}
	}

	public class PoolList
	{
		public string rpath;
		public ArrayList list;

		public PoolList(string rpath)
		{
			this.rpath = rpath;
			list = new ArrayList();
		}

		public int Count
		{get {return list.Count;}}

		public PoolItem this[int i]
		{get {return (PoolItem)list[i];}}

		/// <summary>
		/// Looks up by product index ignoring case and returns the first match, or null if none
		/// matches.
		/// </summary>
		public PoolItem this[string product_index]
		{
			get
			{
				PoolItem found = null;
				int n = list.Count;
				for (int i=0; i<n; i++)
				{
					PoolItem item = (PoolItem)list[i];
					if (string.Compare(product_index, item.ProductIndex, true) == 0)
					{
						found = item;
						break;
					}
				}
				return found;
			}
		}

		public void Clear()
		{
			list.Clear();
		}

		/// <summary>
		/// Replaces the list with one item per profile record, all sharing the same profile object.
		/// </summary>
		public void Build(ProdProfile profile)
		{
			list.Clear();
			string[] record = profile.ListRecord("");
			int n = record.Length;
			for (int i=0; i<n; i++)
			{
				list.Add(new PoolItem(rpath, profile, record[i]));
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	//
	///////////////////////////////////////////////////////////////////////////

	public class ProdItem
	{
		public string ProductIndex;
		public string CompanyName;
		public string ProductName;
		public string ProductClass;
		public bool IsIndexed;
		public bool IsVariable;
		public int AgeMin;
		public int AgeMax;
		public int AgeExpire;
		public decimal PremMin;
		public decimal PremMax;
		public decimal GRate;
		public decimal IRate;
		public decimal BonusRate;
		public decimal BonusPrem;
		public int YearPeriod;
		public int YearGuar;
		public int YearSurr;
		public int RiderIndex;
		public int RiderAgeMin;
		public int RiderAgeMax;
		public string RiderName;

		public ProdItem(string p_index,
						string c_name,
						string p_name,
						string p_class,
						bool   is_indexed,
						bool   is_variable,
						int age_min,
						int age_max,
						int age_expire,
						decimal prem_min,
						decimal prem_max,
						decimal g_rate,
						decimal i_rate,
						decimal bonus_rate,
						decimal bonus_prem,
						int year_period,
						int year_guar,
						int year_surr,
						int rider_index,
						int rider_age_min,
						int rider_age_max,
						string rider_name)
		{
			ProductIndex = p_index;
			CompanyName = c_name;
			ProductName = p_name;
			ProductClass = p_class;
			IsIndexed = is_indexed;
			IsVariable = is_variable;
			AgeMin = age_min;
			AgeMax = age_max;
			AgeExpire = age_expire;
			PremMin = prem_min;
			PremMax = prem_max;
			GRate = g_rate;
			IRate = i_rate;
			BonusRate = bonus_rate;
			BonusPrem = bonus_prem;
			YearPeriod = year_period;
			YearGuar = year_guar;
			YearSurr = year_surr;
			RiderIndex = rider_index;
			RiderAgeMin = rider_age_min;
			RiderAgeMax = rider_age_max;
			RiderName = rider_name;
		}
	}

	public class ProdList
	{
		public ArrayList list;

		public ProdList()
		{
			list = new ArrayList();
		}

		public int Count
		{get {return list.Count;}}

		public ProdItem this[int i]
		{get {return (ProdItem)list[i];}}

		public void Clear()
		{
			list.Clear();
		}

		/// <summary>
		/// Keeps only selected pool items that yield a product; an exception from any item's
		/// GetInfo is swallowed and that product is skipped, so one failing product does not stop
		/// the list.
		/// </summary>
		public void Build(PoolList pool_list, Packet DataPerson, DateTime dop)
		{
			list.Clear();
			int n = pool_list.Count;
			for (int i=0; i<n; i++)
			{
				PoolItem pool_item = pool_list[i];
				if (pool_item.Select)
				{
					try
					{
						ProdItem prod_item = pool_item.GetInfo(DataPerson, dop);
						if (prod_item != null)
						{
							list.Add(prod_item);
						}
					}
					catch {}
				}
			}
		}
	}
}
