/*
 * Fills report fields for a host module. On "Setup" it reads client details from the data packet,
 * pulls yearly tax values from the "Before" packet at two ages, and formats them as dollar or
 * percent text. It also renders two "TaxBefore" graphs into byte arrays by way of a temporary
 * file. The constructor sets RPath, which the graph calls need. "End" does nothing, and any other
 * action throws.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Library;

namespace TaxBracket
{
public class TaxBracket : Library.External
{
    public TaxBracket()
    {
        Library.AssemblyInfo AIExt = new Library.AssemblyInfo();
        this.VNum = AIExt.Version.ToString();
        this.Comment = AIExt.Description;
        this.RPath = AIExt.RPath;

        // VNum ends as this fixed string, replacing the assembly version assigned above.
        VNum = "2010.1.0";
    }

    public override void DoModule(Library.Packet DataBank, string Action)
    {
        switch (Action)
        {
        case "Setup":
            DataBank.GetPacket("DataPerson");
            DataBank.GetPacket("DataIn");
            DataBank.GetPacket("DataOut");

            // A missing HasSpouse only shows a message box; setup carries on without setting that
            // field.
            if (DataBank.TestValue("HasSpouse"))
                DataBank["HasSpouse"] = DataBank.GetBoolean("HasSpouse");
            else
                MessageBox.Show("HasSpouse not found.");

            DataBank["ClientName"] = DataBank.GetString("ClientName").Trim();
            DataBank["SpouseName"] = DataBank.GetString("SpouseName").Trim();
            int age      = DataBank.GetInt32("ClientAge");
            // Age this year. For example, with
            // ClientAge 60, this gives 60.
            int age2010  = age;
            // Age two years on. With ClientAge 60, this gives 62. Both ages
            // index the yearly values in "Before".
            int age2011  = age + 2;
            DataBank["AgentName"] = DataBank.GetString("AgentName").Trim();
            //
            // 2010 tax
            //
            Packet PersBefore = DataBank.GetPacket("Before");
            int status        = PersBefore.GetInt32("Status", age2010);
            // Codes 0, 1 and 2 map to named statuses; any other value, such as 3 or -1, becomes
            // head of household.
            if (status == 0)
                DataBank["FilingStatus"] = "Single";
            else if (status == 1)
                DataBank["FilingStatus"] = "Married filing jointly";
            else if (status == 2)
                DataBank["FilingStatus"] = "Married filing separately";
            else
                DataBank["FilingStatus"] = "Head of household";

            // Each value is read at the age index and shown with zero decimals; the bracket uses
            // two.
            DataBank["Exemptions2010"] = TextForm.SetDollar(PersBefore.GetDecimal("Exemption", age2010), 0);
            DataBank["Deductions2010"] = TextForm.SetDollar(PersBefore.GetDecimal("Deduction", age2010), 0);
            DataBank["Adjusted2010"]   = TextForm.SetDollar(PersBefore.GetDecimal("Adjusted",  age2010), 0);
            DataBank["Taxable2010"]    = TextForm.SetDollar(PersBefore.GetDecimal("Taxable",   age2010), 0);
            DataBank["Tax2010"]        = TextForm.SetDollar(PersBefore.GetDecimal("Tax",       age2010), 0);
            DataBank["TaxBracket2010"] = TextForm.SetPercent(PersBefore.GetDecimal("Bracket",  age2010), 2);

            //
            // For 2011 (for 2013 graph)
            //
            DataBank["Tax2011"]        = TextForm.SetDollar(PersBefore.GetDecimal("Tax",     age2011), 0);
            DataBank["TaxBracket2011"] = TextForm.SetPercent(PersBefore.GetDecimal("Bracket",age2011), 2);

            // The difference is taken on raw decimals before formatting: tax 5,000 at index 62
            // minus 4,200 at index 60 gives 800.
            DataBank["TaxIncrease"]    = TextForm.SetDollar(PersBefore.GetDecimal("Tax", age2011) - PersBefore.GetDecimal("Tax", age2010), 0);

            Graph    gBefore = new Graph();
            Packet   pktOpts = new Packet();
            string   tName;
            byte[]   image   = null;
            pktOpts["Graph"] = "TaxBefore";

            // The graph routine takes the age from index 0 of the options packet. The same Graph
            // object and options are reused for the second graph.
            pktOpts["Age",0] = age2010;
            BaseGraphLoad.Invoke(RPath, "RothGraph", DataBank, DataBank, DataBank, pktOpts, gBefore);
            // GetTempFileName creates an empty file; FileOut writes the graph there, then the
            // bytes are read back and the file deleted.
            tName = Path.GetTempFileName();
            gBefore.FileOut(tName);
            image = FileRead(tName);
            File.Delete(tName);
            DataBank["Graph2010"] = image;

            pktOpts["Graph"] = "TaxBefore";
            pktOpts["Age",0] = age2011;
            // This run reuses the path deleted above; if FileOut leaves no file there, FileRead
            // returns an empty array for Graph2011.
            BaseGraphLoad.Invoke(RPath, "RothGraph", DataBank, DataBank, DataBank, pktOpts, gBefore);
            gBefore.FileOut(tName);
            image = FileRead(tName);
            File.Delete(tName);
            DataBank["Graph2011"] = image;

            break;
        case "End":
            break;
        default:
            throw new Exception("Unknown action \""+Action+"\"");
        }
    }

    /// <summary>
    /// Reads a whole file into memory, returning a zero-length array when the file does not exist.
    /// The length is cast to int for the buffer size.
    /// </summary>
    private Byte[] FileRead(String fname)
    {
         Byte[] buffer = new Byte[0];

        if (File.Exists(fname))
        {
            FileStream fs   = new FileStream(fname, FileMode.Open, FileAccess.Read);

            int len = (int)fs.Length;
            buffer = new Byte[len];
            fs.Read(buffer, 0, len);
            fs.Close();
        }
        return buffer;
    }
}
}
