// Stand-in for SQL Server, for testing the project on machines without SQL Server.
// TDS 7.4 wire format: packets, tokens written to the client, values read from RPC requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>The column and value types the stand-in sends.</summary>
	public enum Kind { Int1, Int2, Int4, Int8, Bit, Real, Float, Decimal, DateTime, Guid, NVarChar, VarBinary }

	/// <summary>A column or parameter type on the wire. Length is in characters or bytes; -1 means (max).</summary>
	public sealed class ColType
	{
		public Kind Kind;
		public int Length;
		public byte Precision;
		public byte Scale;

		public ColType(Kind kind, int length = 0, int precision = 0, int scale = 0)
		{
			Kind = kind;
			Length = length;
			Precision = (byte)Math.Min(38, Math.Max(1, precision));
			Scale = (byte)Math.Min((int)Precision, Math.Max(0, scale));
		}

		public bool IsMax => (Kind == Kind.NVarChar || Kind == Kind.VarBinary) && (Length < 0 || Length > (Kind == Kind.NVarChar ? 4000 : 8000));

		public int DecimalSize => Precision <= 9 ? 5 : Precision <= 19 ? 9 : Precision <= 28 ? 13 : 17;
	}

	/// <summary>Writes tokens into response packets of the negotiated size.</summary>
	public sealed class TdsOut
	{
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		private readonly Stream stream;
		private readonly MemoryStream buffer = new MemoryStream();
		private byte packetId = 1;
		public int PacketSize = 4096;

		public TdsOut(Stream stream)
		{
			this.stream = stream;
		}

		public void Byte(int value) { buffer.WriteByte((byte)value); }
		public void UShort(int value) { Byte(value); Byte(value >> 8); }
		public void Int(int value) { UShort(value); UShort(value >> 16); }
		public void Long(long value) { Int((int)value); Int((int)(value >> 32)); }
		public void Bytes(byte[] data) { buffer.Write(data, 0, data.Length); }
		public void Unicode(string text) { Bytes(Encoding.Unicode.GetBytes(text)); }
		public void BVarChar(string text) { text ??= ""; Byte(text.Length); Unicode(text); }
		public void USVarChar(string text) { text ??= ""; UShort(text.Length); Unicode(text); }

		/// <summary>Sends the full packets held so far; with last, the rest as the message's end.</summary>
		public void Flush(bool last)
		{
			byte[] data = buffer.ToArray();
			int max = PacketSize - 8, offset = 0;
			while (data.Length - offset > max || (last && offset <= data.Length))
			{
				int size = Math.Min(max, data.Length - offset);
				bool end = last && offset + size == data.Length;
				byte[] packet = new byte[size + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(end ? 1 : 0);
				packet[2] = (byte)((size + 8) >> 8);
				packet[3] = (byte)(size + 8);
				packet[5] = 0x33;
				packet[6] = packetId++;
				Array.Copy(data, offset, packet, 8, size);
				stream.Write(packet, 0, packet.Length);
				offset += size;
				if (end)
					break;
			}
			buffer.SetLength(0);
			buffer.Write(data, offset, data.Length - offset);
			if (last)
			{
				stream.Flush();
				packetId = 1;
			}
		}

		public void Done(int token, int status, int command, long count)
		{
			Byte(token);
			UShort(status);
			UShort(command);
			Long(count);
			if (buffer.Length > PacketSize * 4)
				Flush(false);
		}

		public void Message(bool error, int number, int state, int severity, string text, string server, string procedure, int line)
		{
			Byte(error ? 0xAA : 0xAB);
			UShort(14 + 2 * (text.Length + server.Length + procedure.Length));
			Int(number);
			Byte(state);
			Byte(severity);
			USVarChar(text);
			BVarChar(server);
			BVarChar(procedure);
			Int(line);
		}

		public void EnvChange(int type, byte[] newValue, byte[] oldValue)
		{
			Byte(0xE3);
			UShort(3 + newValue.Length + oldValue.Length);
			Byte(type);
			Byte(newValue.Length);
			Bytes(newValue);
			Byte(oldValue.Length);
			Bytes(oldValue);
		}

		public void EnvChange(int type, string newValue, string oldValue)
		{
			Byte(0xE3);
			UShort(3 + 2 * (newValue.Length + oldValue.Length));
			Byte(type);
			BVarChar(newValue);
			BVarChar(oldValue);
		}

		public void ColMetadata(IList<ColType> types, IList<string> names)
		{
			Byte(0x81);
			UShort(types.Count);
			for (int i = 0; i < types.Count; i++)
			{
				Int(0);
				UShort(0x0001 | 0x0008);
				TypeInfo(types[i]);
				BVarChar(names[i]);
			}
		}

		public void Row(IList<ColType> types, object[] values)
		{
			Byte(0xD1);
			for (int i = 0; i < types.Count; i++)
				Value(types[i], values[i]);
			if (buffer.Length > PacketSize * 4)
				Flush(false);
		}

		public void ReturnValue(int ordinal, string name, ColType type, object value)
		{
			Byte(0xAC);
			UShort(ordinal);
			BVarChar(name);
			Byte(0x01);
			Int(0);
			UShort(0x0001);
			TypeInfo(type);
			Value(type, value);
		}

		public void TypeInfo(ColType type)
		{
			switch (type.Kind)
			{
				case Kind.Int1: Byte(0x26); Byte(1); break;
				case Kind.Int2: Byte(0x26); Byte(2); break;
				case Kind.Int4: Byte(0x26); Byte(4); break;
				case Kind.Int8: Byte(0x26); Byte(8); break;
				case Kind.Bit: Byte(0x68); Byte(1); break;
				case Kind.Real: Byte(0x6D); Byte(4); break;
				case Kind.Float: Byte(0x6D); Byte(8); break;
				case Kind.Decimal: Byte(0x6A); Byte(type.DecimalSize); Byte(type.Precision); Byte(type.Scale); break;
				case Kind.DateTime: Byte(0x6F); Byte(8); break;
				case Kind.Guid: Byte(0x24); Byte(16); break;
				case Kind.NVarChar: Byte(0xE7); UShort(type.IsMax ? 0xFFFF : Math.Max(1, type.Length) * 2); Bytes(Collation); break;
				case Kind.VarBinary: Byte(0xA5); UShort(type.IsMax ? 0xFFFF : Math.Max(1, type.Length)); break;
			}
		}

		public void Value(ColType type, object value)
		{
			if (value == null || value is DBNull)
			{
				if (type.IsMax)
					Long(-1);
				else if (type.Kind == Kind.NVarChar || type.Kind == Kind.VarBinary)
					UShort(0xFFFF);
				else
					Byte(0);
				return;
			}
			CultureInfo inv = CultureInfo.InvariantCulture;
			switch (type.Kind)
			{
				case Kind.Int1: Byte(1); Byte(Convert.ToByte(value, inv)); break;
				case Kind.Int2: Byte(2); UShort(Convert.ToInt16(value, inv)); break;
				case Kind.Int4: Byte(4); Int(Convert.ToInt32(value, inv)); break;
				case Kind.Int8: Byte(8); Long(Convert.ToInt64(value, inv)); break;
				case Kind.Bit: Byte(1); Byte(ToBool(value) ? 1 : 0); break;
				case Kind.Real: Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(value, inv))); break;
				case Kind.Float: Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(value, inv))); break;
				case Kind.Decimal:
					Byte(type.DecimalSize);
					BigInteger scaled = ScaledInteger(Convert.ToDecimal(value, inv), type.Scale);
					Byte(scaled.Sign < 0 ? 0 : 1);
					byte[] magnitude = BigInteger.Abs(scaled).ToByteArray();
					byte[] field = new byte[type.DecimalSize - 1];
					Array.Copy(magnitude, field, Math.Min(magnitude.Length, field.Length));
					Bytes(field);
					break;
				case Kind.DateTime:
					DateTime d = value is DateTime dt ? dt : value is DateTimeOffset o ? o.DateTime : DateTime.Parse(Convert.ToString(value, inv), inv);
					long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
					int days = (d.Date - new DateTime(1900, 1, 1)).Days;
					if (ticks >= 300L * 86400) { ticks = 0; days++; }
					Byte(8); Int(days); Int((int)ticks);
					break;
				case Kind.Guid:
					Byte(16);
					Bytes((value is Guid g ? g : value is byte[] b && b.Length == 16 ? new Guid(b) : Guid.Parse(Convert.ToString(value, inv))).ToByteArray());
					break;
				case Kind.NVarChar:
				case Kind.VarBinary:
					byte[] data = type.Kind == Kind.VarBinary
						? (value is byte[] raw ? raw : value is Guid gv ? gv.ToByteArray() : Encoding.UTF8.GetBytes(Convert.ToString(value, inv)))
						: Encoding.Unicode.GetBytes(ToText(value));
					if (!type.IsMax)
					{
						UShort(data.Length);
						Bytes(data);
						break;
					}
					Long(data.Length);
					if (data.Length > 0)
					{
						Int(data.Length);
						Bytes(data);
					}
					Int(0);
					break;
			}
		}

		public static string ToText(object value)
		{
			switch (value)
			{
				case bool b: return b ? "1" : "0";
				case DateTime d: return d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
				case byte[] bytes: return Encoding.UTF8.GetString(bytes);
				default: return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		public static bool ToBool(object value)
		{
			if (value is string s)
				return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (value is byte[] b)
				return b.Length > 0 && b[b.Length - 1] != 0;
			return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
		}

		private static BigInteger ScaledInteger(decimal value, int scale)
		{
			value = Math.Round(value, Math.Min(scale, 28), MidpointRounding.AwayFromZero);
			int[] bits = decimal.GetBits(value);
			BigInteger mantissa = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
			int current = (bits[3] >> 16) & 0xFF;
			mantissa *= BigInteger.Pow(10, Math.Max(0, scale - current));
			mantissa /= BigInteger.Pow(10, Math.Max(0, current - scale));
			return bits[3] < 0 ? -mantissa : mantissa;
		}
	}

	/// <summary>Reads the fields of a client message.</summary>
	public sealed class TdsIn
	{
		private readonly byte[] data;
		public int Pos;

		public TdsIn(byte[] data, int pos = 0)
		{
			this.data = data;
			Pos = pos;
		}

		public bool AtEnd => Pos >= data.Length;
		public int Byte() => data[Pos++];
		public int UShort() { int v = data[Pos] | (data[Pos + 1] << 8); Pos += 2; return v; }
		public int Int() { int v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
		public long Long() { long v = BitConverter.ToInt64(data, Pos); Pos += 8; return v; }
		public byte[] Bytes(int count) { byte[] b = new byte[count]; Array.Copy(data, Pos, b, 0, count); Pos += count; return b; }
		public string Unicode(int chars) { string s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }
		public string BVarChar() => Unicode(Byte());

		/// <summary>Skips ALL_HEADERS (TDS 7.2 and later) at the start of a request.</summary>
		public void SkipHeaders()
		{
			int length = BitConverter.ToInt32(data, Pos);
			Pos += length;
		}

		/// <summary>Reads TYPE_INFO and the value of an RPC parameter; returns the value and the type to echo.</summary>
		public object TypedValue(out ColType type)
		{
			int code = Byte();
			int len;
			switch (code)
			{
				case 0x1F: type = new ColType(Kind.Int4); return null;
				case 0x26:
					len = Byte();
					type = new ColType(len == 1 ? Kind.Int1 : len == 2 ? Kind.Int2 : len == 4 ? Kind.Int4 : Kind.Int8);
					switch (Byte()) { case 0: return null; case 1: return (byte)Byte(); case 2: return (short)UShort(); case 4: return Int(); default: return Long(); }
				case 0x68: Byte(); type = new ColType(Kind.Bit); return Byte() == 0 ? null : Byte() != 0;
				case 0x6D:
					len = Byte();
					type = new ColType(len == 4 ? Kind.Real : Kind.Float);
					switch (Byte()) { case 0: return null; case 4: return BitConverter.ToSingle(Bytes(4), 0); default: return BitConverter.ToDouble(Bytes(8), 0); }
				case 0x6E:
					Byte(); type = new ColType(Kind.Decimal, 0, 19, 4);
					switch (Byte()) { case 0: return null; case 4: return (decimal)Int() / 10000m; default: return Money8(); }
				case 0x6F:
					Byte(); type = new ColType(Kind.DateTime);
					switch (Byte()) { case 0: return null; case 4: return DateTime4(); default: return DateTime8(); }
				case 0x6A:
				case 0x6C:
					Byte();
					int precision = Byte(), scale = Byte();
					type = new ColType(Kind.Decimal, 0, precision, scale);
					len = Byte();
					if (len == 0) return null;
					int sign = Byte();
					byte[] mag = Bytes(len - 1);
					byte[] unsigned = new byte[mag.Length + 1];
					Array.Copy(mag, unsigned, mag.Length);
					decimal dec = (decimal)new BigInteger(unsigned);
					for (int i = 0; i < scale; i++) dec /= 10;
					return sign == 0 ? -dec : dec;
				case 0x24:
					Byte(); type = new ColType(Kind.Guid);
					return Byte() == 0 ? null : new Guid(Bytes(16));
				case 0xE7:
				case 0xEF:
				case 0xA7:
				case 0xAF:
				case 0xA5:
				case 0xAD:
					len = UShort();
					bool text = code != 0xA5 && code != 0xAD;
					if (text) Bytes(5);
					type = text ? new ColType(Kind.NVarChar, len == 0xFFFF ? -1 : (code == 0xE7 || code == 0xEF ? len / 2 : len)) : new ColType(Kind.VarBinary, len == 0xFFFF ? -1 : len);
					byte[] raw;
					if (len == 0xFFFF)
						raw = Plp();
					else
					{
						int size = UShort();
						raw = size == 0xFFFF ? null : Bytes(size);
					}
					return Decode(raw, code);
				case 0x23:
				case 0x63:
				case 0x22:
					Int();
					if (code != 0x22) Bytes(5);
					type = code == 0x22 ? new ColType(Kind.VarBinary, -1) : new ColType(Kind.NVarChar, -1);
					len = Int();
					return len == -1 ? null : Decode(Bytes(len), code);
				default:
					throw new NotSupportedException("TDS type 0x" + code.ToString("X2") + " is not supported by the stand-in.");
			}
		}

		private static object Decode(byte[] raw, int code)
		{
			if (raw == null)
				return null;
			switch (code)
			{
				case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(raw);
				case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(raw);
				default: return raw;
			}
		}

		private byte[] Plp()
		{
			long total = Long();
			if (total == -1)
				return null;
			MemoryStream m = new MemoryStream();
			for (int chunk = Int(); chunk != 0; chunk = Int())
				m.Write(Bytes(chunk), 0, chunk);
			return m.ToArray();
		}

		private decimal Money8() { long high = (uint)Int(); long low = (uint)Int(); return (decimal)((high << 32) | low) / 10000m; }
		private DateTime DateTime8() { int days = Int(); uint ticks = (uint)Int(); return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)); }
		private DateTime DateTime4() { int days = UShort(); int minutes = UShort(); return new DateTime(1900, 1, 1).AddDays(days).AddMinutes(minutes); }
	}
}
