// Stand-in: a small working replacement of the DataGridCustomColumns library, which no package
// registry serves. It holds only the members DACBuilder uses.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DataGridCustomColumns
{
	public static class UiUtils
	{
		/// <summary>
		/// In every table style of the grid, the column style mapped to valueMember is replaced, at
		/// the same place, by a combo column that shows table's displayMember for the cell value
		/// and stores the valueMember of the item picked. Header text and width are kept.
		/// </summary>
		public static void ReplaceTypeWithCombo(DataGrid grid, DataTable table, string displayMember, string valueMember)
		{
			foreach (DataGridTableStyle tableStyle in grid.TableStyles)
			{
				DataGridColumnStyle[] columns = new DataGridColumnStyle[tableStyle.GridColumnStyles.Count];
				bool found = false;
				for (int i = 0; i < columns.Length; i++)
				{
					DataGridColumnStyle column = tableStyle.GridColumnStyles[i];
					if (column.MappingName == valueMember)
					{
						DataGridComboBoxColumn combo = new DataGridComboBoxColumn(grid, table, displayMember, valueMember);
						combo.MappingName = column.MappingName;
						combo.HeaderText = column.HeaderText;
						combo.Width = column.Width;
						combo.NullText = column.NullText;
						combo.ReadOnly = column.ReadOnly;
						column = combo;
						found = true;
					}
					columns[i] = column;
				}
				if (found)
				{
					tableStyle.GridColumnStyles.Clear();
					tableStyle.GridColumnStyles.AddRange(columns);
				}
			}
		}
	}

	/// <summary>
	/// A DataGrid column whose cells show the display text of their value and are edited with a
	/// drop-down list of the lookup table.
	/// </summary>
	internal class DataGridComboBoxColumn : DataGridColumnStyle
	{
		private ComboBox combo;
		private DataTable table;
		private string displayMember;
		private string valueMember;
		private bool editing = false;

		public DataGridComboBoxColumn(DataGrid grid, DataTable table, string displayMember, string valueMember)
		{
			this.table = table;
			this.displayMember = displayMember;
			this.valueMember = valueMember;
			this.combo = new ComboBox();
			this.combo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.combo.Visible = false;
			grid.Controls.Add(this.combo);
			this.combo.DataSource = table;
			this.combo.DisplayMember = displayMember;
			this.combo.ValueMember = valueMember;
			this.combo.SelectionChangeCommitted += new EventHandler(this.combo_SelectionChangeCommitted);
		}

		/// <summary>
		/// The display text of the lookup row whose value equals value, or the value itself when
		/// no row matches. Values compare by their text, so Int32 and Int64 keys match.
		/// </summary>
		private string DisplayText(object value)
		{
			if (value == null || value == DBNull.Value)
				return this.NullText;
			string key = Convert.ToString(value);
			foreach (DataRow row in this.table.Rows)
			{
				if (Convert.ToString(row[this.valueMember]) == key)
					return Convert.ToString(row[this.displayMember]);
			}
			return key;
		}

		private void HideCombo()
		{
			this.editing = false;
			if (this.combo.Visible)
				this.combo.Visible = false;
		}

		private void combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ColumnStartedEditing(this.combo);
		}

		protected override void Abort(int rowNum)
		{
			this.HideCombo();
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (this.editing)
			{
				object value = this.combo.SelectedValue;
				if (value != null && Convert.ToString(value) != Convert.ToString(this.GetColumnValueAtRow(dataSource, rowNum)))
				{
					this.SetColumnValueAtRow(dataSource, rowNum, value);
					// Mono's grid keeps a row added in its new-row line only after a text column
					// changed it, so a value picked there is committed to the table here.
					DataRowView view = dataSource.List[rowNum] as DataRowView;
					if (view != null && view.IsNew)
						dataSource.EndCurrentEdit();
				}
				this.HideCombo();
			}
			return true;
		}

		protected override void ConcedeFocus()
		{
			this.HideCombo();
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			if (readOnly || this.ReadOnly || !cellIsVisible)
				return;
			string key = Convert.ToString(this.GetColumnValueAtRow(source, rowNum));
			this.combo.SelectedIndex = -1;
			for (int i = 0; i < this.table.Rows.Count; i++)
			{
				if (Convert.ToString(this.table.Rows[i][this.valueMember]) == key)
					this.combo.SelectedIndex = i;
			}
			this.combo.Bounds = bounds;
			this.combo.Visible = true;
			this.combo.BringToFront();
			this.combo.Focus();
			this.editing = true;
		}

		protected override int GetMinimumHeight()
		{
			return this.combo.PreferredHeight;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return this.combo.PreferredHeight;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			Size size = Size.Ceiling(g.MeasureString(this.DisplayText(value), this.combo.Font));
			return new Size(size.Width + SystemInformation.VerticalScrollBarWidth, this.combo.PreferredHeight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			this.Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			this.Paint(g, bounds, source, rowNum, SystemBrushes.Window, SystemBrushes.WindowText, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			StringFormat format = new StringFormat();
			if (alignToRight)
				format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags |= StringFormatFlags.NoWrap;
			Font font = this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null ? this.DataGridTableStyle.DataGrid.Font : this.combo.Font;
			g.DrawString(this.DisplayText(this.GetColumnValueAtRow(source, rowNum)), font, foreBrush, bounds, format);
			format.Dispose();
		}
	}
}
