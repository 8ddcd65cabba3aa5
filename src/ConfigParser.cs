using System;
using System.Collections.Generic;
using System.Reflection;

namespace TimeManagerEngine
{
	/// <summary>
	/// Reads the action table (Config/config.tsv), tab-separated text:
	/// <para>The first line names the columns. Column "kind" says which table a row belongs to:
	/// "cost" (what the action takes, and "time", its length in seconds) or "give" (what it yields).
	/// Every other column is named after an ODActionResources property: "name" is the action
	/// (an ObjectsDataManager Act_Type_Raw name, e.g. act_build_mill01), "time" and the resource
	/// columns (food, wood, stone, gem, worker, fireman, wizard, humorist, robotwork, coil, ...,
	/// balmoral) are whole numbers. Columns may come in any order and may be left out; an empty
	/// cell is 0.</para>
	/// <para>Each line after the header is one row; empty lines are skipped, and "\r\n" line ends
	/// are read like "\n". An action has at most one cost row and one give row; an action with
	/// no give row gives nothing.</para>
	/// </summary>
	public static class ConfigParser
	{
		const string kindColumn = "kind";
		const string kindCost = "cost";
		const string kindGive = "give";

		public static ConfigData GetConfigData(string text)
		{
			ConfigData data = new ConfigData();
			data.costs = new ODActionResourcesData();
			data.costs.actions_resources = new List<ODActionResources>();
			data.gives = new ODActionResourcesData();
			data.gives.actions_resources = new List<ODActionResources>();

			string[] lines = text.Replace("\r", "").Split('\n');
			string[] header = lines[0].Split('\t');

			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length == 0)
				{
					continue;
				}

				string[] cells = lines[i].Split('\t');
				ODActionResources row = new ODActionResources();
				string kind = "";
				for (int c = 0; c < header.Length && c < cells.Length; c++)
				{
					string column = header[c].Trim();
					string cell = cells[c].Trim();
					if (column == kindColumn)
					{
						kind = cell;
						continue;
					}

					PropertyInfo property = typeof(ODActionResources).GetProperty(column);
					if (property.PropertyType == typeof(string))
					{
						property.SetValue(row, cell);
					}
					else
					{
						property.SetValue(row, cell.Length == 0 ? 0 : int.Parse(cell));
					}
				}

				if (kind == kindCost)
				{
					data.costs.actions_resources.Add(row);
				}
				else if (kind == kindGive)
				{
					data.gives.actions_resources.Add(row);
				}
				else
				{
					throw new FormatException("config line " + (i + 1) + ": kind must be \"" + kindCost + "\" or \"" + kindGive + "\", not \"" + kind + "\"");
				}
			}

			return data;
		}
	}
}
