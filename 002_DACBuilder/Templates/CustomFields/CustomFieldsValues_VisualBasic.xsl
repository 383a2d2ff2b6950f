<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET: the data access class of the custom field values table of the type value (set by the
     importing file), on its procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">Imports System
Imports System.Configuration
Imports System.Data
Imports System.Data.SqlClient

Namespace CustomFields
	''' &lt;summary&gt;
	''' Data access class of the table <xsl:value-of select="$class"/>: a value per custom property
	''' (FKProperty) and row of its table (FKParent).
	''' &lt;/summary&gt;
	Public Class DAC<xsl:value-of select="$class"/>
		Public Property ConnectionString As String = ConfigurationSettings.AppSettings("ConnectionString")
		Public Property FKProperty As Integer = -1
		Public Property FKParent As Integer = -1
		Public Property PropertyValue As <xsl:value-of select="$type/@VisualBasic"/>

		Public Function Add() As Boolean
			Return Me.Run("<xsl:value-of select="$class"/>_INSERT", True) &gt; 0
		End Function

		Public Function Edit() As Boolean
			Return Me.Run("<xsl:value-of select="$class"/>_UPDATE", True) &gt; 0
		End Function

		Public Function Delete() As Boolean
			Return Me.Run("<xsl:value-of select="$class"/>_DELETE", False) &gt; 0
		End Function

		''' &lt;summary&gt;
		''' Reads the value of FKProperty and FKParent; False when there is none.
		''' &lt;/summary&gt;
		Public Function Read() As Boolean
			Dim dt As New DataTable()
			Using cnn As New SqlConnection(ConnectionString)
				Dim da As New SqlDataAdapter(Me.Command("<xsl:value-of select="$class"/>_SELECT", cnn, False))
				da.Fill(dt)
			End Using
			If dt.Rows.Count = 0 Then
				Return False
			End If
			PropertyValue = Convert.<xsl:value-of select="$type/@convert"/>(dt.Rows(0)("PropertyValue"))
			Return True
		End Function

		Private Function Run(ByVal procedure As String, ByVal withValue As Boolean) As Integer
			Using cnn As New SqlConnection(ConnectionString)
				cnn.Open()
				Return Me.Command(procedure, cnn, withValue).ExecuteNonQuery()
			End Using
		End Function

		Private Function Command(ByVal procedure As String, ByVal cnn As SqlConnection, ByVal withValue As Boolean) As SqlCommand
			Dim cmd As New SqlCommand(procedure, cnn)
			cmd.CommandType = CommandType.StoredProcedure
			cmd.Parameters.AddWithValue("@FKProperty", FKProperty)
			cmd.Parameters.AddWithValue("@FKParent", FKParent)
			If withValue Then
				cmd.Parameters.AddWithValue("@PropertyValue", PropertyValue)
			End If
			Return cmd
		End Function
	End Class
End Namespace
</xsl:template>
</xsl:stylesheet>
