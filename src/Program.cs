/*
 * Runs a Cg_StockCostCompList as the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace ZENLEREX.Client.Cg
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Cg_StockCostCompList());
		}
	}
}
