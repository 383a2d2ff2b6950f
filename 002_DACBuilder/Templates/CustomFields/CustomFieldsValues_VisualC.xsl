<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI: the data access class of the custom field values table of the type value (set by the
     importing file), on its procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">using namespace System;
using namespace System::Configuration;
using namespace System::Data;
using namespace System::Data::SqlClient;

namespace CustomFields
{
	/// &lt;summary&gt;
	/// Data access class of the table <xsl:value-of select="$class"/>: a value per custom property
	/// (FKProperty) and row of its table (FKParent).
	/// &lt;/summary&gt;
	public ref class DAC<xsl:value-of select="$class"/>
	{
	public:
		String^ ConnectionString;
		int FKProperty;
		int FKParent;
		<xsl:value-of select="$type/@VisualC"/> PropertyValue;

		DAC<xsl:value-of select="$class"/>() : ConnectionString(ConfigurationSettings::AppSettings["ConnectionString"]), FKProperty(-1), FKParent(-1)
		{
		}

		bool Add()
		{
			return Run("<xsl:value-of select="$class"/>_INSERT", true) &gt; 0;
		}

		bool Edit()
		{
			return Run("<xsl:value-of select="$class"/>_UPDATE", true) &gt; 0;
		}

		bool Delete()
		{
			return Run("<xsl:value-of select="$class"/>_DELETE", false) &gt; 0;
		}

		/// &lt;summary&gt;
		/// Reads the value of FKProperty and FKParent; false when there is none.
		/// &lt;/summary&gt;
		bool Read()
		{
			DataTable^ dt = gcnew DataTable();
			SqlConnection^ cnn = gcnew SqlConnection(ConnectionString);
			try
			{
				(gcnew SqlDataAdapter(Command("<xsl:value-of select="$class"/>_SELECT", cnn, false)))-&gt;Fill(dt);
			}
			finally
			{
				cnn-&gt;Close();
			}
			if (dt-&gt;Rows-&gt;Count == 0)
			{
				return false;
			}
			PropertyValue = Convert::<xsl:value-of select="$type/@convert"/>(dt-&gt;Rows[0]["PropertyValue"]);
			return true;
		}

	private:
		int Run(String^ procedure, bool withValue)
		{
			SqlConnection^ cnn = gcnew SqlConnection(ConnectionString);
			cnn-&gt;Open();
			try
			{
				return Command(procedure, cnn, withValue)-&gt;ExecuteNonQuery();
			}
			finally
			{
				cnn-&gt;Close();
			}
		}

		SqlCommand^ Command(String^ procedure, SqlConnection^ cnn, bool withValue)
		{
			SqlCommand^ cmd = gcnew SqlCommand(procedure, cnn);
			cmd-&gt;CommandType = CommandType::StoredProcedure;
			cmd-&gt;Parameters-&gt;AddWithValue("@FKProperty", FKProperty);
			cmd-&gt;Parameters-&gt;AddWithValue("@FKParent", FKParent);
			if (withValue)
			{
				cmd-&gt;Parameters-&gt;AddWithValue("@PropertyValue", PropertyValue);
			}
			return cmd;
		}
	};
}
</xsl:template>
</xsl:stylesheet>
