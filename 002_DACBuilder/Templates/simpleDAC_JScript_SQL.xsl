<?xml version="1.0" encoding="utf-8"?>
<!-- Simple DAC for JScript .NET on SqlClient: a field per column and Add, Edit, Delete and Read
     through the table's procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="keys" select="column[@is_primary_key = 'YES']"/>
			<xsl:text>import System;
import System.Data;
import System.Data.SqlClient;

// Data access for the table '</xsl:text><xsl:value-of select="@name"/><xsl:text>' through its procedures
public class DAC</xsl:text><xsl:value-of select="@name"/><xsl:text>
{
	public var ConnectionString : String = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
</xsl:text>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('&#9;public var ', @column_name, ';&#10;')"/>
			</xsl:for-each>
			<xsl:text>
	public function Add() : boolean
	{
</xsl:text>
			<xsl:call-template name="command"><xsl:with-param name="op">INSERT</xsl:with-param></xsl:call-template>
			<xsl:text>		var result : boolean = this.Run(cmd);
</xsl:text>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:value-of select="concat('&#9;&#9;this.', @column_name, ' = cmd.Parameters[&quot;@', @column_name, '&quot;].Value;&#10;')"/>
			</xsl:for-each>
			<xsl:text>		return result;
	}

	public function Edit() : boolean
	{
</xsl:text>
			<xsl:call-template name="command"><xsl:with-param name="op">UPDATE</xsl:with-param></xsl:call-template>
			<xsl:text>		return this.Run(cmd);
	}

	public function Delete() : boolean
	{
</xsl:text>
			<xsl:call-template name="command">
				<xsl:with-param name="op">DELETE</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:text>		return this.Run(cmd);
	}

	public function Read() : boolean
	{
</xsl:text>
			<xsl:call-template name="command">
				<xsl:with-param name="op">SELECT</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:text>		var reader : SqlDataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
		var found : boolean = reader.Read();
		if (found)
		{
</xsl:text>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('&#9;&#9;&#9;this.', @column_name, ' = reader[&quot;', @column_name, '&quot;];&#10;')"/>
			</xsl:for-each>
			<xsl:text>		}
		reader.Close();
		return found;
	}

	private function Command(procedure : String) : SqlCommand
	{
		var cnn : SqlConnection = new SqlConnection(this.ConnectionString);
		cnn.Open();
		var cmd : SqlCommand = new SqlCommand(procedure, cnn);
		cmd.CommandType = CommandType.StoredProcedure;
		return cmd;
	}

	private function Run(cmd : SqlCommand) : boolean
	{
		var result : int = cmd.ExecuteNonQuery();
		cmd.Connection.Close();
		return result > 0;
	}

	private function Value(value) : Object
	{
		return value == null ? DBNull.Value : value;
	}
}
</xsl:text>
		</xsl:for-each>
	</xsl:template>
	<!-- cmd for procedure X_op with a parameter per column given; X_INSERT's identity is an output -->
	<xsl:template name="command">
		<xsl:param name="op"/>
		<xsl:param name="parameters" select="column"/>
		<xsl:value-of select="concat('&#9;&#9;var cmd : SqlCommand = this.Command(&quot;', @name, '_', $op, '&quot;);&#10;')"/>
		<xsl:for-each select="$parameters">
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">
					<xsl:value-of select="concat('&#9;&#9;cmd.Parameters.Add(&quot;@', @column_name, '&quot;, SqlDbType.BigInt).Direction = ParameterDirection.Output;&#10;')"/>
				</xsl:when>
				<xsl:otherwise>
					<xsl:value-of select="concat('&#9;&#9;cmd.Parameters.AddWithValue(&quot;@', @column_name, '&quot;, this.Value(this.', @column_name, '));&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
