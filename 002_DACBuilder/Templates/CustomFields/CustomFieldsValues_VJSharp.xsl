<?xml version="1.0" encoding="utf-8"?>
<!-- J#: the data access class of the custom field values table of the type value (set by the
     importing file), on its procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">package CustomFields;

import System.*;
import System.Configuration.*;
import System.Data.*;
import System.Data.SqlClient.*;

/**
 * Data access class of the table <xsl:value-of select="$class"/>: a value per custom property
 * (FKProperty) and row of its table (FKParent).
 */
public class DAC<xsl:value-of select="$class"/>
{
	public String ConnectionString = ConfigurationSettings.get_AppSettings().get_Item("ConnectionString");
	public int FKProperty = -1;
	public int FKParent = -1;
	public <xsl:value-of select="$type/@VJSharp"/> PropertyValue;

	public boolean Add()
	{
		return Run("<xsl:value-of select="$class"/>_INSERT", true) &gt; 0;
	}

	public boolean Edit()
	{
		return Run("<xsl:value-of select="$class"/>_UPDATE", true) &gt; 0;
	}

	public boolean Delete()
	{
		return Run("<xsl:value-of select="$class"/>_DELETE", false) &gt; 0;
	}

	/**
	 * Reads the value of FKProperty and FKParent; false when there is none.
	 */
	public boolean Read()
	{
		DataTable dt = new DataTable();
		SqlConnection cnn = new SqlConnection(ConnectionString);
		try
		{
			new SqlDataAdapter(Command("<xsl:value-of select="$class"/>_SELECT", cnn, false)).Fill(dt);
		}
		finally
		{
			cnn.Close();
		}
		if (dt.get_Rows().get_Count() == 0)
		{
			return false;
		}
		PropertyValue = Convert.<xsl:value-of select="$type/@convert"/>(dt.get_Rows().get_Item(0).get_Item("PropertyValue"));
		return true;
	}

	private int Run(String procedure, boolean withValue)
	{
		SqlConnection cnn = new SqlConnection(ConnectionString);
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

	private SqlCommand Command(String procedure, SqlConnection cnn, boolean withValue)
	{
		SqlCommand cmd = new SqlCommand(procedure, cnn);
		cmd.set_CommandType(CommandType.StoredProcedure);
		cmd.get_Parameters().AddWithValue("@FKProperty", (Int32)FKProperty);
		cmd.get_Parameters().AddWithValue("@FKParent", (Int32)FKParent);
		if (withValue)
		{
			cmd.get_Parameters().AddWithValue("@PropertyValue", <xsl:choose>
				<xsl:when test="$value = 'Integer'">(Int32)</xsl:when>
				<xsl:when test="$value = 'Bool'">(System.Boolean)</xsl:when>
			</xsl:choose>PropertyValue);
		}
		return cmd;
	}
}
</xsl:template>
</xsl:stylesheet>
