/*
 * Projects a household's yearly incomes, accounts, home loans and income tax from the client's
 * current age up to at most 100, and measures what converting retirement-plan money into chosen
 * products costs and gains. DoCalc reads the request packets and picks an action: FINDWITH sizes
 * plan withdrawals against a desired income, while VALUES builds a before ledger, taxes it year by
 * year, copies it, applies each conversion with its extra tax paid from a chosen source, retaxes
 * and reports the differences. Every yearly array is indexed by age, so ages must stay below 100.
 * Assets and loans keep committed strategy withdrawals apart from trial ones, which searches add,
 * test for unfunded years and then post or drop.
 */
namespace RothCalc
{
	using System;
	using System.Collections;

	using Library;

	public partial class RothCalc : BaseCalc
	{
		/// <summary>
		/// Reads the description and resource path from the assembly info. VNum is first set from
		/// the assembly version and then replaced by the fixed string, so that string is the
		/// version written to every output.
		/// </summary>
		public RothCalc()
		{
			AssemblyInfo t = new AssemblyInfo();
			VNum = t.Version.ToString();
			Comment = t.Description;
			RPath = t.RPath;
			VNum = "13";
		}

		/// <summary>
		/// Resets DataOut and stamps the version, and names a debug file under RPath when the
		/// input's Debug flag is set. An exception from the chosen action, including an unknown
		/// action, goes to the debug writer and is not rethrown, and EndOfData runs after the try
		/// block, so on failure a caller can get a partly filled DataOut.
		/// </summary>
		public override void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, string Action)
		{
			DataOut.Reset();
			DataOut["Version"] = VNum;
			string debug_file = string.Empty;
			if (DataIn.GetBoolean("Debug"))
			{
				debug_file = (RPath + "Debug.txt");
				DataOut["Debug"] = debug_file;
			}
			Debug dbg = new Debug(debug_file);
			try
			{
				// The action is trimmed and upper-cased, so " values " and "Values" select the
				// same case.
				switch (Action.Trim().ToUpper())
				{
				case "FINDWITH":
					{
						// The finder's Read already runs its whole calculation, so Write only
						// serializes the result.
						MyFind finder = new MyFind();
						finder.Read(RPath, DataPerson, DataIn);
						DataOut["Find"] = finder.Write();
						DataOut["AgeStart"] = finder.age_start;
						DataOut["AgeStop"] = finder.age_stop;
						break;
					}
				case "VALUES":
					{
						// The product profile is an object stored in DataIn under Profile and is
						// handed on to each conversion for its product calls.
						ProdProfile the_profile = (ProdProfile)DataIn["Profile"];
						// The before ledger is the household with no new conversions. DoTax fills
						// its yearly tax arrays and must run before Write, whose totals read them.
						MyLedger before = new MyLedger();
						before.Read(RPath, the_profile, DataPerson, DataIn);
						before.DoTax(RPath);
						Packet data_before = before.Write();
						int age_start = before.age_start;
						int age_stop = before.age_stop;
						// The cash illustration uses age 60 or five years after the start age,
						// whichever is later: a start of 52 gives 60 and a start of 58 gives 63.
						// It is skipped when that age is not inside the projection.
						int age_cash = Math.Max(60, age_start + 5);
						if (age_cash < age_stop)
						{
							// The chosen year is taxed twice, without and with an extra 100,000 of
							// income, and the difference is the tax that cash costs. These calls
							// read the before ledger and can write plan.due and plan.balance for
							// that age as a side effect.
							decimal cash = 100000m;
							my_param p_without = before.DoTaxAtAge(RPath, age_cash);
							my_param p_with = before.DoTaxAtAge(RPath, age_cash, cash);
							decimal cash_tax = p_with.due - p_without.due;
							decimal cash_rate = p_with.rate;
							// Grosses the tax up by the bracket so the withdrawal also covers tax
							// on itself: 25,000 of tax at a 25 percent bracket gives 25,000 / 0.75
							// = 33,333.33. The third call taxes the cash plus that gross-up, and
							// its due and tier table are reported.
							decimal cash_full = cash_tax / (1m - cash_rate * .01m);
							my_param p_full = before.DoTaxAtAge(RPath, age_cash, cash + cash_full);
							decimal cash_due = p_full.due;
							string cash_table = p_full.table.xml;
							data_before["CashAge"] = age_cash;
							data_before["CashAmount"] = cash;
							data_before["CashTax"] = cash_tax;
							data_before["CashRate"] = cash_rate;
							data_before["CashFull"] = cash_full;
							data_before["CashDue"] = cash_due;
							data_before["CashTable"] = cash_table;
						}
						DataOut["Before"] = data_before;
						DataOut["AgeStart"] = age_start;
						DataOut["AgeStop"] = age_stop;
						// The after ledger starts as a deep copy of the before ledger, so
						// conversions work on separate arrays; the two share only the Profile and
						// DataPerson objects.
						MyLedger after = new MyLedger(before);
						try
						{
							// DoConvert must come before MatchIncome, which resets product
							// withdrawals by comparing both ledgers' unused amounts.
							after.DoConvert(RPath);
							after.MatchIncome(before, RPath);
							Packet data_after = after.Write();
							DataOut["After"] = data_after;
							// Cost is the total extra tax the conversions added. Benefit is the
							// change in summed unused income plus the change in the final-year
							// balance: unused up 20,000 and balance up 50,000 give 70,000.
							decimal cost = data_after.GetDecimal("TotalAddDue");
							decimal delta_unused = data_after.GetDecimal("TotalUnused") - data_before.GetDecimal("TotalUnused");
							decimal delta_balance = data_after.GetDecimal("TotalBalance") - data_before.GetDecimal("TotalBalance");
							decimal benefit = delta_unused + delta_balance;
							DataOut["TotalCost"] = cost;
							DataOut["DeltaUnused"] = delta_unused;
							DataOut["DeltaBalance"] = delta_balance;
							DataOut["TotalBenefit"] = benefit;
							DataOut["GraphList"] = "IncomeBefore,IncomeAfter,BalanceBefore,BalanceAfter";
						}
						catch (Conversion x)
						{
							// A conversion failure writes its code, item, answer and text into
							// DataOut. Before, AgeStart and AgeStop are already set at that point,
							// while After and the totals stay absent.
							x.Write(DataOut);
						}
						break;
					}
				default:
					// An unknown action throws here and is reported through the outer catch rather
					// than to the caller.
					throw new Exception("Unknown action \"" + Action + "\"");
				}
			}
			catch (Exception x)
			{
				dbg.Exception(x.Message);
			}
			dbg.EndOfData();
		}

		/// <summary>
		/// Exception carrying a numeric code, the zero-based index of the conversion that failed
		/// and an amount answer. DoConvert throws it with codes 100, 200, 300 and 400, and only
		/// code 300 sets the answer, from a search for the largest amount that works.
		/// </summary>
		class Conversion : Exception
		{
			public int code;
			public int item;
			public decimal answer;
			public Conversion(int code, int item, decimal answer, string text) : base(text)
			{
				this.code = code;
				this.item = item;
				this.answer = answer;
			}
			/// <summary>
			/// Copies the fields into the packet under Error keys, with the exception message as
			/// ErrorText.
			/// </summary>
			public void Write(Packet p)
			{
				p["ErrorCode"] = this.code;
				p["ErrorItem"] = this.item;
				p["ErrorAnswer"] = this.answer;
				p["ErrorText"] = Message;
			}
		}

		/// <summary>
		/// One income source of a person, held per age in arrays of 100. INCOME keeps the entered
		/// amounts and income the amounts actually paid after the survivor share is applied;
		/// is_valid stays false unless the input flags the source.
		/// </summary>
		class MyIncome
		{
			public bool is_valid;
			public decimal[] INCOME;
			public decimal survivor;
			public decimal[] income;

			public MyIncome(decimal survivor_share)
			{
				is_valid = false;
				INCOME = new decimal[100];
				survivor = survivor_share;
				income = new decimal[100];
			}

			public MyIncome(MyIncome t)
			{
				is_valid = t.is_valid;
				INCOME = new decimal[100];
				for (int a = 0; a < 100; a++) INCOME[a] = t.INCOME[a];
				survivor = t.survivor;
				income = new decimal[100];
				for (int a = 0; a < 100; a++) income[a] = t.income[a];
			}

			/// <summary>
			/// Reads only when the Has flag for the prefix is true; ages outside start to stop keep
			/// zero. DoCalc then derives the paid amounts.
			/// </summary>
			public void Read(Packet p, string prefix, int a_start, int a_stop, int a_death)
			{
				if (p.GetBoolean("Has" + prefix) == true)
				{
					is_valid = true;
					for (int a = a_start; a < a_stop; a += 1)
					{
						INCOME[a] = p.GetDecimal(prefix + "Income", a);
					}
					DoCalc(a_start, a_stop, a_death);
				}
			}

			/// <summary>
			/// From a_death on, each entered amount is multiplied by survivor: with a share of
			/// 0.50, 20,000 becomes 10,000; with 0, as salary uses, the income ends; with 1.00 it
			/// continues unchanged.
			/// </summary>
			public void DoCalc(int a_start, int a_stop, int a_death)
			{
				for (int a = a_start; a < a_stop; a += 1)
				{
					decimal x = INCOME[a];
					if (a >= a_death) x *= survivor;
					income[a] = x;
				}
			}

