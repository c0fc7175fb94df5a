/*
 * Drives a Cg_StockCostCompList through its real message loop under xUnit. Run feeds steps to the
 * UI thread one timer tick at a time. The helpers find controls by type or name, press toolbar
 * buttons and keys through non-public WinForms methods, and read grid rows back as text. The facts
 * cover the opening dialog, closing, help, grouping, validation, defaults, refresh, loading
 * without the dialog and the chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using ZedGraph;
using ZENLEREX.Client.Cg;
using ZENLEREX.Win.UserControl;

public class ListTests
{
	/// <summary>
	/// These flags select the non-public instance members that are invoked by reflection below.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

	// Runs the list as Main does. Each step is posted on a timer tick, so that the timer goes on
	// ticking inside a dialog that a step opens, and the next step runs there; then each tick
	// closes the newest open form.
	static void Run(Cg_StockCostCompList list, params Action[] steps)
	{
		// An exception from a step is captured here and rethrown with its stack trace after the
		// loop ends, so xUnit reports it.
		ExceptionDispatchInfo failure = null;
		Queue<Action> queue = new Queue<Action>(steps);
		// A Forms timer ticks on the UI thread and keeps ticking inside a modal dialog's nested
		// loop.
		Timer timer = new Timer { Interval = 200 };
		timer.Tick += (sender, e) =>
		{
			if (queue.Count > 0)
			{
				Action step = queue.Dequeue();
				// BeginInvoke returns at once, so a step that opens a modal dialog does not block
				// the tick handler, and the next tick can drive that dialog.
				list.BeginInvoke((MethodInvoker)(() =>
				{
					// A failure empties the queue, so later ticks only close forms until
					// Application.Run returns.
					try { step(); }
					catch (Exception ex) { failure = ExceptionDispatchInfo.Capture(ex); queue.Clear(); }
				}));
				return;
			}
			// With no steps left, each tick closes the newest form, for example a dialog first and
			// then the list, which ends Application.Run.
			Application.OpenForms[Application.OpenForms.Count - 1].Close();
		};
		timer.Start();
		Application.Run(list);
		// The timer is disposed so it cannot tick into a later test's loop.
		timer.Dispose();
		if (failure != null) failure.Throw();
	}

	static T Open<T>() where T : Form
	{
		// This gives null when no such form is open and throws when more than one is.
		return Application.OpenForms.OfType<T>().SingleOrDefault();
	}

	static GridQuery Grid(Form list)
	{
		return list.Controls.OfType<GridQuery>().Single();
	}

	static void Click(Form list, string text)
	{
		ToolBar bar = list.Controls.OfType<ToolBar>().Single();
		ToolBarButton button = bar.Buttons.Cast<ToolBarButton>().Single(b => b.Text == text);
		// OnButtonClick is protected, so reflection raises ButtonClick as a real click would.
		typeof(ToolBar).GetMethod("OnButtonClick", Hidden).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
	}

	static void Press(Form list, Keys key)
	{
		// 0x100 is WM_KEYDOWN. ProcessKeyMessage offers the key to the form's key preview first,
		// which is how F1 and Escape reach the list.
		Message message = Message.Create(Grid(list).Handle, 0x100, (IntPtr)key, IntPtr.Zero);
		typeof(Control).GetMethod("ProcessKeyMessage", Hidden).Invoke(Grid(list), new object[] { message });
	}

	// Closes the open message box and answers its text, or null when none is open.
	static string CloseMessage()
	{
		// The message box form is matched by type name and its text is read from a private field,
		// because neither is public.
		Form box = Application.OpenForms.Cast<Form>().SingleOrDefault(form => form.GetType().Name == "MessageBoxForm");
		if (box == null) return null;
		box.Close();
		return (string)box.GetType().GetField("msgbox_text", Hidden).GetValue(box);
	}

	static void Input(string name, string text)
	{
		// Setting Text on a GroupRadioButton checks the item with that value.
		Open<Cg_StockCostCompQc>().FindControl(name).Text = text;
	}

	static void ClickDialogButton(string name)
	{
		((Button)Open<Cg_StockCostCompQc>().Controls.Find(name, true)[0]).PerformClick();
	}

	static Action Query(string begin, string end, string statQuomodo)
	{
		return () => { Input("BeginDate", begin); Input("EndDate", end); Input("StatQuomodo", statQuomodo); ClickDialogButton("OkButton"); };
	}

	static string[] Rows(Form list)
	{
		GridQuery grid = Grid(list);
		// The count excludes the fixed row. Each row becomes its visible cells joined by spaces in
		// column order.
		return Enumerable.Range(0, grid.Rows.Count - grid.Rows.Fixed)
			.Select(r => string.Join(" ", grid.Cols.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => grid[c.Index, r].Value))).ToArray();
	}

	[Fact]
	public void StartOpensTheDialogAndRefreshBeforeAnyQueryDoesNothing()
	{
		Cg_StockCostCompList list = new Cg_StockCostCompList();
		// The first step runs inside the modal start-up dialog and closes it. The second step
		// expects refresh with no condition to leave the grid empty.
		Run(list,
			() => { Assert.Equal(FormWindowState.Maximized, list.WindowState); Open<Cg_StockCostCompQc>().Close(); },
			() => { Assert.Null(list.QueryCondition); Click(list, "刷新"); Assert.Empty(Rows(list)); });
	}

	[Fact]
	public void ExitAndEscapeCloseTheList()
	{
		foreach (Action<Form> close in new Action<Form>[] { list => Click(list, "退出"), list => Press(list, Keys.Escape) })
		{
			Cg_StockCostCompList list = new Cg_StockCostCompList();
			Run(list, () => Open<Cg_StockCostCompQc>().Close(), () => { close(list); Assert.True(list.IsDisposed); });
		}
	}

	[Fact]
	public void F1ShowsTheHelp()
	{
		Cg_StockCostCompList list = new Cg_StockCostCompList();
		string help = null;
		// F1 opens a modal message box, so the third step runs inside it and reads its text while
		// closing it.
		Run(list, () => Open<Cg_StockCostCompQc>().Close(), () => Press(list, Keys.F1), () => help = CloseMessage());
		Assert.Contains("帮助  系统帮助信息(F1)", help);
	}

	[Fact]
	public void QueryListsPerSupplierOrPerStockItem()
	{
		Cg_StockCostCompList list = new Cg_StockCostCompList();
		Run(list, Query("2026-01-01", "2026-03-31", "0"),
			() =>
			{
				// Per supplier, quantity 180 and amount 764 give an AvgCost of 764/180 = 4.244,
				// rounded to 4.24. Min and max come from per-line unit costs.
				Assert.Equal(new[] { "A001 螺纹钢 S01 华东钢材 180 764 4.24 4.2 4.3", "A001 螺纹钢 S02 北方钢铁 50 225 4.5 4.5 4.5" }, Rows(list));
				Assert.Contains("2026-03-31", list.Controls.OfType<System.Windows.Forms.Label>().Single().Text);
				// 查询 reopens the dialog, and the next queued step refills it with StatQuomodo 1,
				// which groups per stock item only: 989/230 = 4.3.
				Click(list, "查询");
			},
			Query("2026-01-01", "2026-03-31", "1"),
			() => Assert.Equal(new[] { "A001 螺纹钢 230 989 4.3 4.2 4.5" }, Rows(list)));
	}

	[Fact]
	public void OkWithAnEmptyOrBadDateKeepsTheDialogOpen()
	{
		List<string> messages = new List<string>();
		Run(new Cg_StockCostCompList(),
			() => { Input("BeginDate", ""); ClickDialogButton("OkButton"); },
			() => messages.Add(CloseMessage()),
			() => { Input("BeginDate", "2026-13-45"); ClickDialogButton("OkButton"); },
			() => messages.Add(CloseMessage()),
			() => Assert.Null(Open<Cg_StockCostCompQc>().QueryCondition));
		// An empty and an unparseable BeginDate both give the same message naming the field
		// caption, and the dialog stays open with QueryCondition null.
		Assert.Equal(new[] { "请正确输入起始日期", "请正确输入起始日期" }, messages);
	}

	[Fact]
	public void DefaultRestoresTheInputs()
	{
		Run(new Cg_StockCostCompList(), () =>
		{
			Input("EndDate", "");
			Input("StatQuomodo", "1");
			ClickDialogButton("DefaultButton");
			// The Default button is expected to restore both the textbox and the radio group to
			// their style defaults.
			Assert.Equal("2026-12-31", Open<Cg_StockCostCompQc>().FindControl("EndDate").Text);
			Assert.Equal("0", ((GroupRadioButton)Open<Cg_StockCostCompQc>().FindControl("StatQuomodo")).value);
		});
	}

	[Fact]
	public void RefreshRerunsTheStoredCondition()
	{
		Cg_StockCostCompList list = new Cg_StockCostCompList();
		// 刷新 reruns whatever QueryCondition holds without the dialog, so a narrower condition
		// leaves one stock.
		Run(list, Query("2026-01-01", "2026-12-31", "1"),
			() => { Assert.Equal(3, Rows(list).Length); list.QueryCondition = "BeginDate=2026-07-01;EndDate=2026-12-31;StatQuomodo=1;"; Click(list, "刷新"); },
			() => Assert.Equal(new[] { "C003 水泥 600 1530 2.55 2.5 2.6" }, Rows(list)));
	}

	[Fact]
	public void ShowFormQueryQueriesOnLoadWithoutTheDialog()
	{
		// A preset condition together with ShowFormQuery should query at load with no dialog
		// opened.
		Cg_StockCostCompList list = new Cg_StockCostCompList { QueryCondition = "BeginDate=2026-04-01;EndDate=2026-06-30;StatQuomodo=0;", ShowFormQuery = true };
		Run(list, () =>
		{
			Assert.Null(Open<Cg_StockCostCompQc>());
			Assert.Equal(new[] { "B002 铜线 S03 南方电缆 300 2580 8.6 8.5 8.8", "B002 铜线 S04 恒通线材 150 1230 8.2 8.2 8.2" }, Rows(list));
		});
	}

	[Fact]
	public void GraphChartsTheSelectedRowAndNothingOnAnEmptyGrid()
	{
		Cg_StockCostCompList list = new Cg_StockCostCompList();
		// Cell row 1 selects the second data row. Its stock-name cell names the series, and its
		// five numeric columns become the bars.
		Run(list, Query("2026-01-01", "2026-03-31", "0"),
			() => { Grid(list).CurrentCell = Grid(list)[0, 1]; Click(list, "图形"); },
			() =>
			{
				Form chart = Application.OpenForms.Cast<Form>().Single(form => form.Text == "采购成本对比分析");
				CurveItem bars = chart.Controls.OfType<ZedGraphControl>().Single().GraphPane.CurveList.Single();
				Assert.Equal("螺纹钢", bars.Label.Text);
				Assert.Equal(new double[] { 50, 225, 4.5, 4.5, 4.5 }, Enumerable.Range(0, bars.Points.Count).Select(i => bars.Points[i].Y));
				chart.Close();
				// The next query range matches no receipts, so 图形 on the empty grid must open
				// nothing and leave only the list.
				Click(list, "查询");
			},
			Query("2025-01-01", "2025-12-31", "0"),
			() => { Click(list, "图形"); Assert.Single(Application.OpenForms); });
	}
}
