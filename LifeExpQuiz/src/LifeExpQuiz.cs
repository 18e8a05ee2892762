using System;
using System.Collections;
using System.Globalization;
using Library;

namespace LifeExpQuiz
{
/// <summary>
/// Data for the LifeExpQuiz presentation: the expected age at death of a person of the bank's
/// ClientAge and ClientSex (0 male, 1 female), from the period life table in LifeExpQuiz.NETRes.
/// </summary>
public class LifeExpQuiz : Library.External
{
    public LifeExpQuiz()
    {
        Library.AssemblyInfo AIExt = new Library.AssemblyInfo();
        this.VNum = AIExt.Version.ToString();
        this.Comment = AIExt.Description;
        this.RPath = AIExt.RPath;
    }

    public override void DoModule(Library.Packet DataBank, string Action)
    {
        switch (Action)
        {
        case "Setup":
            int age = Math.Max(0, DataBank.GetInt32("ClientAge"));
            int sex = (DataBank.GetInt32("ClientSex") == 0) ? 0 : 1;
            double years = Expect(LoadTable(sex), age);
            DataBank["LifeExpSex"]     = (sex == 0) ? "man" : "woman";
            DataBank["LifeExpYears"]   = TextForm.SetReal((decimal)years, 1);
            DataBank["LifeExpCalcAge"] = (int)Math.Round(age + years);
            break;
        case "End":
            break;
        default:
            throw new Exception("Unknown action \""+Action+"\"");
        }
    }

    /// <summary>
    /// The column of one sex: q[age], the probability of dying before the next birthday.
    /// </summary>
    private double[] LoadTable(int sex)
    {
        ResLoad rload = new ResLoad();
        string text = rload.LoadString(RPath + "LifeExpQuiz.NETRes|LifeTable.txt");
        ArrayList q = new ArrayList();
        foreach (string line in text.Split('\n'))
        {
            string row = line.Trim();
            if ((row.Length == 0) || row.StartsWith("#"))
                continue;
            string[] cell = row.Split('\t');
            q.Add(double.Parse(cell[1 + sex], CultureInfo.InvariantCulture));
        }
        return (double[])q.ToArray(typeof(double));
    }

    /// <summary>
    /// Remaining years of life at age: the years lived by the survivors of each later birthday,
    /// plus half a year for the year of death. Past the table its last rate holds.
    /// </summary>
    private static double Expect(double[] q, int age)
    {
        double alive = 1.0;
        double years = 0.5;
        for (int a = age; (a < 200) && (alive > 1e-9); a++)
        {
            alive *= 1.0 - q[Math.Min(a, q.Length - 1)];
            years += alive;
        }
        return years;
    }
}
}
