/*
 * Computes the taxable part of combined client and spouse benefits, plus an income total that
 * includes it. DoCalc clears DataOut and optionally prepares a debug file. It then copies named
 * values from DataIn into an SSInput, and for the VALUES action lets the SSTaxFormula constructor
 * do all the arithmetic before writing its two results back by key. Filing status 1 selects the
 * higher thresholds, and every other value selects the lower set.
 */
using System;
using System.IO;
using Library;
namespace SSCalc {
  public class SSCalc: BaseCalc {
    private Debug MyDebug;
    public SSCalc () {
      AssemblyInfo a = new AssemblyInfo();
      VNum = a.Version.ToString();
      Comment = a.Description;
      RPath = a.RPath;
      VNum = "1";
    }
    public override void DoCalc(Packet DataPerson, Packet DataIn, Packet DataOut, String Action) {
      DataOut.Reset();
      DataOut["Version"] = VNum;
      String DebugPath = String.Empty;
      if ( DataIn.GetBoolean("Debug")) {
        String fPath = DataIn.GetString("DebugPath");
        // An empty DebugPath falls back to RPath. The file name is appended with no separator, so
        // the folder string has to end with one.
        if (fPath.Length == 0) fPath = RPath;
        DebugPath = fPath + "SSCalc.txt";
        if (File.Exists(DebugPath)) {
          try {
            File.Delete(DebugPath);
          } catch {
            DebugPath = String.Empty;
          }
        }
        if (DebugPath.Length > 0) DataOut["Debug"] = DebugPath;
      }
      MyDebug = new Debug(DebugPath);
      try {
        SSInput Input = new SSInput();
        Input.filingstatus = DataIn.GetInt32("FilingStatus");
        Input.line7 = DataIn.GetDecimal("Wages");
        Input.clientssbenefit = DataIn.GetDecimal("ClientSSBenefit");
        Input.spousessbenefit = DataIn.GetDecimal("SpouseSSBenefit");
        Input.line8a = DataIn.GetDecimal("TaxableInterest");
        Input.line8b = DataIn.GetDecimal("TaxExemptInterest");
        Input.line9a = DataIn.GetDecimal("Dividends");
        Input.line10 = DataIn.GetDecimal("CapitalGains");
        Input.line11b = DataIn.GetDecimal("IRA_Income");
        Input.line12b = DataIn.GetDecimal("PensionIncome");
        switch (Action.Trim().ToUpper()) {
          case "VALUES":
            SSTaxFormula Formula = new SSTaxFormula(Input);
            DataOut["SSTaxableAmount"] = Formula.TaxableAmount;
            DataOut["MAGI"] = Formula.MAGI;
            break;
          default:
            throw new Exception("Unknown action \"" + Action + "\"");
        }
      } catch (Exception exc) {
        MyDebug.Exception(exc.Message);
      }
      MyDebug.EndOfData();
    } // END DoCalc */
    public class SSTaxFormula {
      private decimal taxableamount;
      private decimal magi;
      private decimal provisional;
      private decimal baseamount;
      private decimal baseincome;
      private decimal longform;
      private decimal excess;
      private decimal half;
      private decimal half2;
      private decimal ss85;
      private decimal excess85;
      private decimal longtemp;
      public SSTaxFormula (SSInput SS) {
        if (SS.filingstatus == 1) {
          baseamount = 32000m;
          baseincome = 44000m;
          longform = 6000m;
        } else {
          baseamount = 25000m;
          baseincome = 34000m;
          longform = 4500m;  
        }
        magi = SS.line7 + SS.line8a + SS.line8b + SS.line9a + SS.line10 + SS.line11b + SS.line12b;
        half = (SS.clientssbenefit + SS.spousessbenefit) * (50m / 100m);
        provisional = magi + half;
        // Example with status 1, wages 30000 and client benefit 20000. magi is 30000, half is
        // 10000 and provisional is 40000, which is within 44000. excess is then 8000 and half2 is
        // 4000, so taxableamount is the smaller of 4000 and 10000, which is 4000.
        if (provisional <= baseincome) {
          excess = provisional - baseamount;
          if (excess < 0m) excess = 0m;
          half2 = excess * (50m / 100m);
          if (half2 < half)
            taxableamount = half2;
          else
            taxableamount = half;
        } else {
          excess = provisional - baseincome;
          if (excess < 0m) excess = 0m;
          // Example with status 1, magi 50000 and benefit 20000. provisional is 60000 and excess
          // is 16000. half2 is capped at 6000, excess85 is 13600 and longtemp is 19600, and ss85
          // of 17000 then caps the result at 17000.
          if (half < longform)
            half2 = half;
          else
            half2 = longform;
          excess85 = excess * (85m/100m);
          longtemp = half2 + excess85;
          ss85 = (SS.clientssbenefit + SS.spousessbenefit) * (85m/100m);
          if (longtemp < ss85)
            taxableamount = longtemp;
          else
            taxableamount = ss85;
        }
        // magi is updated only after taxableamount is known, so MAGI includes it: in the first
        // example, 30000 plus 4000 gives 34000.
        magi = magi + taxableamount;
      }
      public decimal TaxableAmount {get {return taxableamount;} }
      public decimal MAGI {get {return magi;} }
    } /* END SSTaxFormula class */
    public class SSInput {
      public int filingstatus = 0;
      public decimal clientssbenefit = 0m;
      public decimal spousessbenefit = 0m;
      public decimal line7 = 0m;
      public decimal line8a = 0m;
      public decimal line8b = 0m;
      public decimal line9a = 0m;
      public decimal line10 = 0m;
      public decimal line11b = 0m;
      public decimal line12b = 0m;
      public SSInput () {}          
    } /* END SSInput class */
  } /* END SSCalc class */
} /* END namespace */
