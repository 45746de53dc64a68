// Stand-in for the stock price web service class Service, which can't be reached from here:
// GetStockPrice answers from stock-prices.txt, shipped beside the assembly.
using System;
using System.Globalization;
using System.IO;

public class Service
{
    public decimal GetStockPrice(string symbol)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "stock-prices.txt")))
        {
            string[] fields = line.Split(' ');
            if (fields[0] == symbol)
                return decimal.Parse(fields[1], CultureInfo.InvariantCulture);
        }
        throw new ArgumentException("Unknown stock symbol: " + symbol);
    }
}