			/// <summary>
			/// Ages above 99 read the last slot, so a source keeps paying its age-99 amount; an
			/// invalid source yields 0.
			/// </summary>
			public decimal GetIncome(int a)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int i = Math.Min(99, a);
					r = income[i];
				}
				return r;
			}

			/// <summary>
			/// Writes at the clamped age and ignores invalid sources, so setting an amount on a
			/// source the person never had has no effect.
			/// </summary>
			public void SetIncome(int a, decimal r)
			{
				if (is_valid == true)
				{
					int i = Math.Min(99, a);
					income[i] = r;
				}
			}
		}

		/// <summary>
		/// Client or spouse with five income sources. The survivor shares fixed here decide what
		/// continues after this person's death age: security and other in full, benefit and annuity
		/// at half, salary not at all.
		/// </summary>
		class MyPerson
		{
			public bool is_valid;
			public int age_start;
			public int age_stop;
			public int age_death;
			public MyIncome security;
			public MyIncome benefit;
			public MyIncome salary;
			public MyIncome annuity;
			public MyIncome other;

			public MyPerson()
			{
				is_valid = false;
				age_start = 0;
				age_stop = 0;
				age_death = 0;
				security = new MyIncome(1.00m);
				benefit = new MyIncome(0.50m);
				salary = new MyIncome(0m);
				annuity = new MyIncome(0.50m);
				other = new MyIncome(1.00m);
			}

			public MyPerson(MyPerson t)
			{
				is_valid = t.is_valid;
				age_start = t.age_start;
				age_stop = t.age_stop;
				age_death = t.age_death;
				security = new MyIncome(t.security);
				benefit = new MyIncome(t.benefit);
				salary = new MyIncome(t.salary);
				annuity = new MyIncome(t.annuity);
				other = new MyIncome(t.other);
			}

			/// <summary>
			/// Year y counts from 1 at the projection start and is turned into this person's own
			/// age, so a spouse three years younger than the client uses an age three lower for the
			/// same y. An invalid person never counts as alive.
			/// </summary>
			public bool is_alive(int y)
			{
				bool r = false;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					if (age < age_death) r = true;
				}
				return r;
			}
			
			public void Read(Packet p, string prefix, int a_start, int a_stop, int a_death)
			{
				age_start = a_start;
				age_stop = a_stop;
				age_death = a_death;
				security.Read(p, prefix + "Security", age_start, age_stop, age_death);
				benefit.Read(p, prefix + "Benefit", age_start, age_stop, age_death);
				salary.Read(p, prefix + "Salary", age_start, age_stop, age_death);
				annuity.Read(p, prefix + "Annuity", age_start, age_stop, age_death);
				other.Read(p, prefix + "Other", age_start, age_stop, age_death);
			}

			/// <summary>
			/// Rows are keyed by the ledger's age a, but amounts are fetched at this person's own
			/// age for that year, so spouse rows line up with the client's years. Only valid
			/// sources get rows, and Total sums them before rounding.
			/// </summary>
			public Packet Write(int a_start, int a_stop)
			{
				Packet p = new Packet();
				p["AgeStart"] = age_start;
				p["AgeStop"] = age_stop;
				p["AgeDeath"] = age_death;
				for (int a = a_start; a < a_stop; a++)
				{
					int y = (a - a_start) + 1;
					int age = age_start + y - 1;
					decimal total = 0;
					if (security.is_valid == true)
					{
						decimal t = security.GetIncome(age);
						p["Security", a] = Math.Round(t, 2);
						total += t;
					}
					if (benefit.is_valid == true)
					{
						decimal t = benefit.GetIncome(age);
						p["Benefit", a] = Math.Round(t, 2);
						total += t;
					}
					if (salary.is_valid == true)
					{
						decimal t = salary.GetIncome(age);
						p["Salary", a] = Math.Round(t, 2);
						total += t;
					}
					if (annuity.is_valid == true)
					{
						decimal t = annuity.GetIncome(age);
						p["Annuity", a] = Math.Round(t, 2);
						total += t;
					}
					if (other.is_valid == true)
					{
						decimal t = other.GetIncome(age);
						p["Other", a] = Math.Round(t, 2);
						total += t;
					}
					p["Total", a] = Math.Round(total, 2);
				}
				return p;
			}

			/// <summary>
			/// Each getter turns year y into this person's age and returns 0 for an invalid person,
			/// so callers add client and spouse values without checking whether a spouse exists.
			/// </summary>
			public decimal GetSecurity(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += security.GetIncome(age);
				}
				return r;
			}

			public decimal GetBenefit(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += benefit.GetIncome(age);
				}
				return r;
			}

			public decimal GetSalary(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += salary.GetIncome(age);
				}
				return r;
			}

			public decimal GetAnnuity(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += annuity.GetIncome(age);
				}
				return r;
			}

			public decimal GetOther(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += other.GetIncome(age);
				}
				return r;
			}

			/// <summary>
			/// Sums all five sources; an invalid source contributes 0 through GetIncome.
			/// </summary>
			public decimal GetTotal(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					r += security.GetIncome(age);
					r += benefit.GetIncome(age);
					r += salary.GetIncome(age);
					r += annuity.GetIncome(age);
					r += other.GetIncome(age);
				}
				return r;
			}

			/// <summary>
			/// MyLedger.Read uses this to give the survivor the larger of the two security amounts
			/// after the first death and to zero the other.
			/// </summary>
			public void SetSecurity(int y, decimal r)
			{
				if (is_valid == true)
				{
					int age = age_start + y - 1;
					security.SetIncome(age, r);
				}
			}
		}

		/// <summary>
		/// Dependent whose age advances with the projection year. is_exempt holds while the age is
		/// below age_leave, which Read fixes at 22, and is_16 holds at 16 or younger; DoTaxAtAge
		/// counts is_16 only for exempt dependents.
		/// </summary>
		class MyDepend
		{
			public int age_start;
			public int age_leave;

			public MyDepend()
			{
				age_start = 0;
				age_leave = 0;
			}

			public MyDepend(MyDepend t)
			{
				age_start = t.age_start;
				age_leave = t.age_leave;
			}

			public bool is_exempt(int y)
			{
				bool r = false;
				// A dependent aged 10 is exempt through year 12 (age 21) and counts as 16 or
				// younger through year 7 (age 16).
				int age = age_start + y - 1;
				if (age < age_leave) r = true;
				return r;
			}

			public bool is_16(int y)
			{
				bool r = false;
				int age = age_start + y - 1;
				if (age <= 16) r = true;
				return r;
			}

			public void Read(Packet p)
			{
				age_start = p.GetInt32("Age");
				age_leave = 22;
			}
		}			

		/// <summary>
		/// One account projected per age. Uppercase fields are inputs: opening value, rate in
		/// percent, cost, and yearly vest, deposit and requested withdrawal. conversion, strategy,
		/// strategy_trial, reinvest and factor are set from outside and read by DoCalc; the other
		/// lowercase arrays are results it rebuilds. When rmd is true, Read loads a yearly divisor
		/// into factor that forces a minimum withdrawal.
		/// </summary>
		class MyAsset
		{
			public bool is_valid;
			public decimal VALUE;
			public decimal RATE;
			public decimal COST;
			public decimal[] VEST;
			public decimal[] DEPOSIT;
			public decimal[] WITHDRAWAL;
			public bool REINVEST;
			public bool rmd;
			public decimal[] factor;
			public decimal[] conversion;
			public decimal[] strategy;
			public decimal[] strategy_trial;
			public decimal[] reinvest;
			public decimal[] vest;
			public decimal[] deposit;
			public decimal[] interest;
			public decimal[] minimum;
			public decimal[] withdrawal;
			public decimal[] gross;
			public decimal[] due;
			public decimal[] balance;
			public decimal[] unfunded;
			public decimal[] available;

			public MyAsset(bool has_rmd)
			{
				is_valid = false;
				VALUE = 0;
				RATE = 0;
				COST = 0;
				VEST = new decimal[100];
				DEPOSIT = new decimal[100];
				WITHDRAWAL = new decimal[100];
				REINVEST = false;
				rmd = has_rmd;
				factor = new decimal[100];
				conversion = new decimal[100];
				strategy = new decimal[100];
				strategy_trial = new decimal[100];
				reinvest = new decimal[100];
				vest = new decimal[100];
				deposit = new decimal[100];
				interest = new decimal[100];
				minimum = new decimal[100];
				withdrawal = new decimal[100];
				gross = new decimal[100];
				due = new decimal[100];
				balance = new decimal[100];
				unfunded = new decimal[100];
				available = new decimal[100];
			}

			/// <summary>
			/// Every array is duplicated, so the after ledger can change conversion, trial and
			/// strategy values without touching the before ledger's asset.
			/// </summary>
			public MyAsset(MyAsset t)
			{
				is_valid = t.is_valid;
				VALUE = t.VALUE;
				RATE = t.RATE;
				COST = t.COST;
				VEST = new decimal[100];
				DEPOSIT = new decimal[100];
				WITHDRAWAL = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					VEST[a] = t.VEST[a];
					DEPOSIT[a] = t.DEPOSIT[a];
					WITHDRAWAL[a] = t.WITHDRAWAL[a];
				}
				REINVEST = t.REINVEST;
				rmd = t.rmd;
				factor = new decimal[100];
				conversion = new decimal[100];
				strategy = new decimal[100];
				strategy_trial = new decimal[100];
				reinvest = new decimal[100];
				vest = new decimal[100];
				deposit = new decimal[100];
				interest = new decimal[100];
				minimum = new decimal[100];
				withdrawal = new decimal[100];
				gross = new decimal[100];
				due = new decimal[100];
				balance = new decimal[100];
				unfunded = new decimal[100];
				available = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					factor[a] = t.factor[a];
					conversion[a] = t.conversion[a];
					strategy[a] = t.strategy[a];
					strategy_trial[a] = t.strategy_trial[a];
					reinvest[a] = t.reinvest[a];
					vest[a] = t.vest[a];
					deposit[a] = t.deposit[a];
					interest[a] = t.interest[a];
					minimum[a] = t.minimum[a];
					withdrawal[a] = t.withdrawal[a];
					gross[a] = t.gross[a];
					due[a] = t.due[a];
					balance[a] = t.balance[a];
					unfunded[a] = t.unfunded[a];
					available[a] = t.available[a];
				}
			}

			/// <summary>
			/// Adds every conversion product's results onto this asset. Values accumulate, so
			/// callers start from a fresh copy, as MatchIncome does with the before ledger's roth.
			/// </summary>
			public void PostValues(int a_start, int a_stop, ArrayList roth_list)
			{
				foreach (MyRoth roth_item in roth_list)
				{
					PostValues(a_start, a_stop, roth_item);
				}
			}

			/// <summary>
			/// Adds one product's interest, balance and withdrawals, counting the product's income
			/// payments as withdrawals so tax sees them. It marks the asset valid even when it had
			/// no input.
			/// </summary>
			public void PostValues(int a_start, int a_stop, MyRoth roth_item)
			{
				is_valid = true;
				for (int a = a_start; a < a_stop; a++)
				{
					decimal x_interest = roth_item.interest[a];
					decimal x_withdrawal = roth_item.withdrawal[a] + roth_item.income[a];
					decimal x_balance = roth_item.balance[a];
					interest[a] += x_interest;
					withdrawal[a] += x_withdrawal;
					balance[a] += x_balance;
				}
			}

			/// <summary>
			/// Does nothing unless Has plus the prefix is true. Deposits from input go into VEST,
			/// not DEPOSIT; only AutoDeposit moves amounts into DEPOSIT.
			/// </summary>
			public void Read(Packet p, string rpath, string prefix, int a_start, int a_stop, int a_death, int a_delta)
			{
				if (p.GetBoolean("Has" + prefix) == true)
				{
					is_valid = true;
					VALUE = p.GetDecimal(prefix + "Value");
					RATE = p.GetDecimal(prefix + "Rate");
					COST = p.GetDecimal(prefix + "Cost");
					for (int a = a_start; a < a_stop; a += 1)
					{
						VEST[a] = p.GetDecimal(prefix + "Deposit", a);
						WITHDRAWAL[a] = p.GetDecimal(prefix + "Withdrawal", a);
					}
					if (rmd == true)
					{
						REINVEST = p.GetBoolean(prefix + "Reinvest");
						Packet data_person = new Packet();
						Packet data_in = new Packet();
						Packet data_out = new Packet();
						// Factors are only loaded when rmd is set; for other assets factor stays
						// zero and DoCalc computes no minimum.
						int this_year = DateTime.Today.Year;
						for (int a = a_start; a < a_stop; a += 1)
						{
							// In the year whose calendar year equals this fixed one the factor is
							// 0, so DoCalc takes no minimum that year.
							if (this_year + (a - a_start) == 2009)
								{
								factor[a] = 0;
							}
							else
							{
								int age = a;
								// After the death age the lookup age is lowered by age_delta, the
								// client-minus-spouse gap, which turns the client's age into the
								// spouse's: a spouse three years younger gives a lookup three
								// years lower.
								if (a > a_death) age -= a_delta;
								data_person["ClientAge"] = age;
								// A new calculator is made each year and the same output packet
								// reused; only ClientAge changes in the person packet.
								RMDCalc.RMDCalc rmd_calc = new RMDCalc.RMDCalc();
								rmd_calc.DoCalc(data_person, data_in, data_out, "ULTFactor");
								factor[a] = data_out.GetDecimal("RMDFactor");
							}
						}
					}
					DoCalc(a_start, a_stop);
				}
			}

			/// <summary>
			/// Strategy is reported as committed plus trial amounts; unfunded and available are not
			/// written.
			/// </summary>
			public Packet Write(int a_start, int a_stop)
			{
				Packet p = new Packet();
				for (int a = a_start; a < a_stop; a++)
				{
					p["Conversion", a] = Math.Round(conversion[a], 2);
					p["Strategy", a] = Math.Round(strategy[a] + strategy_trial[a], 2);
					p["Reinvest", a] = Math.Round(reinvest[a], 2);
					p["Vest", a] = Math.Round(vest[a], 2);
					p["Deposit", a] = Math.Round(deposit[a], 2);
					p["Interest", a] = Math.Round(interest[a], 2);
					p["Minimum", a] = Math.Round(minimum[a], 2);
					p["Withdrawal", a] = Math.Round(withdrawal[a], 2);
					p["Gross", a] = Math.Round(gross[a], 2);
					p["Due", a] = Math.Round(due[a], 2);
					p["Balance", a] = Math.Round(balance[a], 2);
				}
				return p;
			}

			public void DoCalc(int a_start, int a_stop)
			{
				DoCalc(a_start, a_stop, false);
			}

			/// <summary>
			/// Rebuilds every result array from VALUE forward, and the order inside a year matters.
			/// The opening balance is kept for the minimum. Vest, deposit and reinvest are added,
			/// then the conversion and strategy amounts are taken, each capped at the balance, and
			/// any strategy amount that could not be paid is recorded as unfunded. The minimum is
			/// opening balance divided by factor; the requested withdrawal is raised to it and
			/// capped, and interest is earned on what remains.
			/// </summary>
			public void DoCalc(int a_start, int a_stop, bool clean)
			{
				decimal x_balance = VALUE;
				decimal x_rate = RATE * .01m;
				for (int a = a_start; a < a_stop; a++)
				{
					decimal x_gross = x_balance;
					decimal x_vest = VEST[a];
					x_balance += x_vest;
					decimal x_deposit = DEPOSIT[a];
					x_balance += x_deposit;
					decimal x_reinvest = reinvest[a];
					x_balance += x_reinvest;
					decimal x_conversion = conversion[a];
					x_conversion = Math.Min(x_conversion, x_balance);
					x_balance -= x_conversion;
					decimal x_strategy = strategy[a] + strategy_trial[a];
					decimal x_shortage = Math.Max(0, x_strategy - x_balance);
					x_strategy = Math.Min(x_strategy, x_balance);
					x_balance -= x_strategy;
					decimal x_minimum = 0;
					decimal x_factor = factor[a];
					if (x_factor > 0)
					{
						x_minimum = x_gross / x_factor;
					}
					// available is what further strategy could take this year beyond the minimum,
					// measured after conversion and strategy; it can be negative.
					decimal x_available = x_balance - x_minimum;
					decimal x_withdrawal = WITHDRAWAL[a];
					if (x_withdrawal < x_minimum) x_withdrawal = x_minimum;
					x_withdrawal = Math.Min(x_withdrawal, x_balance);
					x_balance -= x_withdrawal;
					// With clean set, a leftover balance under 2 is zeroed before interest;
					// DoConvert uses this for its final pass.
					if (clean == true)
					{
						if (x_balance < 2) x_balance = 0;
					}
					// Example: VALUE 100,000, factor 25, RATE 5 and no flows give a minimum of
					// 4,000, a balance of 96,000, interest of 4,800 and an ending balance of
					// 100,800.
					decimal x_interest = x_balance * x_rate;
					x_balance += x_interest;
					vest[a] = x_vest;
					deposit[a] = x_deposit + x_reinvest;
					interest[a] = x_interest;
					minimum[a] = x_minimum;
					// withdrawal includes strategy amounts but not conversions; conversions reach
					// tax only through each product's new_gross.
					withdrawal[a] = x_withdrawal + x_strategy;
					// gross ends equal to balance, and DoTaxAtAge reads plan.gross as the year-end
					// balance. due is reset to 0, so any recompute clears what DoTaxAtAge stored
					// in the plan's due and balance.
					gross[a] = x_balance;
					due[a] = 0;
					balance[a] = x_balance;
					unfunded[a] = x_shortage;
					available[a] = x_available;
				}
			}

			/// <summary>
			/// A year's VEST amount moves to DEPOSIT when it is no more than the client's and
			/// spouse's combined salary and no more than 50,000; larger amounts stay as vest.
			/// DoTaxAtAge counts deposit, not vest, as invest and subtracts the plan's deposit from
			/// wages. The asset is recomputed afterwards.
			/// </summary>
			public void AutoDeposit(int a_start, int a_stop, MyPerson client, MyPerson spouse)
			{
				for (int a = a_start; a < a_stop; a++)
				{
					int y = (a - a_start) + 1;
					decimal salary = client.GetSalary(y) + spouse.GetSalary(y);
					decimal convert_to = VEST[a];
					if (convert_to <= salary)
					{
						if (convert_to <= 50000)
						{
							VEST[a] = 0;
							DEPOSIT[a] = convert_to;
						}
					}
				}
				DoCalc(a_start, a_stop);
			}

			/// <summary>
			/// When REINVEST is set, each year's minimum from this asset becomes the other asset's
			/// reinvest inflow, and an asset with no input is switched on with this asset's rate.
			/// This asset's DoCalc must already have run, since minimum is read from it.
			/// </summary>
			public void ReinvestRMD(int a_start, int a_stop, MyAsset asset)
			{
				if (REINVEST == true)
				{
					if (asset.is_valid == false)
					{
						asset.is_valid = true;
						asset.RATE = RATE;
					}
					for (int a = a_start; a < a_stop; a += 1)
					{
						asset.reinvest[a] = minimum[a];
					}
					asset.DoCalc(a_start, a_stop);
				}
			}

			/// <summary>
			/// True if any year in range had a strategy amount larger than the balance available
			/// for it.
			/// </summary>
			public bool HasUnfunded(int a_start, int a_stop)
			{
				bool r = false;
				for (int a = a_start; a < a_stop; a++)
				{
					if (unfunded[a] > 0)
					{
						r = true;
						break;
					}
				}
				return r;
			}

			/// <summary>
			/// Searches the largest strategy amount that leaves every year funded and stores it
			/// rounded in available[a]. It runs only when available[a] is positive and some year
			/// after a already has committed strategy; otherwise available[a] keeps the DoCalc
			/// figure. The trial amount goes into that first later year x, not into year a.
			/// </summary>
			public void MaxAvailable(int a_start, int a_stop, int a)
			{
				decimal limit = available[a];
				if (limit > 0)
				{
					bool changes = false;
					int x;
					for (x = a_start; x < a_stop; x++)
					{
						if (strategy[x] > 0 && x > a)
						{
							changes = true;
							break;
						}
					}
					if (changes == true)
					{
						int calls = 36;
						int i;
						// Bisection over 35 steps: the first guess is 2^36 / 1000 / 2 =
						// 34,359,738.368 and the step halves each time, moving down when the guess
						// exceeds the limit or leaves a year unfunded and up otherwise, so the
						// last step is 0.001.
						decimal amount = (decimal)(Math.Pow(2, calls) / 1000.0);
						decimal sum = 0;
						amount *= .5m;
						sum += amount;
						for (i = 1; i < calls; i++)
						{
							int direction = 0;
							if (sum > limit)
							{
								direction = -1;
							}
							else
							{
								strategy_trial[x] = sum;
								DoCalc(a_start, a_stop);
								direction = HasUnfunded(a_start, a_stop) ? -1 : 1;
							}
							amount *= .5m;
							sum += amount * direction;
						}
						// The trial is cleared and the asset recomputed, so only available[a]
						// keeps the result. Subtracting 0.0049 before rounding to cents keeps it
						// from rounding up: 1,234.567 gives 1,234.56 rather than 1,234.57.
						strategy_trial[x] = 0;
						DoCalc(a_start, a_stop);
						available[a] = Math.Round(sum - .0049m, 2);
					}
				}
			}


			/// <summary>
			/// Makes trial amounts permanent and clears them; no recompute is needed because DoCalc
			/// already uses the sum of both.
			/// </summary>
			public void StrategyPost(int a_start, int a_stop)
			{
				for (int a = a_start; a < a_stop; a++)
				{
					strategy[a] += strategy_trial[a];
					strategy_trial[a] = 0;
				}
			}

			/// <summary>
			/// Discards trial amounts and recomputes, undoing any try that was not posted.
			/// </summary>
			public void StrategyDrop(int a_start, int a_stop)
			{
				for (int a = a_start; a < a_stop; a++)
				{
					strategy_trial[a] = 0;
				}
				DoCalc(a_start, a_stop);
			}
		}


		/// <summary>
		/// Loan over a fixed 30-year window indexed by year, with a = y - 1, not by age. BALANCE,
		/// RATE in percent, MODE for payments per year and PAYMENT per period are inputs; strategy
		/// and strategy_trial hold new draws that reset the payment.
		/// </summary>
		class MyLoan
		{
			public bool is_valid;
			public decimal BALANCE;
			public decimal RATE;
			public int MODE;
			public decimal PAYMENT;
			public decimal[] strategy;
			public decimal[] strategy_trial;
			public decimal[] interest;
			public decimal[] payment;
			public decimal[] balance;

			public MyLoan()
			{
				is_valid = false;
				BALANCE = 0;
				RATE = 0;
				MODE = 0;
				PAYMENT = 0;
				strategy = new decimal[30];
				strategy_trial = new decimal[30];
				interest = new decimal[30];
				payment = new decimal[30];
				balance = new decimal[30];
			}

			public MyLoan(MyLoan t)
			{
				is_valid = t.is_valid;
				BALANCE = t.BALANCE;
				RATE = t.RATE;
				MODE = t.MODE;
				PAYMENT = t.PAYMENT;
				strategy = new decimal[30];
				strategy_trial = new decimal[30];
				interest = new decimal[30];
				payment = new decimal[30];
				balance = new decimal[30];
				for (int a = 0; a < 30; a++)
				{
					strategy[a] = t.strategy[a];
					strategy_trial[a] = t.strategy_trial[a];
					interest[a] = t.interest[a];
					payment[a] = t.payment[a];
					balance[a] = t.balance[a];
				}
			}
			
			/// <summary>
			/// The loan is active only with a positive starting balance; otherwise the getters
			/// return 0, though SetLoan can still switch it on.
			/// </summary>
			public void Read(Packet p, string prefix)
			{
				BALANCE = p.GetDecimal(prefix + "Balance");
				RATE = p.GetDecimal(prefix + "Rate");
				MODE = p.GetInt32(prefix + "Mode");
				PAYMENT = p.GetDecimal(prefix + "Payment");
				if (BALANCE > 0)
				{
					is_valid = true;
					DoCalc();
				}
			}

			public Packet Write()
			{
				Packet p = new Packet();
				for (int a = 0; a < 30; a++)
				{
					p["Loan", a] = Math.Round(strategy[a] + strategy_trial[a], 2);
					p["Interest", a] = Math.Round(interest[a], 2);
					p["Payment", a] = Math.Round(payment[a], 2);
					p["Balance", a] = Math.Round(balance[a], 2);
				}
				return p;
			}

			/// <summary>
			/// Rebuilds all 30 years from BALANCE and PAYMENT; a draw replaces the payment for
			/// every later year.
			/// </summary>
			public void DoCalc()
			{
				decimal x_balance = BALANCE;
				decimal x_payment = PAYMENT;
				int num = 0;
				// MODE 1, 2 and 3 give 2, 4 and 12 periods a year; 0 and any other value give one.
				switch (MODE)
				{
					case 0: default: num = 1; break;
					case 1: num = 2; break;
					case 2: num = 4; break;
					case 3: num = 12; break;
				}
				// RATE is an effective yearly percent turned into a per-period rate: 6 percent
				// paid monthly gives 1.06^(1/12) - 1, about 0.487 percent.
				decimal apr = (decimal)Math.Pow(1.0 + (double)(RATE * .01m), 1.0 / num) - 1m;
				for (int a = 0; a < 30; a++)
				{
					decimal sum_i = 0, sum_p = 0;
					// Each period adds interest and then pays the fixed payment, capped at the
					// balance so the balance stays at or above zero; the year's interest and
					// payment are the period sums.
					for (int n = 0; n < num; n++)
					{
						decimal x_interest = x_balance * apr;
						x_balance += x_interest;
						decimal x_payment_exec = Math.Min(x_payment, x_balance);
						x_balance -= x_payment_exec;
						sum_i += x_interest;
						sum_p += x_payment_exec;
					}
					decimal add = strategy[a] + strategy_trial[a];
					if (add > 0)
					{
						// A draw in year a is added after that year's payments, and the payment is
						// reset to pay the new balance over 10 years. At a zero rate, 5 percent a
						// year is used for this payment; the loan itself still accrues no interest.
						x_balance += add;
						decimal rate = apr;
						if (apr == 0.0m) rate = (decimal)Math.Pow(1.05, 1.0 / num) - 1m;
						decimal years = 10 * num;
						x_payment = -1m * (decimal)Library.Financial.PMT(0, (double)x_balance, (double)rate, (double)years, true);
					}
					interest[a] = sum_i;
					payment[a] = sum_p;
					balance[a] = x_balance;
				}
			}

			public void StrategyPost()
			{
				for (int a = 0; a < 30; a++)
				{
					strategy[a] += strategy_trial[a];
					strategy_trial[a] = 0;
				}
			}

			public void StrategyDrop()
			{
				for (int a = 0; a < 30; a++)
				{
					strategy_trial[a] = 0;
				}
				DoCalc();
			}

			/// <summary>
			/// Stores a trial draw for year y and marks the loan valid. Years past 20 are ignored,
			/// so draws only land in the first 20 years, and the caller must rerun DoCalc.
			/// </summary>
			public void SetLoan(int y, decimal r)
			{
				is_valid = true;
				int a = y - 1;
				if (a > 19) return;
				strategy_trial[a] = r;
			}

			/// <summary>
			/// The getters return 0 for an invalid loan or for a year past the 30-year window.
			/// </summary>
			public decimal GetLoan(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int a = y - 1;
					if (a < 30)
					{
						r = strategy[a] + strategy_trial[a];
					}
				}
				return r;
			}

			public decimal GetInterest(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int a = y - 1;
					if (a < 30)
					{
						r = interest[a];
					}
				}
				return r;
			}

			public decimal GetPayment(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int a = y - 1;
					if (a < 30)
					{
						r = payment[a];
					}
				}
				return r;
			}

			public decimal GetBalance(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int a = y - 1;
					if (a < 30)
					{
						r = balance[a];
					}
				}
				return r;
			}
		}

		/// <summary>
		/// Home value growing at RATE percent, with a mortgage and a credit line. Its yearly arrays
		/// are indexed by age but the loans by year, so methods convert with y = a - age_start + 1;
		/// unfunded marks draws the home cannot cover and available the equity left.
		/// </summary>
		class MyHome
		{
			public bool is_valid;
			public int age_start;
			public int age_stop;
			public decimal VALUE;
			public decimal RATE;
			public decimal COST;
			public MyLoan mortgage;
			public MyLoan credit;
			public decimal[] balance;
			public decimal[] increase;
			public decimal[] unfunded;
			public decimal[] available;

			public MyHome()
			{
				is_valid = false;
				age_start = 0;
				age_stop = 0;
				VALUE = 0;
				RATE = 0;
				COST = 0;
				mortgage = new MyLoan();
				credit = new MyLoan();
				increase = new decimal[100];
				balance = new decimal[100];
				unfunded = new decimal[100];
				available = new decimal[100];
			}

			public MyHome(MyHome t)
			{
				is_valid = t.is_valid;
				age_start = t.age_start;
				age_stop = t.age_stop;
				VALUE = t.VALUE;
				RATE = t.RATE;
				COST = t.COST;
				mortgage = new MyLoan(t.mortgage);
				credit = new MyLoan(t.credit);
				increase = new decimal[100];
				balance = new decimal[100];
				unfunded = new decimal[100];
				available = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					increase[a] = t.increase[a];
					balance[a] = t.balance[a];
					unfunded[a] = t.unfunded[a];
					available[a] = t.available[a];
				}
			}
			
			/// <summary>
			/// The home is active only when its value is positive. The loans are read first with
			/// prefixes such as HomeMort and HomeCredit, because DoCalc reads their balances.
			/// </summary>
			public void Read(Packet p, string prefix, int a_start, int a_stop)
			{
				age_start = a_start;
				age_stop = a_stop;
				VALUE = p.GetDecimal(prefix + "Value");
				RATE = p.GetDecimal(prefix + "Rate");
				COST = p.GetDecimal(prefix + "Cost");
				if (VALUE > 0)
				{
					is_valid = true;
					mortgage.Read(p, prefix + "Mort");
					credit.Read(p, prefix + "Credit");
					DoCalc();
				}
			}

			public Packet Write()
			{
				Packet p = new Packet();
				if (mortgage.is_valid == true)
				{
					p["Mortgage"] = mortgage.Write();
				}
				if (credit.is_valid == true)
				{
					p["Credit"] = credit.Write();
				}
				for (int a = age_start; a < age_stop; a++)
				{
					int y = (a - age_start) + 1;
					p["Increase", a] = Math.Round(increase[a], 2);
					p["Value", a] = Math.Round(balance[a], 2);
					p["TotalLoan", a] = Math.Round(mortgage.GetLoan(y) + credit.GetLoan(y), 2);
					p["TotalInterest", a] = Math.Round(mortgage.GetInterest(y) + credit.GetInterest(y), 2);
					p["TotalPayment", a] = Math.Round(mortgage.GetPayment(y) + credit.GetPayment(y), 2);
					p["TotalBalance", a] = Math.Round(mortgage.GetBalance(y) + credit.GetBalance(y), 2);
				}
				return p;
			}

			/// <summary>
			/// The value grows first, then equity is value minus both loans' year-end balances. A
			/// year is unfunded only if it has a draw and debt exceeds the value, by the smaller of
			/// the draw and the gap: value 200,000, debt 230,000 and a 20,000 draw give 20,000;
			/// without a draw it is 0.
			/// </summary>
			public void DoCalc()
			{
				decimal x_balance = VALUE;
				decimal x_rate = RATE * .01m;
				for (int a = age_start; a < age_stop; a++)
				{
					int y = (a - age_start) + 1;
					decimal x_increase = x_balance * x_rate;
					x_balance += x_increase;
					decimal x_draw = mortgage.GetLoan(y) + credit.GetLoan(y);
					decimal x_debt = mortgage.GetBalance(y) + credit.GetBalance(y);
					decimal x_delta = x_balance - x_debt;
					decimal x_shortage = 0;
					if (x_draw > 0 && x_delta < 0) x_shortage = Math.Min(x_draw, -x_delta);
					decimal x_available = Math.Max(0, x_delta);
					increase[a] = x_increase;
					balance[a] = x_balance;
					unfunded[a] = x_shortage;
					available[a] = x_available;
				}
			}

			public bool HasUnfunded()
			{
				bool r = false;
				for (int a = age_start; a < age_stop; a++)
				{
					if (unfunded[a] > 0)
					{
						r = true;
						break;
					}
				}
				return r;
			}

			/// <summary>
			/// Same bisection as MyAsset.MaxAvailable, but the trial draw goes through the credit
			/// line and each probe recomputes the credit loan and the home; the test is whether any
			/// year's debt would exceed the value.
			/// </summary>
			public void MaxAvailable(int a)
			{
				decimal limit = available[a];
				if (limit > 0)
				{
					bool changes = false;
					int x;
					for (x = age_start; x < age_stop; x++)
					{
						int y = (x - age_start) + 1;
						decimal x_draw = mortgage.GetLoan(y) + credit.GetLoan(y);
						if (x_draw > 0 && x > a)
						{
							changes = true;
							break;
						}
					}
					if (changes == true)
					{
						// The trial draw goes in year a itself, the year whose draw is searched.
						int y = (a - age_start) + 1;
						int calls = 36;
						int i;
						decimal amount = (decimal)(Math.Pow(2, calls) / 1000.0);
						decimal sum = 0;
						amount *= .5m;
						sum += amount;
						for (i = 1; i < calls; i++)
						{
							int direction = 0;
							if (sum > limit)
							{
								direction = -1;
							}
							else
							{
								SetLoan(y, sum);
								DoCalc();
								direction = HasUnfunded() ? -1 : 1;
							}
							amount *= .5m;
							sum += amount * direction;
						}
						SetLoan(y, 0);
						DoCalc();
						available[a] = Math.Round(sum - .0049m, 2);
					}
				}
			}

			public void StrategyPost()
			{
				if (is_valid == true)
				{
					mortgage.StrategyPost();
					credit.StrategyPost();
				}
			}

			/// <summary>
			/// Dropping trials changes loan balances, so the home is recomputed as well.
			/// </summary>
			public void StrategyDrop()
			{
				if (is_valid == true)
				{
					mortgage.StrategyDrop();
					credit.StrategyDrop();
					DoCalc();
				}
			}

			/// <summary>
			/// Draws always go on the credit line, which is recomputed at once; the home is not, so
			/// callers run DoCalc next.
			/// </summary>
			public void SetLoan(int y, decimal r)
			{
				if (is_valid == true)
				{
					credit.SetLoan(y, r);
					credit.DoCalc();
				}
			}

			public decimal GetLoan(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					r += mortgage.GetLoan(y);
					r += credit.GetLoan(y);
				}
				return r;
			}

			public decimal GetInterest(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					r += mortgage.GetInterest(y);
					r += credit.GetInterest(y);
				}
				return r;
			}

			public decimal GetPayment(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					r += mortgage.GetPayment(y);
					r += credit.GetPayment(y);
				}
				return r;
			}

			public decimal GetBalance(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					r += mortgage.GetBalance(y);
					r += credit.GetBalance(y);
				}
				return r;
			}

			/// <summary>
			/// Value at that year's age minus both loan balances; the result can be negative.
			/// </summary>
			public decimal GetEquity(int y)
			{
				decimal r = 0;
				if (is_valid == true)
				{
					int a = age_start + y - 1;
					r += balance[a];
					r -= mortgage.GetBalance(y);
					r -= credit.GetBalance(y);
				}
				return r;
			}
		}

		partial class MyRoth
		{
			/// <summary>
			/// Fields of one conversion into a product. Uppercase fields come from the conversion
			/// packet; age is the client's age at the proposal date and indexes the arrays; amount
			/// is the premium actually used; new_gross and new_due hold the extra taxable income
			/// and tax per age; the last four arrays hold the product's projected values.
			/// </summary>
			public string DESCRIPTION;
			public bool ALL;
			public decimal AMOUNT;
			public DateTime DOP;
			public string PROD_INDEX;
			public int TAX_PAY;
			public int TAX_YEAR;
			public int INCOME;
			public decimal[] WITHDRAWAL;
			public string RIDER_CODE;
			public int RIDER_AGE;
			public DateTime dob;
			public int age;
			public decimal prem_min;
			public decimal prem_max;
			public decimal amount;
			public decimal[] new_gross;
			public decimal[] new_due;
			public decimal[] new_rate;
			public decimal[] interest;
			public decimal[] withdrawal;
			public decimal[] income;
			public decimal[] balance;

			/// <summary>
			/// Copies every field except TAX_YEAR, which starts at 0 in the copy.
			/// </summary>
			public MyRoth(MyRoth t)
			{
				DESCRIPTION = t.DESCRIPTION;
				ALL = t.ALL;
				AMOUNT = t.AMOUNT;
				DOP = t.DOP;
				PROD_INDEX = t.PROD_INDEX;
				TAX_PAY = t.TAX_PAY;
				TAX_YEAR = 0;
				INCOME = t.INCOME;
				WITHDRAWAL = new decimal[100];
				for (int a = 0; a < 100; a++) WITHDRAWAL[a] = t.WITHDRAWAL[a];
				RIDER_CODE = t.RIDER_CODE;
				RIDER_AGE = t.RIDER_AGE;
				dob = t.dob;
				age = t.age;
				prem_min = t.prem_min;
				prem_max = t.prem_max;
				amount = t.amount;
				new_gross = new decimal[100];
				new_due = new decimal[100];
				new_rate = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					new_gross[a] = t.new_gross[a];
					new_due[a] = t.new_due[a];
					new_rate[a] = t.new_rate[a];
				}
				interest = new decimal[100];
				withdrawal = new decimal[100];
				income = new decimal[100];
				balance = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					interest[a] = t.interest[a];
					withdrawal[a] = t.withdrawal[a];
					income[a] = t.income[a];
					balance[a] = t.balance[a];
				}
			}

			/// <summary>
			/// INCOME 1 reads yearly requested withdrawals and 2 a rider code and age; other values
			/// read neither. The birth date is today less ClientAge years unless ClientDOB is
			/// present, and age is then taken at the proposal date DOP. DoInfo runs last because it
			/// needs that age.
			/// </summary>
			public void Read(Packet p, string rpath, ProdProfile the_profile,Packet data_person, int a_start, int a_stop, int a_death)
			{
				DESCRIPTION = p.GetString("Description");
				ALL = p.GetBoolean("AllAvailable");
				if (ALL == false) AMOUNT = p.GetDecimal("Amount");
				DOP = p.GetDateTime("Date");
				PROD_INDEX = p.GetString("ProductIndex");
				TAX_PAY = p.GetInt32("TaxPay");
				TAX_YEAR = 0;
				INCOME = p.GetInt32("Income");
				switch (INCOME)
				{
				case 1:
					for (int a = a_start; a < a_stop; a += 1)
					{
						WITHDRAWAL[a] = p.GetDecimal("Withdrawal", a);
					}
					break;
				case 2:
					RIDER_CODE = p.GetString("RiderIndex");
					RIDER_AGE = p.GetInt32("RiderAge");
					break;
				}
				dob = DateTime.Today.AddYears(-data_person.GetInt32("ClientAge"));
				if (data_person.TestValue("ClientDOB") == true)
				{
					dob = data_person.GetDateTime("ClientDOB");
				}
				age = PersonAge.CalcAgeLast(dob, DOP);
				DoInfo(rpath, the_profile, data_person);
			}

			public Packet Write(int a_start, int a_stop)
			{
				Packet p = new Packet();
				p["Amount"] = Math.Round(amount, 2);
				for (int a = a_start; a < a_stop; a++)
				{
					p["NewGross", a] = Math.Round(new_gross[a], 2);
					p["NewDue", a] = Math.Round(new_due[a], 2);
					p["Interest", a] = Math.Round(interest[a], 2);
					p["Withdrawal", a] = Math.Round(withdrawal[a], 2);
					p["Income", a] = Math.Round(income[a], 2);
					p["Balance", a] = Math.Round(balance[a], 2);
				}
				return p;
			}
			
			/// <summary>
			/// Points the shared profile at this conversion's product node, asks the product
			/// calculator for its single-premium limits, then restores the root. Failures inside
			/// the call are swallowed, and a maximum of 0 becomes 1,000,000 so the clamp in
			/// DoConvert still has an upper bound.
			/// </summary>
			public void DoInfo(string rpath, ProdProfile the_profile, Packet data_person)
			{
				// The root is saved because the profile object is shared with the ledger and the
				// other conversions.
				string root = the_profile.Root;
				the_profile.Root = "Product(" + PROD_INDEX + ")";
				int start_age = age;
				int stop_age = 100;
				Packet data_person_save = new Packet();
				Packet data_in_save = new Packet();
				Packet data_out = new Packet();
				data_person_save["ClientDOB"] = dob;
				data_person_save["ClientAge"] = age;
				data_person_save["ClientSex"] = data_person.GetInt32("ClientSex");
				data_person_save["ClientStateCode"] = data_person.GetString("ClientStateCode");
				data_person_save["ClientStateName"] = data_person.GetString("ClientStateName");
				data_in_save["Debug"] = false;
				data_in_save["DateOfProposal"] = DOP;
				data_in_save["PropStateCode"] = data_person_save["ClientStateCode"];
				data_in_save["PropStateName"] = data_person_save["ClientStateName"];
				data_in_save["AgeStart"] = start_age;
				data_in_save["AgeStop"] = stop_age;
				data_in_save["Type"] = 1;
				try
				{
					ProdCalcLoad.Invoke(rpath, the_profile.GetString("ObjCalc"), the_profile, data_person_save, data_in_save, data_out, "GetInfo");
					prem_min = data_out.GetDecimal("PremSingleMin");
					prem_max = data_out.GetDecimal("PremSingleMax");
				}
				catch {}
				if (prem_max == 0) prem_max = 1000000;
				the_profile.Root = root;
			}
			
			/// <summary>
			/// Runs the product's own projection for the premium amount from the conversion age to
			/// 100, with the same person and proposal data as DoInfo plus the withdrawal schedule
			/// or rider. Failures in the call are swallowed and the arrays are read from the output
			/// packet either way. For INCOME 2, income is kept only before the death age or while
			/// the balance stays positive.
			/// </summary>
			public void DoCalc(string rpath, ProdProfile the_profile, Packet data_person, int a_start, int a_stop, int a_death)
			{
				string root = the_profile.Root;
				the_profile.Root = "Product(" + PROD_INDEX + ")";
				int start_age = age;
				int stop_age = 100;
				Packet data_person_save = new Packet();
				Packet data_in_save = new Packet();
				Packet data_out = new Packet();
				data_person_save["ClientDOB"] = dob;
				data_person_save["ClientAge"] = age;
				data_person_save["ClientSex"] = data_person.GetInt32("ClientSex");
				data_person_save["ClientStateCode"] = data_person.GetString("ClientStateCode");
				data_person_save["ClientStateName"] = data_person.GetString("ClientStateName");
				data_in_save["Debug"] = false;
				data_in_save["DateOfProposal"] = DOP;
				data_in_save["PropStateCode"] = data_person_save["ClientStateCode"];
				data_in_save["PropStateName"] = data_person_save["ClientStateName"];
				data_in_save["AgeStart"] = start_age;
				data_in_save["AgeStop"] = stop_age;
				data_in_save["Type"] = 1;
				data_in_save["Premium"] = amount;
				switch (INCOME)
				{
				case 1:
					data_in_save["WithType"] = "Amount";
					data_in_save["ModeWith"] = 0;
					for (int a = start_age; a < stop_age; a += 1)
					{
						data_in_save["MW", a] = WITHDRAWAL[a];
					}
					break;
				case 2:
					data_in_save["LIBRCode"] = RIDER_CODE;
					data_in_save["LIBRAge"] = RIDER_AGE;
					data_in_save["LIBRMode"] = 0;
					break;
				}
				string the_class = the_profile.GetString("Class");
				// Products whose class is EIA or VA, matched without regard to case, are projected
				// at an overriding 5.00 percent rate.
				if (string.Compare(the_class, "EIA", true) == 0 || string.Compare(the_class, "VA", true) == 0)
				{
					data_in_save["OverrideIRate"] = 5.00m;
				}
				try
				{
					ProdCalcLoad.Invoke(rpath, the_profile.GetString("ObjCalc"), the_profile, data_person_save, data_in_save, data_out, "Values");
				}
				catch {}
				// Results are stored from the conversion age up to 100, keyed by age like the
				// ledger's arrays.
				for (int a = start_age; a < stop_age; a += 1)
				{
					interest[a] = data_out.GetDecimal("II", a);
					balance[a] = data_out.GetDecimal("IAV", a);
					switch (INCOME)
					{
					case 1: withdrawal[a] = data_out.GetDecimal("IW", a); break;
					case 2:
						if (a < a_death || balance[a] > 0) income[a] = data_out.GetDecimal("IRB", a);
						break;
					}
				}
				the_profile.Root = root;
			}
		}

		/// <summary>
		/// One bracket row from the tax calculator, rendered as a single XML element with the
		/// default decimal formatting.
		/// </summary>
		class my_tier
		{
			public decimal amount;
			public decimal rate;
			public decimal tax;
			public my_tier()
			{
				amount = 0;
				rate = 0;
				tax = 0;
			}
			public string xml
			{
				get
				{
					return
						"<Tier Amount=\"" + amount.ToString() +
						"\" Rate=\"" + rate.ToString() +
						"\" Tax=\"" + tax.ToString() +
						"\" />";
				}
			}
		}

		/// <summary>
		/// Read walks Tier1, Tier2 and so on and stops at the first missing key, so a gap ends the
		/// list; xml wraps the rows in a Table element.
		/// </summary>
		class my_table
		{
			public ArrayList tier_list;
			public my_table()
			{
				tier_list = new ArrayList();
			}
			public string xml
			{
				get
				{
					string a = string.Empty;
					a += "<Table>\r\n";
					foreach (my_tier t in tier_list)
					{
						a += "\t" + t.xml + "\r\n";
					}
					a += "</Table>";
					return a;
				}
			}
			public void Read(Packet p)
			{
				for (int i = 1; p.TestValue("Tier" + i.ToString()); i++)
				{
					my_tier t = new my_tier();
					t.amount = TextForm.GetDecimal(p.GetString("Tier" + i.ToString()));
					t.rate = TextForm.GetDecimal(p.GetString("Tier" + i.ToString() + "Pct"));
					t.tax = TextForm.GetDecimal(p.GetString("Tier" + i.ToString() + "Tax"));
					tier_list.Add(t);
				}
			}
		}

		/// <summary>
		/// Result of taxing one year: the amounts DoTaxAtAge gathers, the figures from the tax
		/// calculators, and net and unused derived from them. rate is the bracket in percent as the
		/// gross-ups use it.
		/// </summary>
		class my_param
		{
			public decimal income;
			public decimal invest;
			public decimal withdrawal;
			public decimal surrender;
			public decimal balance;
			public decimal payment;
			public int status;
			public int exempt;
			public int exempt16;
			public decimal gross;
			public decimal adjusted;
			public decimal deduction;
			public decimal exemption;
			public decimal taxable;
			public decimal tax;
			public decimal rate;
			public decimal credit;
			public decimal due;
			public decimal net;
			public decimal unused;
			public my_table table;
			public my_param()
			{
				income = 0;
				invest = 0;
				withdrawal = 0;
				surrender = 0;
				balance = 0;
				payment = 0;
				status = 0;
				exempt = 0;
				exempt16 = 0;
				gross = 0;
				adjusted = 0;
				deduction = 0;
				exemption = 0;
				taxable = 0;
				tax = 0;
				rate = 0;
				credit = 0;
				due = 0;
				net = 0;
				unused = 0;
				table = new my_table();
			}
		}

		/// <summary>
		/// Household projection used for both the before and after states. Read loads people,
		/// dependents, assets, home and future conversions; DoTax fills the per-age tax arrays;
		/// DoConvert and MatchIncome change the after copy. add_gross and add_due collect the extra
		/// taxable income and tax of posted conversions, which DoTax removes again.
		/// </summary>
		class MyLedger
		{
			public ProdProfile Profile;
			public Packet DataPerson;
			public int age_start;
			public int age_stop;
			public int age_death;
			public int age_delta;
			public int age_2011;
			public int age_2012;
			public int TAX_STATUS;
			public bool CAN_DEDUCT;
			public decimal TAX_DEDUCT;
			public decimal TAX_INFLATION;
			public decimal TAX_BUMP_RATE;
			public int TAX_BUMP_YEAR;
			public bool TAX_LIMIT;
			public bool TAX_SURCHARGE;
			public bool MATCH_INCOME;
			public MyPerson client;
			public MyPerson spouse;
			public ArrayList depend_list;
			public MyAsset saving;
			public MyAsset deposit;
			public MyAsset annuity;
			public MyAsset plan;
			public MyAsset roth;
			public MyAsset stock;
			public MyHome home;
			public ArrayList roth_list;
			public decimal[] add_gross;
			public decimal[] add_due;
			public decimal[] income;
			public decimal[] invest;
			public decimal[] withdrawal;
			public decimal[] surrender;
			public decimal[] balance;
			public decimal[] payment;
			public int[] status;
			public int[] exempt;
			public int[] exempt16;
			public decimal[] gross;
			public decimal[] adjusted;
			public decimal[] deduction;
			public decimal[] exemption;
			public decimal[] taxable;
			public decimal[] tax;
			public decimal[] rate;
			public decimal[] credit;
			public decimal[] due;
			public decimal[] net;
			public decimal[] unused;
			public string[] table;

			public MyLedger()
			{
				Profile = new ProdProfile();
				DataPerson = new Packet();
				age_start = 0;
				age_stop = 0;
				age_death = 0;
				age_delta = 0;
				age_2011 = 0;
				age_2012 = 0;
				TAX_STATUS = 0;
				CAN_DEDUCT = false;
				TAX_DEDUCT = 0;
				TAX_INFLATION = 0;
				TAX_BUMP_RATE = 0;
				TAX_BUMP_YEAR = 0;
				TAX_LIMIT = false;
				TAX_SURCHARGE = false;
				MATCH_INCOME = false;
				client = new MyPerson();
				spouse = new MyPerson();
				depend_list = new ArrayList();
				saving = new MyAsset(false);
				deposit = new MyAsset(false);
				annuity = new MyAsset(false);
				plan = new MyAsset(true);
				roth = new MyAsset(false);
				stock = new MyAsset(false);
				home = new MyHome();
				roth_list = new ArrayList();
				add_gross = new decimal[100];
				add_due = new decimal[100];
				income = new decimal[100];
				invest = new decimal[100];
				withdrawal = new decimal[100];
				surrender = new decimal[100];
				balance = new decimal[100];
				payment = new decimal[100];
				status = new int[100];
				exempt = new int[100];
				exempt16 = new int[100];
				gross = new decimal[100];
				adjusted = new decimal[100];
				deduction = new decimal[100];
				exemption = new decimal[100];
				taxable = new decimal[100];
				tax = new decimal[100];
				rate = new decimal[100];
				credit = new decimal[100];
				due = new decimal[100];
				net = new decimal[100];
				unused = new decimal[100];
				table = new string[100];
			}

			/// <summary>
			/// Deep copy of everything except Profile and DataPerson, which stay shared references.
			/// </summary>
			public MyLedger(MyLedger t)
			{
				Profile = t.Profile;
				DataPerson = t.DataPerson;
				age_start = t.age_start;
				age_stop = t.age_stop;
				age_death = t.age_death;
				age_delta = t.age_delta;
				age_2011 = t.age_2011;
				age_2012 = t.age_2012;
				TAX_STATUS = t.TAX_STATUS;
				CAN_DEDUCT = t.CAN_DEDUCT;
				TAX_DEDUCT = t.TAX_DEDUCT;
				TAX_INFLATION = t.TAX_INFLATION;
				TAX_BUMP_RATE = t.TAX_BUMP_RATE;
				TAX_BUMP_YEAR = t.TAX_BUMP_YEAR;
				TAX_LIMIT = t.TAX_LIMIT;
				TAX_SURCHARGE = t.TAX_SURCHARGE;
				MATCH_INCOME = t.MATCH_INCOME;
				client = new MyPerson(t.client);
				spouse = new MyPerson(t.spouse);
				depend_list = new ArrayList();
				foreach (MyDepend depend in t.depend_list)
				{
					depend_list.Add(new MyDepend(depend));
				}
				saving = new MyAsset(t.saving);
				deposit = new MyAsset(t.deposit);
				annuity = new MyAsset(t.annuity);
				plan = new MyAsset(t.plan);
				roth = new MyAsset(t.roth);
				stock = new MyAsset(t.stock);
				home = new MyHome(t.home);
				roth_list = new ArrayList();
				foreach (MyRoth roth in t.roth_list)
				{
					roth_list.Add(new MyRoth(roth));
				}
				add_gross = new decimal[100];
				add_due = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					add_gross[a] = t.add_gross[a];
					add_due[a] = t.add_due[a];
				}
				income = new decimal[100];
				invest = new decimal[100];
				withdrawal = new decimal[100];
				surrender = new decimal[100];
				balance = new decimal[100];
				payment = new decimal[100];
				status = new int[100];
				exempt = new int[100];
				exempt16 = new int[100];
				gross = new decimal[100];
				adjusted = new decimal[100];
				deduction = new decimal[100];
				exemption = new decimal[100];
				taxable = new decimal[100];
				tax = new decimal[100];
				rate = new decimal[100];
				credit = new decimal[100];
				due = new decimal[100];
				net = new decimal[100];
				unused = new decimal[100];
				table = new string[100];
				for (int a = 0; a < 100; a += 1)
				{
					income[a] = t.income[a];
					invest[a] = t.invest[a];
					withdrawal[a] = t.withdrawal[a];
					surrender[a] = t.surrender[a];
					balance[a] = t.balance[a];
					payment[a] = t.payment[a];
					status[a] = t.status[a];
					exempt[a] = t.exempt[a];
					exempt16[a] = t.exempt16[a];
					gross[a] = t.gross[a];
					adjusted[a] = t.adjusted[a];
					deduction[a] = t.deduction[a];
					exemption[a] = t.exemption[a];
					taxable[a] = t.taxable[a];
					tax[a] = t.tax[a];
					rate[a] = t.rate[a];
					credit[a] = t.credit[a];
					due[a] = t.due[a];
					net[a] = t.net[a];
					unused[a] = t.unused[a];
					table[a] = t.table[a];
				}
			}
			
			/// <summary>
			/// Tax options are read first and the client is always valid. Without a life expectancy
			/// a person runs to 100. age_stop is the client's age plus the longer of the two
			/// remaining lifetimes, capped at 100, so every array is indexed by the client's age.
			/// </summary>
			public void Read(string rpath, ProdProfile the_profile, Packet data_person, Packet data_in)
			{
				Profile = the_profile;
				DataPerson = data_person;
				TAX_STATUS = data_in.GetInt32("TaxStatus");
				CAN_DEDUCT = data_in.GetBoolean("CanDeduct");
				if (CAN_DEDUCT == true)
				{
					TAX_DEDUCT = data_in.GetDecimal("TaxDeduct");
				}
				TAX_INFLATION = data_in.GetDecimal("TaxInflation");
				TAX_BUMP_RATE = data_in.GetDecimal("TaxBumpRate");
				TAX_BUMP_YEAR = data_in.GetInt32("TaxBumpYear");
				TAX_LIMIT = data_in.GetBoolean("TaxProposedLimit");
				TAX_SURCHARGE = data_in.GetBoolean("TaxProposedSurcharge");
				MATCH_INCOME = data_in.GetBoolean("MatchIncome");
				client.is_valid = true;
				int client_age, client_stop, client_death;
				client_age = data_person.GetInt32("ClientAge");
				client_stop = 100;
				client_death = data_person.GetInt32("ClientLifeExpAge");
				if (client_death == 0) client_death = client_stop;
				int client_years, spouse_age, spouse_stop;
				client_years = client_death - client_age;
				client.Read(data_in, "Client", client_age, client_stop, client_death);
				age_start = client_age;
				age_stop = Math.Min(100, client_age + client_years);
				age_death = client_death;
				age_delta = 0;
				if (data_in.GetBoolean("HasSpouse") == true)
				{
					spouse.is_valid = true;
					spouse_age = data_in.GetInt32("SpouseAge");
					spouse_stop = 100;
					int spouse_death = data_in.GetInt32("SpouseLifeExpAge");
					if (spouse_death == 0) spouse_death = spouse_stop;
					int spouse_years = spouse_death - spouse_age;
					spouse.Read(data_in, "Spouse", spouse_age, spouse_stop, spouse_death);
					age_stop = Math.Min(100, client_age + Math.Max(client_years, spouse_years));
					// age_delta is client age minus spouse age; MyAsset uses it to look factors up
					// at the spouse's age after the client's death age.
					age_delta = client_age - spouse_age;
					// From the first death to the end, the survivor gets the larger of the two
					// security amounts and the other is zeroed. Example: client 70 with 15 years
					// left and spouse 68 with 22 give age_stop 92 and first death at 85, so from
					// 85 to 91 the spouse gets the larger amount.
					int first_death = Math.Min(100, client_age + Math.Min(client_years, spouse_years));
					for (int x = first_death; x < age_stop; x++)
					{
						int y = (x - age_start) + 1;
						if (client_years < spouse_years)
						{
							spouse.SetSecurity(y, Math.Max(client.GetSecurity(y), spouse.GetSecurity(y)));
							client.SetSecurity(y, 0);
						}
						else
						{
							client.SetSecurity(y, Math.Max(client.GetSecurity(y), spouse.GetSecurity(y)));
							spouse.SetSecurity(y, 0);
						}
					}
				}
				if (data_in.TestArray("Dependent") == true)
				{
					int n = data_in.SizeArray("Dependent");
					for (int i = 0; i < n; i++)
					{
						Packet p = data_in.GetPacket("Dependent", i);
						MyDepend depend = new MyDepend();
						depend.Read(p);
						depend_list.Add(depend);
					}
				}
				// ReinvestRMD comes after the plan's read and auto-deposit, since it copies the
				// plan's computed minimums, and after stock's read.
				saving.Read(data_in, rpath, "Saving", age_start, age_stop, age_death, age_delta);
				deposit.Read(data_in, rpath, "Deposit", age_start, age_stop, age_death, age_delta);
				annuity.Read(data_in, rpath, "Annuity", age_start, age_stop, age_death, age_delta);
				plan.Read(data_in, rpath, "Plan", age_start, age_stop, age_death, age_delta);
				plan.AutoDeposit(age_start, age_stop, client, spouse);
				roth.Read(data_in, rpath, "Roth", age_start, age_stop, age_death, age_delta);
				stock.Read(data_in, rpath, "Stock", age_start, age_stop, age_death, age_delta);
				plan.ReinvestRMD(age_start, age_stop, stock);
				home.Read(data_in, "Home", age_start, age_stop);
				// Only conversions dated today or later are loaded, in input order, which is also
				// the order DoConvert applies them.
				if (data_in.TestArray("Conversion") == true)
				{
					int n = data_in.SizeArray("Conversion");
					for (int i = 0; i < n; i++)
					{
						Packet p = data_in.GetPacket("Conversion", i);
						if (p.GetDateTime("Date") >= DateTime.Today)
						{
							MyRoth roth = new MyRoth();
							roth.Read(p, rpath, Profile, DataPerson, age_start, age_stop, age_death);
							roth_list.Add(roth);
						}
					}
				}
			}

			/// <summary>
			/// Sections appear only for valid parts. Totals sum each yearly array over the
			/// projection, while TotalBalance is the last year's combined asset balance. DoTax must
			/// have run first, or the arrays are zero.
			/// </summary>
			public Packet Write()
			{
				Packet p = new Packet();
				p["Client"] = client.Write(age_start, age_stop);
				if (spouse.is_valid == true)
				{
					p["Spouse"] = spouse.Write(age_start, age_stop);
				}
				if (saving.is_valid == true)
				{
					p["Saving"] = saving.Write(age_start, age_stop);
				}
				if (deposit.is_valid == true)
				{
					p["Deposit"] = deposit.Write(age_start, age_stop);
				}
				if (annuity.is_valid == true)
				{
					p["Annuity"] = annuity.Write(age_start, age_stop);
				}
				if (plan.is_valid == true)
				{
					p["Plan"] = plan.Write(age_start, age_stop);
				}
				if (roth.is_valid == true)
				{
					p["Roth"] = roth.Write(age_start, age_stop);
				}
				if (stock.is_valid == true)
				{
					p["Stock"] = stock.Write(age_start, age_stop);
				}
				if (home.is_valid == true)
				{
					p["Home"] = home.Write();
				}
				int cnt = roth_list.Count;
				for (int n = 0; n < cnt; n++)
				{
					MyRoth roth = (MyRoth)roth_list[n];
					p["Conversion", n] = roth.Write(age_start, age_stop);
				}
				for (int a = age_start; a < age_stop; a++)
				{
					p["AddGross", a] = Math.Round(add_gross[a], 2);
					p["AddDue", a] = Math.Round(add_due[a], 2);
				}
				for (int a = age_start; a < age_stop; a++)
				{
					p["Income", a] = Math.Round(income[a], 2);
					p["Invest", a] = Math.Round(invest[a], 2);
					p["Withdrawal", a] = Math.Round(withdrawal[a], 2);
					p["Surrender", a] = Math.Round(surrender[a], 2);
					p["Balance", a] = Math.Round(balance[a], 2);
					p["Payment", a] = Math.Round(payment[a], 2);
					p["Status", a] = status[a];
					p["Exempt", a] = exempt[a];
					p["Exempt16", a] = exempt16[a];
					p["Gross", a] = Math.Round(gross[a], 2);
					p["Adjusted", a] = Math.Round(adjusted[a], 2);
					p["Deduction", a] = Math.Round(deduction[a], 2);
					p["Exemption", a] = Math.Round(exemption[a], 2);
					p["Taxable", a] = Math.Round(taxable[a], 2);
					p["Tax", a] = Math.Round(tax[a], 2);
					p["Bracket", a] = Math.Round(rate[a], 2);
					p["Credit", a] = Math.Round(credit[a], 2);
					p["Due", a] = Math.Round(due[a], 2);
					p["Net", a] = Math.Round(net[a], 2);
					p["Unused", a] = Math.Round(unused[a], 2);
					p["Table", a] = table[a];
				}
				decimal total_add_gross = 0;
				decimal total_add_due = 0;
				decimal total_gross = 0;
				decimal total_due = 0;
				decimal total_invest = 0;
				decimal total_payment = 0;
				decimal total_net = 0;
				decimal total_unused = 0;
				for (int a = age_start; a < age_stop; a++)
				{
					total_add_gross += add_gross[a];
					total_add_due += add_due[a];
					total_gross += gross[a];
					total_due += due[a];
					total_invest += invest[a];
					total_payment += payment[a];
					total_net += net[a];
					total_unused += unused[a];
				}
				decimal total_balance = balance[age_stop - 1];
				p["TotalAddGross"] = Math.Round(total_add_gross, 2);
				p["TotalAddDue"] = Math.Round(total_add_due, 2);
				p["TotalGross"] = Math.Round(total_gross, 2);
				p["TotalDue"] = Math.Round(total_due, 2);
				p["TotalInvest"] = Math.Round(total_invest, 2);
				p["TotalPayment"] = Math.Round(total_payment, 2);
				p["TotalNet"] = Math.Round(total_net, 2);
				p["TotalUnused"] = Math.Round(total_unused, 2);
				p["TotalBalance"] = Math.Round(total_balance, 2);
				return p;
			}

			/// <summary>
			/// Retaxes each age and stores the results. add_gross and add_due are taken out of
			/// gross, add_gross out of net and unused, and add_due out of due, floored at 0, so
			/// these arrays show the household without the posted conversions' income and tax,
			/// which add_gross and add_due report apart.
			/// </summary>
			public void DoTax(string rpath)
			{
				for (int a = age_start; a < age_stop; a++)
				{
					my_param t = DoTaxAtAge(rpath, a);
					income[a] = t.income;
					invest[a] = t.invest;
					withdrawal[a] = t.withdrawal;
					surrender[a] = t.surrender;
					balance[a] = t.balance;
					payment[a] = t.payment;
					status[a] = t.status;
					exempt[a] = t.exempt;
					exempt16[a] = t.exempt16;
					gross[a] = t.gross - add_gross[a] - add_due[a];
					adjusted[a] = t.adjusted;
					deduction[a] = t.deduction;
					exemption[a] = t.exemption;
					taxable[a] = t.taxable;
					tax[a] = t.tax;
					rate[a] = t.rate;
					credit[a] = t.credit;
					due[a] = t.due - add_due[a];
					if (due[a] < 0) due[a] = 0;
					net[a] = t.net - add_gross[a];
					unused[a] = t.unused - add_gross[a];
					table[a] = MyXMLText.Collapse(t.table.xml);
				}
			}
			
			public my_param DoTaxAtAge(string rpath, int a)
			{
				return DoTaxAtAge(rpath, a, 0);
			}
			
			/// <summary>
			/// Taxes one age from the current state of people, assets and home, with extra_gross
			/// added as further plan income. Callers compare two calls to get the marginal tax of
			/// an amount. It can write plan.due and plan.balance for that age.
			/// </summary>
			public my_param DoTaxAtAge(string rpath, int a, decimal extra_gross)
			{
				my_param t = new my_param();
				int y = (a - age_start) + 1;
				// Combined person income below zero counts as zero.
				t.income = client.GetTotal(y) + spouse.GetTotal(y);
				if (t.income < 0) t.income = 0;
				t.invest =
					saving.deposit[a] + deposit.deposit[a] + annuity.deposit[a] + plan.deposit[a] +
					roth.deposit[a] + stock.deposit[a];
				t.withdrawal =
					saving.withdrawal[a] + deposit.withdrawal[a] + annuity.withdrawal[a] + plan.withdrawal[a] + roth.withdrawal[a] + stock.withdrawal[a];
				t.payment = home.GetPayment(y);
				int exempts = 0;
				if (client.is_alive(y) == true) exempts += 1;
				if (spouse.is_alive(y) == true) exempts += 1;
				int dep_exempts = 0;
				int dep_16 = 0;
				foreach (MyDepend depend in depend_list)
				{
					if (depend.is_exempt(y) == true)
					{
						dep_exempts += 1;
						if (depend.is_16(y) == true) dep_16 += 1;
					}
				}
				// With both persons alive, TAX_STATUS is kept if it is 1 or 2 and otherwise set to
				// 2; with fewer alive it becomes 0 when no dependent is exempt and 3 otherwise.
				int the_status = TAX_STATUS;
				if (exempts == 2)
				{
					if (the_status != 1 && the_status != 2) the_status = 2;
				}
				else if (dep_exempts == 0)
				{
					the_status = 0;
				}
				else
				{
					the_status = 3;
				}
				t.status = the_status;
				t.exempt = exempts + dep_exempts;
				t.exempt16 = dep_16;
				// gross is everything received that year: person incomes, asset withdrawals, home
				// draws, posted conversion income and the extra.
				t.gross = t.income + t.withdrawal + home.GetLoan(y) + add_gross[a] + extra_gross;
				{
					Packet data_in_ss = new Packet();
					Packet data_out_ss = new Packet();
					data_in_ss.Reset();
					data_in_ss["FilingStatus"] = t.status;
					// Wages exclude the plan's deposits, so AutoDeposit lowers taxable wages.
					data_in_ss["Wages"] = client.GetSalary(y) + spouse.GetSalary(y) - plan.deposit[a];
					data_in_ss["ClientSSBenefit"] = client.GetSecurity(y);
					data_in_ss["SpouseSSBenefit"] = spouse.GetSecurity(y);
					data_in_ss["TaxableInterest"] = saving.interest[a] + deposit.interest[a];
					data_in_ss["StockIncome"] = stock.withdrawal[a];
					// Posted conversion income and extra_gross reach the calculator as IRA_Income,
					// along with annuity and plan withdrawals and the persons' annuity and other
					// income.
					data_in_ss["IRA_Income"] =
						annuity.withdrawal[a] + plan.withdrawal[a] +
						client.GetAnnuity(y) + client.GetOther(y) + spouse.GetAnnuity(y) + spouse.GetOther(y) +
						add_gross[a] + extra_gross;
					data_in_ss["PensionIncome"] = client.GetBenefit(y) + spouse.GetBenefit(y);
					SSCalc.SSCalc calc_ss = new SSCalc.SSCalc();
					calc_ss.DoCalc(DataPerson, data_in_ss, data_out_ss, "Values");
					// A negative MAGI output is floored at 0 before it is used as adjusted gross.
					t.adjusted = Math.Max(0, data_out_ss.GetDecimal("MAGI"));
					{
						Packet data_in_1040 = new Packet();
						Packet data_out_1040 = new Packet();
						data_in_1040.Reset();
						// The tax year is today's year plus y - 1, so year 1 is the current year.
						data_in_1040["TaxYear"] = DateTime.Today.Year + y - 1;
						data_in_1040["FilingStatus"] = t.status;
						data_in_1040["AdjustedGross"] = t.adjusted;
						data_in_1040["Exemptions"] = t.exempt;
						data_in_1040["Exemptions16"] = t.exempt16;
						// With CAN_DEDUCT, itemized deductions are the input amount plus that
						// year's home loan interest; otherwise the standard deduction is
						// requested.
						if (CAN_DEDUCT == true)
						{
							data_in_1040["DeductStandard"] = false;
							data_in_1040["DeductItemized"] = TAX_DEDUCT + home.GetInterest(y);
						}
						else
						{
							data_in_1040["DeductStandard"] = true;
							data_in_1040["DeductItemized"] = 0;
						}
						data_in_1040["InflationAdj"] = TAX_INFLATION * .01m;
						data_in_1040["BumpRate"] = TAX_BUMP_RATE;
						data_in_1040["BumpYear"] = TAX_BUMP_YEAR;
						data_in_1040["isObama28"] = TAX_LIMIT;
						data_in_1040["isHR3200"] = TAX_SURCHARGE;
						data_in_1040["isStock20"] = true;
						data_in_1040["StockIncome"] = stock.withdrawal[a];
						data_in_1040["AnnuityIncome"] = annuity.withdrawal[a] + client.GetAnnuity(y) + spouse.GetAnnuity(y);
						data_in_1040["OtherIncome"] = client.GetOther(y) + spouse.GetOther(y);
						data_in_1040["SavingInterest"] = saving.interest[a] + deposit.interest[a];
						Tax1040Calc.Tax1040Calc calc_1040 = new Tax1040Calc.Tax1040Calc();
						calc_1040.DoCalc(DataPerson, data_in_1040, data_out_1040, "QuickTax");
						t.deduction = data_out_1040.GetDecimal("Deductions");
						t.exemption = data_out_1040.GetDecimal("Exemptions");
						t.taxable = data_out_1040.GetDecimal("TaxableIncome");
						t.tax = data_out_1040.GetDecimal("TaxGross");
						t.rate = data_out_1040.GetDecimal("TaxBracket");
						t.credit = data_out_1040.GetDecimal("ChildCredit");
						t.due = data_out_1040.GetDecimal("Tax");
						// net is gross less tax, and unused is net less amounts invested and home
						// loan payments; MatchIncome and the benefit total compare unused.
						t.net = t.gross - t.due;
						t.unused = t.net - t.invest - t.payment;
						t.table.Read(data_out_1040);
						{
							// When the plan's end-of-year balance is positive, it is added as
							// extra IRA income and taxed again. The extra tax and the after-tax
							// remainder are written into plan.due and plan.balance for this year,
							// and the surrender and balance sums below add them in.
							decimal rmd_gross = plan.gross[a];
							if (rmd_gross > 0)
							{
								data_in_ss["IRA_Income"] = data_in_ss.GetDecimal("IRA_Income") + rmd_gross;
								calc_ss.DoCalc(DataPerson, data_in_ss, data_out_ss, "Values");
								data_in_1040["AdjustedGross"] = Math.Max(0, data_out_ss.GetDecimal("MAGI"));
								calc_1040.DoCalc(DataPerson, data_in_1040, data_out_1040, "QuickTax");
								decimal rmd_due = data_out_1040.GetDecimal("Tax") - t.due;
								decimal rmd_net = rmd_gross - rmd_due;
								plan.due[a] = rmd_due;
								plan.balance[a] = rmd_net;
							}
						}
					}
				}
				// These sums are taken after the extra pass, so they include any plan due and
				// balance it has just written.
				t.surrender = saving.due[a] + deposit.due[a] + annuity.due[a] + plan.due[a] + roth.due[a] + stock.due[a];
				t.balance = saving.balance[a] + deposit.balance[a] + annuity.balance[a] + plan.balance[a] + roth.balance[a] + stock.balance[a];
				return t;
			}

			/// <summary>
			/// Applies the conversions in list order to this after ledger. For each one it checks
			/// the income limit, finds how much the plan can give in the conversion year, settles
			/// the amount, runs the product, and tries to fund the extra tax; on failure it
			/// searches the largest amount that works and throws it as the answer. A successful
			/// conversion adds its income and tax to add_gross and add_due and posts its funding. A
			/// final clean recompute and DoTax follow.
			/// </summary>
			public void DoConvert(string rpath)
			{
				decimal remaining = plan.COST;
				int cnt = roth_list.Count;
				for (int n = 0; n < cnt; n++)
				{
					MyRoth t = (MyRoth)roth_list[n];
					// The conversion's age is both the plan year the money leaves and the index of
					// its tax.
					int a = t.age;
					// When the proposal date falls in this fixed calendar year, conversions are
					// refused with code 100 if this ledger's adjusted income at that age exceeds
					// 100,000.
					if (t.DOP.Year == 2009)
					{
						decimal gross_income = this.adjusted[a];
						decimal limit_income = 100000;
						if (gross_income > limit_income)
						{
							throw new Conversion(100, n, 0,
								"No Roth conversions allowed in 2009 (adjusted gross income of " +
								TextForm.SetDollar(gross_income, 0) + " is over " +
								TextForm.SetDollar(limit_income, 0) + ")");
						}
					}
					// old_conversion keeps any amount already converted at this age, so later
					// tries add to it instead of replacing it.
					decimal old_conversion = plan.conversion[a];
					plan.MaxAvailable(age_start, age_stop, a);
					decimal allowed = plan.available[a];
					if (t.ALL == false) t.amount = t.AMOUNT;
					else
					{
						// With AllAvailable, the amount is everything available clamped into the
						// product's premium range; a minimum above what is available makes the
						// amount too large, which the next check reports.
						decimal amount = allowed;
						if (amount < t.prem_min) amount = t.prem_min;
						if (amount > t.prem_max) amount = t.prem_max;
						t.amount = amount;
					}
					if (t.amount > allowed)
					{
						string s_amount = TextForm.SetDollar(t.amount, 0);
						string s_available = TextForm.SetDollar(allowed, 0);
						throw new Conversion(200, n, 0,
							"Insufficient retirement account funds to convert " + s_amount + " (" + s_available + " available)");
					}
					// The product is run and posted into the roth asset before funding is tried,
					// so the tax calls inside ConvertTry see its withdrawals and income.
					t.DoCalc(rpath, Profile, DataPerson, age_start, age_stop, age_death);
					roth.PostValues(age_start, age_stop, t);
					// remaining is the plan's cost basis not yet used by earlier conversions.
					string fail_text = ConvertTry(rpath, remaining, old_conversion, t);
					if (fail_text.Length > 0)
					{
						// The search finds the largest amount that can be funded; the exception
						// then stops all later conversions, with the last probe's trial state left
						// in place.
						decimal value = ConvertFind(rpath, remaining, old_conversion, allowed, t);
						throw new Conversion(300, n, value, fail_text);
					}
					for (int x = age_start; x < age_stop; x++)
					{
						add_gross[x] += t.new_gross[x];
						add_due[x] += t.new_due[x];
					}
					// Trial withdrawals are made permanent only for the source this conversion
					// paid from. Another source's trial values are left in strategy_trial and dropped
					// by the next ConvertTry.
					switch (t.TAX_PAY)
					{
					case 0:
						saving.StrategyPost(age_start, age_stop);
						deposit.StrategyPost(age_start, age_stop);
						stock.StrategyPost(age_start, age_stop);
						break;
					case 1:
						home.StrategyPost();
						break;
					case 2:
						plan.StrategyPost(age_start, age_stop);
						break;
					}
					// Example: a basis of 30,000 and conversions of 20,000 and then 25,000 are
					// taxed on 0 and 15,000.
					remaining = Math.Max(0, remaining - t.amount);
					// Any source still short in any year after posting fails with code 400, naming
					// that calendar year.
					for (int x = age_start; x < age_stop; x++)
					{
						int y = (x - age_start) + 1;
						if (saving.unfunded[x] > 0 || deposit.unfunded[x] > 0 || stock.unfunded[x] > 0 || home.unfunded[x] > 0 || plan.unfunded[x] > 0)
						{
							throw new Conversion(400, n, 0,
								"Processing conversion \"" + t.DESCRIPTION + "\" left an unfunded tax liability in year " + (DateTime.Today.Year + y - 1));
						}
					}
				}
				// The final pass zeroes balances under 2 for the cash sources and the plan before
				// taxes are recomputed for output.
				saving.DoCalc(age_start, age_stop, true);
				deposit.DoCalc(age_start, age_stop, true);
				stock.DoCalc(age_start, age_stop, true);
				plan.DoCalc(age_start, age_stop, true);
				DoTax(rpath);
			}

			/// <summary>
			/// Tries one conversion amount and returns an empty string when its extra tax can be
			/// paid in every year, or a message otherwise. It clears earlier trials for the chosen
			/// payment source, sets the plan's conversion at the conversion age to the base plus
			/// the amount, and recomputes the plan and its reinvestment into stock. The trials stay
			/// in place, so callers post or drop them.
			/// </summary>
			string ConvertTry(string rpath, decimal cost_basis, decimal conversion_base, MyRoth roth_item)
			{
				string result = string.Empty;
				switch (roth_item.TAX_PAY)
				{
				case 0:
					saving.StrategyDrop(age_start, age_stop);
					deposit.StrategyDrop(age_start, age_stop);
					stock.StrategyDrop(age_start, age_stop);
					break;
				case 1:
					home.StrategyDrop();
					break;
				case 2:
					plan.StrategyDrop(age_start, age_stop);
					break;
				}
				plan.conversion[roth_item.age] = conversion_base + roth_item.amount;
				plan.DoCalc(age_start, age_stop);
				plan.ReinvestRMD(age_start, age_stop, stock);

				// Only the part of the conversion above the remaining cost basis is taxable. Basis
				// is used up across conversions in list order, as DoConvert lowers it after each
				// one.
				decimal plan_gross = Math.Max(0, roth_item.amount - cost_basis);
				// TAX_YEAR is set to 0 before the switch, so the taxable amount is placed at the
				// conversion age.
				roth_item.TAX_YEAR = 0;
				switch (roth_item.TAX_YEAR)
				{
					case 0:
						roth_item.new_gross[roth_item.age] = plan_gross;
						break;
					case 1:
						roth_item.new_gross[age_2011] = plan_gross / 2;
						roth_item.new_gross[age_2012] = plan_gross / 2;
						break;
				}
				// Extra tax per year is the tax with that year's new income less the tax without
				// it; both calls include conversions already posted in add_gross, so the
				// difference is the tax on top of them.
				for (int a = age_start; a < age_stop; a++)
				{
					if (roth_item.new_gross[a] > 0)
					{
						my_param p_without = DoTaxAtAge(rpath, a);
						my_param p_with = DoTaxAtAge(rpath, a, roth_item.new_gross[a]);
						roth_item.new_due[a] = p_with.due - p_without.due;
						roth_item.new_rate[a] = p_with.rate;
					}
				}
				for (int a = age_start; a < age_stop; a++)
				{
					int y = (a - age_start) + 1;
					if (roth_item.new_due[a] > 0)
					{
						switch (roth_item.TAX_PAY)
						{
						// Paying from cash sources: each source's largest safe extra withdrawal is
						// found, their total must cover the tax, and the need is taken in order
						// from saving, deposit and stock. Example: a need of 10,000 with 6,000,
						// 3,000 and 5,000 available takes 6,000, 3,000 and 1,000.
						case 0:
							saving.MaxAvailable(age_start, age_stop, a);
							deposit.MaxAvailable(age_start, age_stop, a);
							stock.MaxAvailable(age_start, age_stop, a);
							if ((saving.available[a] + deposit.available[a] + stock.available[a]) < roth_item.new_due[a])
							{
								string s_amount = TextForm.SetDollar(roth_item.new_due[a], 0);
								string s_existing = TextForm.SetDollar(saving.available[a] + deposit.available[a] + stock.available[a], 0);
								string s_year = (DateTime.Today.Year + y - 1).ToString();
								result = "Insufficient assets to cover additional tax liability of " + s_amount + " in year " + s_year + " (" + s_existing + " available)";
							}
							else
							{
								decimal x_need = roth_item.new_due[a];
								saving.strategy_trial[a] = Math.Min(x_need, saving.available[a]);
								x_need = Math.Max(0, x_need - saving.available[a]);
								saving.DoCalc(age_start, age_stop);
								deposit.strategy_trial[a] = Math.Min(x_need, deposit.available[a]);
								x_need = Math.Max(0, x_need - deposit.available[a]);
								deposit.DoCalc(age_start, age_stop);
								stock.strategy_trial[a] = Math.Min(x_need, stock.available[a]);
								x_need = Math.Max(0, x_need - stock.available[a]);
								stock.DoCalc(age_start, age_stop);
							}
							break;
						// Paying from home equity draws the tax on the credit line for year y when
						// MaxAvailable allows it.
						case 1:
							home.MaxAvailable(a);
							if (home.available[a] < roth_item.new_due[a])
							{
								string s_amount = TextForm.SetDollar(roth_item.new_due[a], 0);
								string s_existing = TextForm.SetDollar(home.available[a], 0);
								string s_year = (DateTime.Today.Year + y - 1).ToString();
								result = "Insufficient home equity to cover additional tax liability of " + s_amount + " in year " + s_year + " (" + s_existing + " available)";
							}
							else
							{
								home.SetLoan(y, roth_item.new_due[a]);
								home.DoCalc();
							}
							break;
						case 2:
							// Paying from the plan grosses the tax up by the bracket, and below
							// age 60 divides again by 0.9: 10,000 at a 25 percent bracket becomes
							// 13,333.33, or 14,814.81 under 60. The grossed-up value replaces
							// new_due.
							roth_item.new_due[a] = roth_item.new_due[a] / (1m - roth_item.new_rate[a] * .01m);
							if (a < 60) roth_item.new_due[a] = roth_item.new_due[a] / .9m;
							plan.MaxAvailable(age_start, age_stop, a);
							if (plan.available[a] < roth_item.new_due[a])
							{
								string s_amount = TextForm.SetDollar(roth_item.new_due[a], 0);
								string s_existing = TextForm.SetDollar(plan.available[a], 0);
								string s_year = (DateTime.Today.Year + y - 1).ToString();
								result = "Insufficient retirement account funds to cover additional tax liability of " + s_amount + " in year " + s_year + " (" + s_existing + " available)";
							}
							else
							{
								// The plan withdrawal is a trial strategy amount, and ReinvestRMD
								// reruns because the plan's minimums may have changed.
								plan.strategy_trial[a] = roth_item.new_due[a];
								plan.DoCalc(age_start, age_stop);
								plan.ReinvestRMD(age_start, age_stop, stock);
							}
							break;
						}
						// The first year that cannot be funded ends the loop with its message.
						if (result.Length > 0) break;
					}
				}
				return result;
			}

			/// <summary>
			/// Bisection on the conversion amount between 0 and conversion_max with ConvertTry as
			/// the test, in the same 35 steps as MaxAvailable. Each probe sets roth_item.amount and
			/// leaves its trials in place, so the last probe's state remains. The result is rounded
			/// down to cents the same way.
			/// </summary>
			decimal ConvertFind(string rpath, decimal cost_basis, decimal conversion_base, decimal conversion_max, MyRoth roth_item)
			{
				int calls = 36;
				int i;
				decimal amount = (decimal)(Math.Pow(2, calls) / 1000.0);
				decimal sum = 0;
				amount *= .5m;
				sum += amount;
				for (i = 1; i < calls; i++)
				{
					int direction = 0;
					if (sum > conversion_max)
					{
						direction = -1;
					}
					else
					{
						roth_item.amount = sum;
						string s = ConvertTry(rpath, cost_basis, conversion_base, roth_item);
						direction = s.Length > 0 ? -1 : 1;
					}
					amount *= .5m;
					sum += amount * direction;
				}
				return Math.Round(sum - .0049m, 2);
			}

			/// <summary>
			/// Acts only when MatchIncome is set and only on conversions with scheduled withdrawals
			/// (INCOME 1). It zeroes their withdrawals, reruns the products, rebuilds the roth
			/// asset from the before ledger's copy plus all products, and retaxes. Then, in each
			/// year where this ledger's unused falls below the before ledger's, it sets the
			/// withdrawal to the gap and reruns and retaxes. Example: unused of 40,000 before and
			/// 34,000 after gives a withdrawal of 6,000.
			/// </summary>
			public void MatchIncome(MyLedger before, string rpath)
			{
				if (MATCH_INCOME == true)
				{
					int convert_cnt = roth_list.Count;
					int recalculated = 0;
					for (int n = 0; n < convert_cnt; n++)
					{
						MyRoth roth_item = (MyRoth)roth_list[n];
						if (roth_item.INCOME == 1)
						{
							for (int a = age_start; a < age_stop; a++)
							{
								roth_item.WITHDRAWAL[a] = 0;
							}
							roth_item.DoCalc(rpath, Profile, DataPerson, age_start, age_stop, age_death);
							recalculated = 1;
						}
					}
					if (recalculated == 1)
					{
						// A fresh copy of the before roth asset is used because PostValues adds
						// onto existing arrays.
						roth = new MyAsset(before.roth);
						roth.PostValues(age_start, age_stop, roth_list);
						DoTax(rpath);
						for (int n = 0; n < convert_cnt; n++)
						{
							MyRoth roth_item = (MyRoth)roth_list[n];
							if (roth_item.INCOME == 1)
							{
								bool found_it = false;
								for (int a = age_start; a < age_stop; a++)
								{
									// Years with no shortfall keep the zero withdrawal set above.
									decimal add = Math.Max(0, before.unused[a] - this.unused[a]);
									if (add > 0)
									{
										roth_item.WITHDRAWAL[a] = add;
										found_it = true;
									}
								}
								if (found_it == true)
								{
									roth_item.DoCalc(rpath, Profile, DataPerson, age_start, age_stop, age_death);
									roth = new MyAsset(before.roth);
									roth.PostValues(age_start, age_stop, roth_list);
									DoTax(rpath);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Plans the plan withdrawals needed to reach a desired income each year, without tax. It
		/// reads the same household as MyLedger but no home, dependents or conversions, and fills
		/// per-age income, other withdrawals, plan minimum, shortage, available and plan balance.
		/// </summary>
		class MyFind
		{
			public int age_start;
			public int age_stop;
			public int age_death;
			public int age_delta;
			public MyPerson client;
			public MyPerson spouse;
			public MyAsset saving;
			public MyAsset deposit;
			public MyAsset annuity;
			public MyAsset plan;
			public MyAsset roth;
			public MyAsset stock;
			public decimal[] DESIRED;
			public decimal[] income;
			public decimal[] withdrawal;
			public decimal[] minimum;
			public decimal[] shortage;
			public decimal[] available;
			public decimal[] balance;

			public MyFind()
			{
				age_start = 0;
				age_stop = 0;
				age_death = 0;
				age_delta = 0;
				client = new MyPerson();
				spouse = new MyPerson();
				saving = new MyAsset(false);
				deposit = new MyAsset(false);
				annuity = new MyAsset(false);
				plan = new MyAsset(true);
				roth = new MyAsset(false);
				stock = new MyAsset(false);
				DESIRED = new decimal[100];
				income = new decimal[100];
				withdrawal = new decimal[100];
				minimum = new decimal[100];
				shortage = new decimal[100];
				available = new decimal[100];
				balance = new decimal[100];
			}

			public MyFind(MyFind t)
			{
				age_start = t.age_start;
				age_stop = t.age_stop;
				age_death = t.age_death;
				age_delta = t.age_delta;
				client = new MyPerson(t.client);
				spouse = new MyPerson(t.spouse);
				saving = new MyAsset(t.saving);
				deposit = new MyAsset(t.deposit);
				annuity = new MyAsset(t.annuity);
				plan = new MyAsset(t.plan);
				roth = new MyAsset(t.roth);
				stock = new MyAsset(t.stock);
				DESIRED = new decimal[100];
				income = new decimal[100];
				withdrawal = new decimal[100];
				minimum = new decimal[100];
				shortage = new decimal[100];
				available = new decimal[100];
				balance = new decimal[100];
				for (int a = 0; a < 100; a++)
				{
					DESIRED[a] = t.DESIRED[a];
					income[a] = t.income[a];
					withdrawal[a] = t.withdrawal[a];
					minimum[a] = t.minimum[a];
					shortage[a] = t.shortage[a];
					available[a] = t.available[a];
					balance[a] = t.balance[a];
				}
			}
			
			public void Read(string rpath, Packet data_person, Packet data_in)
			{
				client.is_valid = true;
				int client_age, client_stop, client_death;
				client_age = data_person.GetInt32("ClientAge");
				client_stop = 100;
				client_death = data_person.GetInt32("ClientLifeExpAge");
				if (client_death == 0) client_death = client_stop;
				int client_years, spouse_age;
				client_years = client_death - client_age;
				client.Read(data_in, "Client", client_age, client_stop, client_death);
				age_start = client_age;
				age_stop = Math.Min(100, client_age + client_years);
				age_death = client_death;
				age_delta = 0;
				if (data_in.GetBoolean("HasSpouse") == true)
				{
					spouse.is_valid = true;
					spouse_age = data_in.GetInt32("SpouseAge");
					int spouse_stop = 100;
					int spouse_death = data_in.GetInt32("SpouseLifeExpAge");
					if (spouse_death == 0) spouse_death = spouse_stop;
					int spouse_years = spouse_death - spouse_age;
					spouse.Read(data_in, "Spouse", spouse_age, spouse_stop, spouse_death);
					age_stop = Math.Min(100, client_age + Math.Max(client_years, spouse_years));
					age_delta = client_age - spouse_age;
				}
				saving.Read(data_in, rpath, "Saving", age_start, age_stop, age_death, age_delta);
				deposit.Read(data_in, rpath, "Deposit", age_start, age_stop, age_death, age_delta);
				annuity.Read(data_in, rpath, "Annuity", age_start, age_stop, age_death, age_delta);
				plan.Read(data_in, rpath, "Plan", age_start, age_stop, age_death, age_delta);
				// The plan's requested withdrawals and reinvestment are dropped, so DoCalc alone
				// decides the plan's withdrawals.
				for (int x = age_start; x < age_stop; x++)
				{
					plan.WITHDRAWAL[x] = 0;
				}
				plan.REINVEST = false;
				plan.DoCalc(age_start, age_stop);
				plan.AutoDeposit(age_start, age_stop, client, spouse);
				roth.Read(data_in, rpath, "Roth", age_start, age_stop, age_death, age_delta);
				stock.Read(data_in, rpath, "Stock", age_start, age_stop, age_death, age_delta);
				for (int x = age_start; x < age_stop; x++)
				{
					DESIRED[x] = data_in.GetDecimal("DesiredIncome", x);
				}
				DoCalc(age_start, age_stop);
			}
			
			public Packet Write()
			{
				Packet p = new Packet();
				p["Client"] = client.Write(age_start, age_stop);
				if (spouse.is_valid == true)
				{
					p["Spouse"] = spouse.Write(age_start, age_stop);
				}
				if (saving.is_valid == true)
				{
					p["Saving"] = saving.Write(age_start, age_stop);
				}
				if (deposit.is_valid == true)
				{
					p["Deposit"] = deposit.Write(age_start, age_stop);
				}
				if (annuity.is_valid == true)
				{
					p["Annuity"] = annuity.Write(age_start, age_stop);
				}
				if (plan.is_valid == true)
				{
					p["Plan"] = plan.Write(age_start, age_stop);
				}
				if (roth.is_valid == true)
				{
					p["Roth"] = roth.Write(age_start, age_stop);
				}
				if (stock.is_valid == true)
				{
					p["Stock"] = stock.Write(age_start, age_stop);
				}
				for (int a = age_start; a < age_stop; a++)
				{
					p["Desired", a] = Math.Round(DESIRED[a], 2);
					p["Income", a] = Math.Round(income[a], 2);
					p["Withdrawal", a] = Math.Round(withdrawal[a], 2);
					p["Minimum", a] = Math.Round(minimum[a], 2);
					p["Shortage", a] = Math.Round(shortage[a], 2);
					p["Available", a] = Math.Round(available[a], 2);
					p["Balance", a] = Math.Round(balance[a], 2);
				}
				return p;
			}
			
			/// <summary>
			/// Walks the years in order; a year's shortage is desired income less person income,
			/// other assets' withdrawals and the plan's minimum. A positive shortage sets that
			/// year's plan withdrawal to minimum plus shortage and recomputes the whole plan, so
			/// later years see the lower balance. Example: desired 60,000, income 40,000, other
			/// 5,000 and minimum 4,000 give a shortage of 11,000 and a plan withdrawal of 15,000.
			/// </summary>
			public void DoCalc(int a_start, int a_stop)
			{
				for (int a = a_start; a < a_stop; a++)
				{
					plan.WITHDRAWAL[a] = 0;
				}
				plan.DoCalc(a_start, a_stop);
				for (int a = a_start; a < a_stop; a++)
				{
					int y = (a - a_start) + 1;
					decimal t_income = client.GetTotal(y) + spouse.GetTotal(y);
					decimal t_withdrawal =
						saving.withdrawal[a] + deposit.withdrawal[a] + annuity.withdrawal[a] + roth.withdrawal[a] + stock.withdrawal[a];
					decimal x_minimum = plan.minimum[a];
					decimal x_shortage = Math.Max(0, DESIRED[a] - t_income - t_withdrawal - x_minimum);
					// available is taken before this year's withdrawal is set, while balance is
					// read after the recompute.
					decimal x_available = plan.available[a];
					if (x_shortage > 0)
					{
						plan.WITHDRAWAL[a] = x_minimum + x_shortage;
						plan.DoCalc(a_start, a_stop);
					}
					decimal x_balance = plan.gross[a];
					income[a] = t_income;
					withdrawal[a] = t_withdrawal;
					minimum[a] = x_minimum;
					shortage[a] = x_shortage;
					available[a] = x_available;
					balance[a] = x_balance;
				}
			}
		}
	}
}
