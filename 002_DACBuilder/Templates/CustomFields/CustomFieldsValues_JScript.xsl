<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET: the data access class of the custom field values table of the type value (set
     by the importing file), on its procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">import System;
import System.Configuration;
import System.Data;
import System.Data.SqlClient;

package CustomFields
{
	// Data access class of the table <xsl:value-of select="$class"/>: a value per custom property
	// (FKProperty) and row of its table (FKParent).
	public class DAC<xsl:value-of select="$class"/>
	{
		public var ConnectionString : String = ConfigurationSettings.AppSettings["ConnectionString"];
		public var FKProperty : int = -1;
		public var FKParent : int = -1;
		public var PropertyValue : <xsl:value-of select="$type/@JScript"/>;

		public function Add() : boolean
		{
			return Run("<xsl:value-of select="$class"/>_INSERT", true) &gt; 0;
		}

		public function Edit() : boolean
		{
			return Run("<xsl:value-of select="$class"/>_UPDATE", true) &gt; 0;
		}

		public function Delete() : boolean
		{
			return Run("<xsl:value-of select="$class"/>_DELETE", false) &gt; 0;
		}

		// Reads the value of FKProperty and FKParent; false when there is none.
		public function Read() : boolean
		{
			var dt : DataTable = new DataTable();
			var cnn : SqlConnection = new SqlConnection(ConnectionString);
			try
			{
				new SqlDataAdapter(Command("<xsl:value-of select="$class"/>_SELECT", cnn, false)).Fill(dt);
			}
			finally
			{
				cnn.Close();
			}
			if (dt.Rows.Count == 0)
			{
				return false;
			}
			PropertyValue = Convert.<xsl:value-of select="$type/@convert"/>(dt.Rows[0]["PropertyValue"]);
			return true;
		}

		private function Run(procedure : String, withValue : boolean) : int
		{
			var cnn : SqlConnection = new SqlConnection(ConnectionString);
			cnn.Open();
			try
			{
				return Command(procedure, cnn, withValue).ExecuteNonQuery();
			}
			finally
			{
				cnn.Close();
			}
		}

		private function Command(procedure : String, cnn : SqlConnection, withValue : boolean) : SqlCommand
		{
			var cmd : SqlCommand = new SqlCommand(procedure, cnn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.AddWithValue("@FKProperty", FKProperty);
			cmd.Parameters.AddWithValue("@FKParent", FKParent);
			if (withValue)
			{
				cmd.Parameters.AddWithValue("@PropertyValue", PropertyValue);
			}
			return cmd;
		}
	}
}
</xsl:template>
</xsl:stylesheet>
