/*
 * Replays a date,price CSV through ZensaVioCore20 and prints what the core reports afterwards. The
 * core is started with the CSV's file name as the symbol. Each usable line then goes in as one
 * bar: the inputs are updated for the bar's timestamp, and then its price is added. After the last
 * bar the spectrum is analysed once, and every getter that follows reads that single result.
 * Returns 1 when there is not exactly one argument, and 0 otherwise.
 */
using System;
using System.Globalization;
using System.IO;
using BrataRen;

/// <summary>
/// Plays the trading platform's part: feeds the bars of a date,price CSV to ZensaVioCore20 in the
/// order a platform does and prints what it answers.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: BrataRen.Example <bars.csv>");
            return 1;
        }

        ZensaVioCore20 core = new ZensaVioCore20();
        // The symbol is the file name without its folder or extension, so bars.csv runs as "bars";
        // the other arguments are passed as given.
        core.StartUp("user@example.com", "example-fingerprint", Path.GetFileNameWithoutExtension(args[0]), "1", "Day", 10, 3);

        foreach (string line in File.ReadAllLines(args[0]))
        {
            string[] fields = line.Split(',');
            double price;
            // A header line such as date,price is passed over because "price" fails the
            // invariant-culture parse; lines with more or fewer than two fields are skipped too.
            if (fields.Length != 2 || !double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out price))
                continue;

            // The date is parsed only after the price has passed, and DateTime.Parse throws on a
            // date it can't read, which ends the run.
            DateTime date = DateTime.Parse(fields[0], CultureInfo.InvariantCulture);
            // UpdateInputs takes month, day, year while AddPrice takes year, month, day, so the
            // two calls order the same date differently.
            core.UpdateInputs(0, date.Month, date.Day, date.Year, date.Hour, date.Minute, date.Second);
            core.AddPrice(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, price);
        }
        core.AnalyzeSpectrum();

        Console.Write(core.DisplayInputs());
        Console.WriteLine("Licence valid: " + core.IsLicenseValid());
        Console.WriteLine("Licence note: " + core.GetLicenseNote());
        Console.WriteLine("Points loaded: " + core.GetNumDataPointsLoaded());
        Console.WriteLine("Cycle value: " + core.GetCycleValue());
        Console.WriteLine("Forecast direction: " + core.GetForecastCycleDirection());
        Console.WriteLine("Turning points: " + core.GetTurningPointLength());
        // The count is read again on each pass; it can't change here because no bars are added
        // after AnalyzeSpectrum.
        for (int i = 0; i < core.GetTurningPointLength(); i++)
            Console.WriteLine("  bar " + core.GetTurningPointBar(i) + ", direction " + core.GetTurningPointDirection(i) + ", value " + core.GetTurningPointValueDouble(i));
        return 0;
    }
}
