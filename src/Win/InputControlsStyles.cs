using System;
using System.IO;
using System.Linq;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 输入控件样式: InputControlsStyles.txt, one control a line: style code|name|caption|type|required|default|items.
	/// </summary>
	internal static class InputControlsStyles
	{
		internal static string[][] Read(string stylesCode)
		{
			return File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.txt"))
				.Select(line => line.Split('|')).Where(style => style[0] == stylesCode).ToArray();
		}
	}
}
