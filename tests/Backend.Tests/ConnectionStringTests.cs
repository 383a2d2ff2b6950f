/*
 * Checks SqlServerConnectionString as built from named config entries: the "ConnString" entry's
 * values, the properties that change when pooling or integrated security is switched, the text
 * GetValue builds, and DalException for an unknown name. The "Bad" entry's values fail only when
 * read, as ArgumentException.
 */
using ObroVik.Dal;
using ObroVik.Dal.Xdo;
using Xunit;

namespace Backend.Tests
{
	public class ConnectionStringTests
	{
		[Fact]
		public void NamedEntryIsReadFromTheConfigSectionWithDefaults()
		{
			SqlServerConnectionString cs = new SqlServerConnectionString("ConnString");
			Assert.Equal("127.0.0.1,14330", cs.DataSource);
			Assert.Equal("backend", cs.UserID);
			Assert.True(cs.UsePooling);
			Assert.Equal(100, cs.MaxPoolSize);
			Assert.True(cs.UseEncryption);
			Assert.Equal(SqlServerConnectionString.NetworkLibraryType.TcpIp, cs.NetworkLibrary);
			Assert.Contains("max pool size=100", cs.GetValue().ToLower());
			// With pooling off, the min pool size reads 0 and a max pool size can no longer be
			// set.
			cs.UsePooling = false;
			Assert.Equal(0, cs.MinPoolSize);
			Assert.Throws<ArgumentException>(() => cs.MaxPoolSize = 5);
			cs.IntegratedSecurity = true;
			Assert.Equal(string.Empty, cs.UserID);
			Assert.DoesNotContain("password", cs.GetValue().ToLower());
			Assert.Throws<DalException>(() => new SqlServerConnectionString("Missing"));
		}

		[Fact]
		public void BadValuesAreArgumentErrors()
		{
			SqlServerConnectionString cs = new SqlServerConnectionString("Bad");
			ArgumentException e = Assert.Throws<ArgumentException>(() => cs.UsePooling);
			Assert.Equal("Pooling", e.Name);
			Assert.Throws<ArgumentException>(() => cs.PacketSize);
			cs.NetworkLibrary = SqlServerConnectionString.NetworkLibraryType.NamedPipes;
			Assert.Contains("dbnmpntw", cs.GetValue());
			// The parameterless constructor leaves encryption off.
			Assert.False(new SqlServerConnectionString().UseEncryption);
		}
	}
}
