/*
 * Dialog that lists the custom properties of one database table in a grid and writes grid changes
 * back through the custom-fields data access objects. The constructor stores the table name and
 * connection string and then runs ReadFields. ReadFields loads the property rows and the type list
 * and hooks row events on dtProperties. While the grid is edited, RowDeleting records the keys of
 * deleted rows in IDs. btnSave_Click first makes sure the table and its key column are registered.
 * It then adds or edits each changed row and deletes the recorded keys. The three DAC objects
 * created in ReadFields carry state from one step to the next.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Framework.DACCreator;
using DACBuilder.CustomFields;
using DataGridCustomColumns;

namespace DACBuilder
{
	public class frmCustomFieldsManagement : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.DataGrid CustomFieldsGrid;
		private string tableName = string.Empty;
		private string ConnectionString;
		// Empty until ReadFields loads it, and stays so if loading fails.
		private System.Data.DataTable dtProperties = new DataTable();
		/// <summary>
		/// Keys of rows deleted in the grid, stored in deletion order. The array is sized to the
		/// row count loaded by ReadFields. Slots that are never filled stay 0, and Save skips them.
		/// </summary>
		private int [] IDs;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private DACCustomFieldsTable tblCFT;
		private DACCustomFieldsProperty tblCFP;
		private DACCustomFieldsTableColumn tblCFTC;
		/// <summary>
		/// Next free slot in IDs. RowDeleting advances it only when a key is stored.
		/// </summary>
		private int Counter = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCustomFieldsManagement(string tableName, string ConnectionString)
		{
			InitializeComponent();
			
			this.tableName = tableName;
			this.ConnectionString = ConnectionString;
			this.Text = this.Text + " for table " + this.tableName;
			ReadFields();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CustomFieldsGrid = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.CustomFieldsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// CustomFieldsGrid
			// 
			this.CustomFieldsGrid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.CustomFieldsGrid.BackgroundColor = System.Drawing.Color.LightGray;
			this.CustomFieldsGrid.DataMember = "";
			this.CustomFieldsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.CustomFieldsGrid.Location = new System.Drawing.Point(8, 16);
			this.CustomFieldsGrid.Name = "CustomFieldsGrid";
			this.CustomFieldsGrid.Size = new System.Drawing.Size(448, 160);
			this.CustomFieldsGrid.TabIndex = 0;
			this.CustomFieldsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										 this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.CustomFieldsGrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												   this.dataGridTextBoxColumn1,
																												   this.dataGridTextBoxColumn2});
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "";
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "Name";
			this.dataGridTextBoxColumn1.MappingName = "PropertyName";
			this.dataGridTextBoxColumn1.Width = 75;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "Type";
			this.dataGridTextBoxColumn2.MappingName = "TypeID";
			this.dataGridTextBoxColumn2.Width = 75;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(296, 200);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(384, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmCustomFieldsManagement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 238);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.CustomFieldsGrid);
			this.Name = "frmCustomFieldsManagement";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Custom Fields Management";
			((System.ComponentModel.ISupportInitialize)(this.CustomFieldsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ReadFields()
		{
			tblCFT = new DACCustomFieldsTable();
			tblCFT.ConnectionString = ConnectionString;
			tblCFTC = new DACCustomFieldsTableColumn();
			tblCFTC.ConnectionString = ConnectionString;
			tblCFP = new DACCustomFieldsProperty();
			tblCFP.ConnectionString = ConnectionString;

			tblCFT.TableName = tableName;

			// The aliases match the MappingName of the grid columns, PropertyName and TypeID.
			// PropertyID is kept for the edit and delete steps.
			string CustomFieldsSelect = @"SELECT PKProperty as PropertyID, PropertyName AS PropertyName, FKPropertyType AS TypeID " + 
				"FROM dbo.CustomFieldsProperty INNER JOIN dbo.CustomFieldsTableColumn ON " + 
				"dbo.CustomFieldsProperty.FKColumn = dbo.CustomFieldsTableColumn.PKColumn INNER JOIN " +
				"dbo.CustomFieldsType ON dbo.CustomFieldsType.PKType = dbo.CustomFieldsProperty.FKPropertyType INNER JOIN " +
				"dbo.CustomFieldsTable ON dbo.CustomFieldsTable.PKTable = dbo.CustomFieldsTableColumn.FKTable WHERE " +
				"dbo.CustomFieldsTable.TableName = @TableName" ;

			SqlConnection Connection = new SqlConnection(ConnectionString);
			
			SqlCommand ReadCustomFieldsCommand = new SqlCommand(CustomFieldsSelect, Connection);
			// A null table name is sent as an empty string, so the query finds no rows.
			ReadCustomFieldsCommand.Parameters.Add("@TableName", SqlDbType.NVarChar, 255).Value = tableName == null ? string.Empty : tableName;

			try
			{
				DataTable dtCustomFieldsTypes = new DataTable();
				SqlDataAdapter CustomFieldsDataAdapter = new SqlDataAdapter("SELECT PKType AS TypeID, TypeName FROM CustomFieldsType", ConnectionString);
				CustomFieldsDataAdapter.Fill(dtCustomFieldsTypes);

				// The type list goes to the grid first, with TypeName as display text and TypeID
				// as value.
				DataGridCustomColumns.UiUtils.ReplaceTypeWithCombo(CustomFieldsGrid, dtCustomFieldsTypes, "TypeName", "TypeID");

				dtProperties = new DataTable();
				CustomFieldsDataAdapter = new SqlDataAdapter(ReadCustomFieldsCommand);
				CustomFieldsDataAdapter.Fill(dtProperties);

				// The handlers are attached after Fill, so rows added during loading do not reach
				// them.
				dtProperties.RowDeleting += new DataRowChangeEventHandler(dtProperties_RowDeleting);
				dtProperties.RowChanged += new DataRowChangeEventHandler(dtProperties_RowChanged);
				dtProperties.RowDeleted += new DataRowChangeEventHandler(dtProperties_RowDeleted);
				CustomFieldsGrid.DataSource = dtProperties;
				DataColumn dc = dtProperties.Columns["TypeID"];
				// New grid rows start with the String type's numeric value.
				dc.DefaultValue = (int)CustomFieldsType.String;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				Connection.Close();
			}
			// If loading threw, dtProperties has no rows and IDs is empty, so RowDeleting cannot
			// store a key.
			IDs = new int[dtProperties.Rows.Count];
		}
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If the table is not registered, a table record is added and read back to obtain
				// PKTable. A column record is then created under it, and its PKColumn becomes the
				// property's FKColumn.
				if (!tblCFT.ReadByTableName())
				{
					tblCFT.Add();
					tblCFT.Read();

					tblCFTC.FKTable = tblCFT.PKTable;
					tblCFTC.Add();
					tblCFTC.Read();
					
					tblCFP.FKColumn = tblCFTC.PKColumn;
				}

				SqlConnection Connection = new SqlConnection(ConnectionString);
				string PKColumnName = string.Empty;
				SqlCommand sc = new SqlCommand("GetPrimaryKeyColumnName", Connection); 
				sc.CommandType = CommandType.StoredProcedure;
				Connection.Open();
				try
				{
					SqlParameter paramTableName = new SqlParameter("@TableName", SqlDbType.NVarChar, 255);
					paramTableName.Value = tableName;
					sc.Parameters.Add(paramTableName);

					SqlDataReader scr = sc.ExecuteReader();
					// Only the first column of the first result row is used as the key column
					// name.
					scr.Read();
					PKColumnName = scr.GetString(0);
					tblCFTC.FKTable = tblCFT.PKTable;
					// If no column record exists for the table, one is created for the key column
					// with the Integer type and read back to obtain PKColumn.
					if (!tblCFTC.ReadByFKTable())
					{
						tblCFTC.ColumnName = PKColumnName;
						tblCFTC.TypeId = (int)CustomFieldsType.Integer;
						tblCFTC.TypeIdColumnName = CustomFieldsType.Integer.ToString();
						tblCFTC.Add();
						tblCFTC.Read();
					}
					else if (tblCFTC.ColumnName.Length == 0)
					{
						// The record added above for a table that was not registered yet gets the
						// name and type of the key column here.
						tblCFTC.ColumnName = PKColumnName;
						tblCFTC.TypeId = (int)CustomFieldsType.Integer;
						tblCFTC.TypeIdColumnName = CustomFieldsType.Integer.ToString();
						tblCFTC.Edit();
					}
					else
					{
						// An existing record that has a name is just read, so its PKColumn is
						// current.
						tblCFTC.Read();
					}
					scr.Close();
				}
				finally
				{
					// Closing the connection also closes the reader if an error left it open.
					Connection.Close();
				}

				if (dtProperties.Rows.Count > 0 ) 
				{
					for (int counter = 0; counter < dtProperties.Rows.Count; counter++)
					{
						DataRow dr = dtProperties.Rows[counter];
						// Fields of deleted rows cannot be read, so those rows are skipped here
						// and handled through IDs.
						if (dr.RowState == DataRowState.Deleted) continue;
						if (!REChecker.IsIdentifier(dr["PropertyName"].ToString()))
						{
							System.Windows.Forms.MessageBox.Show("Insert a valid Property Name! Only letters and digits are accepted!");
							CustomFieldsGrid.CurrentRowIndex = counter;
							// Returning here skips the Close call below, so the form stays open on
							// the invalid row. Rows saved before it have already been written.
							return;
						}		
						if (dr.RowState == DataRowState.Added || dr.RowState == DataRowState.Modified) 
						{
							switch (dr.RowState)
							{
								case DataRowState.Added:
									tblCFP = new DACCustomFieldsProperty();
									tblCFP.ConnectionString = ConnectionString;
									tblCFP.FKColumn = tblCFTC.PKColumn;
									// -1 is passed for PKProperty and FKPropertyList on new
									// records.
									tblCFP.PKProperty = -1;
									// TypeID holds the numeric type value, for example "2".
									// Enum.Parse accepts this numeric string, and the cast gives
									// back 2.
									tblCFP.FKPropertyType = (int) Enum.Parse(typeof(CustomFieldsType), dr["TypeID"].ToString());
									tblCFP.DefaultValue = string.Empty;
									tblCFP.PropertyName = dr["PropertyName"].ToString();
									tblCFP.FKPropertyList = -1;
									tblCFP.Add();
									break;
								case DataRowState.Modified:
									tblCFP = new DACCustomFieldsProperty();
									tblCFP.ConnectionString = ConnectionString;
									tblCFP.FKColumn = tblCFTC.PKColumn;
									// Edits address the record through the PropertyID read in
									// ReadFields.
									tblCFP.PKProperty = int.Parse(dr["PropertyID"].ToString());
									tblCFP.FKPropertyType = (int) Enum.Parse(typeof(CustomFieldsType), dr["TypeID"].ToString());
									tblCFP.DefaultValue = string.Empty;
									tblCFP.PropertyName = dr["PropertyName"].ToString();
									tblCFP.FKPropertyList = -1;
									tblCFP.Edit();
									break;
							}		
							// A saved row is not written again when Save is clicked after an invalid name.
							dr.AcceptChanges();
						}
					}
				}
				for (int counter = 0; counter < IDs.Length; counter++ )
				{
					if (IDs[counter] > 0)
					{
						// Deletes reuse the last tblCFP instance, changing only PKProperty.
						tblCFP.PKProperty = IDs[counter];
						tblCFP.Delete();
					}
				}
			}
			catch (Exception ex)
			{
				// After any error the message is shown, and the form still closes.
				MessageBox.Show(ex.Message);
			}
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void dtProperties_RowDeleting(object sender, System.Data.DataRowChangeEventArgs e)
		{
			try
			{
				// Rows added in the grid have no PropertyID yet, so parsing fails. The exception
				// is swallowed and Counter stays the same.
				IDs[Counter] = int.Parse(e.Row["PropertyID"].ToString());
				Counter++;
			}
			catch
			{}
		}

		private void dtProperties_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}

		private void dtProperties_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
		{
		}
	}
}
