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
          baseamount = new decimal(32000);
          baseincome = new decimal(44000);
          longform = new decimal(6000);
        } else {
          baseamount = new decimal(25000);
          baseincome = new decimal(34000);
          longform = new decimal(4500);  
        }
        magi = SS.line7 + SS.line8a + SS.line8b + SS.line9a + SS.line10 + SS.line11b + SS.line12b;
        half = (SS.clientssbenefit + SS.spousessbenefit) * (new decimal(50) / new decimal(100));
        provisional = magi + half;
        if (provisional <= baseincome) {
          excess = provisional - baseamount;
          if (excess < new decimal(0)) excess = new decimal(0);
          half2 = excess * (new decimal(50) / new decimal(100));
          if (half2 < half)
            taxableamount = half2;
          else
            taxableamount = half;
        } else {
          excess = provisional - baseincome;
          if (excess < new decimal(0)) excess = new decimal(0);
          if (half < longform)
            half2 = half;
          else
            half2 = longform;
          excess85 = excess * (new decimal(85)/new decimal(100));
          longtemp = half2 + excess85;
          ss85 = (SS.clientssbenefit + SS.spousessbenefit) * (new decimal(85)/new decimal(100));
          if (longtemp < ss85)
            taxableamount = longtemp;
          else
            taxableamount = ss85;
        }
        magi = magi + taxableamount;
      }
      public decimal TaxableAmount {get {return taxableamount;} }
      public decimal MAGI {get {return magi;} }
    } /* END SSTaxFormula class */
    public class SSInput {
      public int filingstatus = 0;
      public decimal clientssbenefit = new decimal(0);
      public decimal spousessbenefit = new decimal(0);
      public decimal line7 = new decimal(0);
      public decimal line8a = new decimal(0);
      public decimal line8b = new decimal(0);
      public decimal line9a = new decimal(0);
      public decimal line10 = new decimal(0);
      public decimal line11b = new decimal(0);
      public decimal line12b = new decimal(0);
      public SSInput () {}          
    } /* END SSInput class */
  } /* END SSCalc class */
} /* END namespace */
