<?xml version="1.0" encoding="utf-8"?>
<!-- C#: the data access class of the custom field values table of the type value (set by the
     importing file), on its procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CustomFields
{
	/// &lt;summary&gt;
	/// Data access class of the table <xsl:value-of select="$class"/>: a value per custom property
	/// (FKProperty) and row of its table (FKParent).
	/// &lt;/summary&gt;
	public class DAC<xsl:value-of select="$class"/>
	{
		private string cnnString = ConfigurationSettings.AppSettings["ConnectionString"];
		private int xFKProperty = -1;
		private int xFKParent = -1;
		private <xsl:value-of select="$type/@CSharp"/> xPropertyValue;

		public string ConnectionString { get { return cnnString; } set { cnnString = value; } }
		public int FKProperty { get { return xFKProperty; } set { xFKProperty = value; } }
		public int FKParent { get { return xFKParent; } set { xFKParent = value; } }
		public <xsl:value-of select="$type/@CSharp"/> PropertyValue { get { return xPropertyValue; } set { xPropertyValue = value; } }

		public bool Add()
		{
			return this.Run("<xsl:value-of select="$class"/>_INSERT", true) &gt; 0;
		}

		public bool Edit()
		{
			return this.Run("<xsl:value-of select="$class"/>_UPDATE", true) &gt; 0;
		}

		public bool Delete()
		{
			return this.Run("<xsl:value-of select="$class"/>_DELETE", false) &gt; 0;
		}

		/// &lt;summary&gt;
		/// Reads the value of FKProperty and FKParent; false when there is none.
		/// &lt;/summary&gt;
		public bool Read()
		{
			DataTable dt = new DataTable();
			using (SqlConnection cnn = new SqlConnection(cnnString))
			{
				new SqlDataAdapter(this.Command("<xsl:value-of select="$class"/>_SELECT", cnn, false)).Fill(dt);
			}
			if (dt.Rows.Count == 0)
			{
				return false;
			}
			xPropertyValue = Convert.<xsl:value-of select="$type/@convert"/>(dt.Rows[0]["PropertyValue"]);
			return true;
		}

		private int Run(string procedure, bool withValue)
		{
			using (SqlConnection cnn = new SqlConnection(cnnString))
			{
				cnn.Open();
				return this.Command(procedure, cnn, withValue).ExecuteNonQuery();
			}
		}

		private SqlCommand Command(string procedure, SqlConnection cnn, bool withValue)
		{
			SqlCommand cmd = new SqlCommand(procedure, cnn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@FKProperty", xFKProperty);
			cmd.Parameters.AddWithValue("@FKParent", xFKParent);
			if (withValue)
			{
				cmd.Parameters.AddWithValue("@PropertyValue", xPropertyValue);
			}
			return cmd;
		}
	}
}
</xsl:template>
</xsl:stylesheet>
