using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;

namespace SydeLio
{
	public class IPDataClass
	{
		public string CountryCode;
		public string CountryName;
		public string RegionCode;
		public string RegionName;
		public string City;
		public string Latitude;
		public string Longitude;

		/// <summary>"latitude,longitude", or "" when not known.</summary>
		public string Location
		{
			get { return string.IsNullOrEmpty(Latitude) || string.IsNullOrEmpty(Longitude) ? "" : Latitude + "," + Longitude; }
		}
	}

	/// <summary>
	/// Where an address is, as the server sends it with a visitor ("name=value&amp;..." of the fields
	/// above, URL-encoded; empty when the server doesn't know), kept by address.
	/// </summary>
	public class IPData : IPDataClass
	{
		static readonly Dictionary<string, IPData> _cache = new Dictionary<string, IPData>();

		/// <summary>The data of an address, or null when empty (then the cached data of the address, if any).</summary>
		public static IPData Parse(string data, string ip)
		{
			if (string.IsNullOrEmpty(data)) return GetCache(ip);
			var nvc = HttpUtility.ParseQueryString(data);
			var d = new IPData
			{
				CountryCode = nvc["CountryCode"], CountryName = nvc["CountryName"], RegionCode = nvc["RegionCode"],
				RegionName = nvc["RegionName"], City = nvc["City"], Latitude = nvc["Latitude"], Longitude = nvc["Longitude"],
			};
			if (!string.IsNullOrEmpty(ip))
				lock (_cache) _cache[ip] = d;
			return d;
		}

		public static IPData GetCache(string ip)
		{
			IPData d;
			lock (_cache) return ip != null && _cache.TryGetValue(ip, out d) ? d : null;
		}
	}

	/// <summary>What the site keeps about a visitor (CUSTOMERDATA/SESSIONDATA xml: &lt;CustomerData&gt;&lt;Note&gt;&lt;NoteText/&gt;...).</summary>
	public class CustomerData : DataSet
	{
		public readonly NoteDataTable Note = new NoteDataTable();

		public CustomerData()
		{
			DataSetName = "CustomerData";
			Tables.Add(Note);
		}

		public void FromXml(string xml)
		{
			Clear();
			if (!string.IsNullOrEmpty(xml))
				ReadXml(new StringReader(xml), XmlReadMode.IgnoreSchema);
		}

		public class NoteDataTable : DataTable
		{
			public NoteDataTable() : base("Note")
			{
				Columns.Add("NoteText", typeof(string));
			}

			public int Count { get { return Rows.Count; } }
			public NoteRow this[int index] { get { return (NoteRow)Rows[index]; } }
			protected override Type GetRowType() { return typeof(NoteRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new NoteRow(builder); }
		}

		public class NoteRow : DataRow
		{
			internal NoteRow(DataRowBuilder builder) : base(builder) { }

			public string NoteText
			{
				get { return this["NoteText"] as string ?? ""; }
			}
		}
	}
}
