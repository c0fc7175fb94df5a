// Stand-in for the application server, which can't be had: it answers a query operation code and
// its condition (a name=value list) with a DataSet, computed from its own data file Receipts.txt,
// purchase receipt lines: date,stock code,stock name,supplier code,supplier name,quantity,amount.
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace ZENLEREX.Server
{
	public static class ApplicationServer
	{
		public static DataSet Query(string operationCode, string condition)
		{
			if (operationCode != "Cg_StockCostComp_Query")
				throw new ArgumentException("未知的查询操作: " + operationCode);
			var values = condition.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToDictionary(pair => pair.Split('=')[0], pair => pair.Split('=')[1]);
			DateTime begin = DateTime.Parse(values["BeginDate"]), end = DateTime.Parse(values["EndDate"]);
			bool perSupplier = values["StatQuomodo"] == "0";
			DataTable table = new DataTable("ReturnTable");
			foreach (string name in "StockCode StockName SupplierCode SupplierName".Split(' '))
				table.Columns.Add(name);
			foreach (string name in "Quantity Amount AvgCost MinCost MaxCost".Split(' '))
				table.Columns.Add(name, typeof(decimal));
			var groups = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Receipts.txt"))
				.Select(line => line.Split(','))
				.Where(line => DateTime.Parse(line[0]) >= begin && DateTime.Parse(line[0]) <= end)
				.GroupBy(line => line[1] + (perSupplier ? "," + line[3] : ""));
			foreach (var lines in groups)
			{
				string[] first = lines.First();
				decimal quantity = lines.Sum(line => decimal.Parse(line[5])), amount = lines.Sum(line => decimal.Parse(line[6]));
				var unitCosts = lines.Select(line => Math.Round(decimal.Parse(line[6]) / decimal.Parse(line[5]), 2));
				table.Rows.Add(first[1], first[2], perSupplier ? first[3] : null, perSupplier ? first[4] : null,
					quantity, amount, Math.Round(amount / quantity, 2), unitCosts.Min(), unitCosts.Max());
			}
			DataSet answer = new DataSet();
			answer.Tables.Add(table);
			return answer;
		}
	}
}
