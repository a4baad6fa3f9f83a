/*
 * Looks up the location and host name of an IP address and builds map addresses from the result.
 * The constructor checks a static cache keyed by the address with its last octet set to 128, so
 * addresses in the same /24 block share one lookup. On a hit, the new object copies the cached
 * object's fields when that object reports an update. On a miss, it seeds its fields from any
 * IPData it has, adds itself to the cache and starts LoadAsync on another thread. LoadAsync
 * resolves the host name, queries the web service when no position is known yet, sets _loaded and
 * raises the private Update event through AsyncManager.AddCallback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Configuration;

namespace SydeLio
{
	public class IPInfo
	{
		private string _ip;
		private string _country;
		private string _city;
		private string _position;
		private string _hostname;
		private bool _error;
		private bool _loaded;
		private string _countrycity;

		public string IPAddress { get { return _ip; } }
		public string Position { get { return _position; } }
		public string Country { get { return _country; } }
		public string City { get { return _city; } }
		public string Hostname { get { return _hostname; } }

		public string CountryAndCity
		{
			get
			{
				// The result is kept in _countrycity, which the constructor may already have
				// filled from IPData. When only one part is known, that part is returned without
				// being stored.
				if (!string.IsNullOrEmpty(_countrycity))
				{
					return _countrycity;
				}

				if (!_loaded) { return ""; }
				if (_error) { return ""; }
				if (string.IsNullOrEmpty(_country)) { return _city; }

				// The code uses the last bracket pair, so only the bracketed text of the country
				// is kept. For example, country "UNITED STATES (US)" with city "Boston" gives
				// "Boston,US", while "Japan" with "Tokyo" gives "Tokyo,Japan".
				int lbra = _country.LastIndexOf('(');
				int rbra = _country.LastIndexOf(')');
				if (lbra > -1 && rbra > -1 && rbra > lbra)
				{
					if (string.IsNullOrEmpty(_city))
					{
						return _country.Substring(lbra + 1, rbra - lbra - 1);
					}
					else
					{
						_countrycity = _city + "," + _country.Substring(lbra + 1, rbra - lbra - 1);
					}
				}
				else
				{
					if (string.IsNullOrEmpty(_city)) { return _country; }
					_countrycity = _city + "," + _country;
				}

				return _countrycity;
			}
		}

		public bool Error { get { return _error; } }
		public bool Loaded { get { return _loaded; } }

		public static bool ShowMap
		{
			get
			{
				// 如果GoogleMapKey等于空则不显示地图
				return (ConfigurationManager.AppSettings["GoogleMapKey"] == "") ? false : true;
			}
		}

		// 可以在应用程序配置文件中设置Key，默认的Key可能会达到使用限制无法显示地图
		private static string GoogleMapKey
		{
			get 
			{
				string key = ConfigurationManager.AppSettings["GoogleMapKey"];
				if (string.IsNullOrEmpty(key))
				{
					return "YOUR_GOOGLE_MAPS_API_KEY";
				}
				return key;
			}
		}

		/// <summary>
		/// Position is "latitude,longitude" text, taken from IPData or from GetIpData. It is used
		/// both as the map centre and as the marker.
		/// </summary>
		public string GetMapImageUrl()
		{
			// Google地图用户在使用地图时，在大多数情况下，需要使用 API 密钥才能加载完整分辨率的地图。如需获取密钥，
			// 您必须先填写注册表，该表随后会加载您申请密钥的页面。密钥与 URL 紧密关联。

			return "http://maps.google.com/staticmap?center=" + Position
				+ "&markers=" + Position
				+ "&zoom=4&size=512x256&key="
				+ GoogleMapKey;
		}

		public string GetMapPageUrl()
		{
			// City and Country are joined by a space and put into the query as they are.
			return "http://maps.google.com/?ie=UTF8&ll=" + Position + "&q=" + City + " " + Country + "&z=4";
		}

		public string GetMapEmbedUrl()
		{
			return "http://maps.google.com/?ie=UTF8&ll=" + Position + "&q=" + City + " " + Country + "&z=4&output=embed";
		}

		public IPInfo(string ipaddr, IPData ipdata)
		{
			// Fields start as empty strings, so the string properties return "" until a lookup
			// fills them.
			this._country = "";
			this._city = "";
			this._position = "";
			this._hostname = "";

			this._ip = ipaddr;
			string key = ipaddr;

			string[] ips = ipaddr.Split(new char[] { '.' });
			if (ips.Length == 4)
			{
				ips[3] = "128";
				key = string.Join(".", ips);
			}

			// The lookup and the Add happen under one lock, so two constructors for the same block
			// cannot both miss and both add.
			lock (cache)
			{
				IPInfo ipinfo;
				if (cache.TryGetValue(key, out ipinfo))
				{
					// On a hit this object is neither cached nor loaded itself. The delegate may
					// run at once (already loaded, or position known) and again on Update, so the
					// fields can be copied more than once.
					ipinfo.RunUpdateHandler(
						delegate(object sender, EventArgs args)
						{
							this._countrycity = ipinfo._countrycity;
							this._country = ipinfo._country;
							this._city = ipinfo._city;
							this._error = ipinfo._error;
							this._loaded = ipinfo._loaded;
							
							this._position = ipinfo._position;
							// The host name is copied only for the exact same address, because
							// other addresses in the block resolve to other hosts.
							this._hostname = (ipinfo._ip == this._ip) ? ipinfo._hostname : "";

							// 这里需要直接调用OnUpdate方法，ipinfo.Update
							// 中并没有注册这个IPInfo， 而ipinfo.OnUpdate不能
							// 被外部调用
							this.OnUpdate();

						});
					return;
				}

				// A position seeded here makes GetIpData return after the DNS step and skip the
				// web query.
				if (ipdata == null) { ipdata = IPData.GetCache(IPAddress); }
				if (ipdata != null)
				{
					this._country = ipdata.CountryName;
					this._city = ipdata.City;
					this._position = ipdata.Location;
					if (string.IsNullOrEmpty(this._country))
					{
						this._countrycity = this._city;
					}
					else if (string.IsNullOrEmpty(this._city))
					{
						this._countrycity = this._country;
					}
					else
					{
						this._countrycity = this._city + "," + this._country;
					}
				}

				// The object is added before loading starts, so constructors that arrive during
				// the load attach to it instead of starting their own.
				cache.Add(key, this);

				// 使用委托异步调用，比ThreadPool.QueueUserWorkItem好，ThreadPool有可能
				// 一直用重复使用一个线程
				new System.Action<object>(LoadAsync).BeginInvoke(null, null, null);
			}
		}

		/// <summary>
		/// On failure, the error text is written into both Country and City so that displays show
		/// it. _loaded is set before OnUpdate, so handlers registered afterwards run at once.
		/// Exceptions are swallowed and leave _loaded false.
		/// </summary>
		private void LoadAsync(object state)
		{
			try
			{
				string error = null;
				if (!GetIpData(_ip, ref _country, ref _city, ref _position, ref _hostname, ref error))
				{
					_error = true;
					_country = error;
					_city = error;
					_position = "";
					_hostname = "";

					_loaded = true;
					OnUpdate();
				}
				else
				{
					_loaded = true;
					OnUpdate();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Unlike RunUpdateHandler, this does nothing once the object is loaded, so the handler is
		/// never called in that case.
		/// </summary>
		public void AddUpdateHandler(EventHandler handler)
		{
			if (handler == null) { throw new ArgumentNullException("handler"); }

			if (_loaded) { return; }

			lock (this)
			{
				this.Update += handler;
				if (!string.IsNullOrEmpty(_position))
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		public void RunUpdateHandler(EventHandler handler)
		{
			RunUpdateHandler(handler, false);
		}

		/// <summary>
		/// When waitdns is true, the early call on a known position is skipped, so the handler
		/// waits for the full load including DNS. On an already loaded object, the handler runs
		/// synchronously on the caller's thread.
		/// </summary>
		public void RunUpdateHandler(EventHandler handler, bool waitdns)
		{
			if (handler == null) { throw new ArgumentNullException("handler"); }

			if (_loaded)
			{
				handler(this, EventArgs.Empty);
				return;
			}

			lock (this)
			{
				this.Update += handler;
				if (!waitdns && !string.IsNullOrEmpty(_position))
				{
					handler(this, EventArgs.Empty);
				}
			}
		}

		private event EventHandler Update;
		/// <summary>
		/// Handlers fire under the same lock used for registration, and the event is cleared
		/// afterwards so a later OnUpdate does not call them again.
		/// </summary>
		private void OnUpdate()
		{
			AsyncManager.AddCallback(
				delegate()
				{
					lock (this)
					{
						if (Update != null)
						{
							Update(this, EventArgs.Empty);
							Update = null;
						}
					}
				});
		}

        /// <summary>
        /// DNS failures are ignored. A location that is already set returns true and leaves the
        /// seeded country and city alone. Otherwise the response is read as "Key: Value" lines, and
        /// the method returns true only if a Country line with a value was seen.
        /// </summary>
        private static bool GetIpData(string ipAddress, ref string country, ref string city, ref string location, ref string hostname, ref string errormsg)
		{
            try
            {
                hostname = Dns.GetHostEntry(ipAddress).HostName;
            }
            catch{}

            if (!string.IsNullOrEmpty(location))
            {
                return true;
            }

			try
			{
                string[] lines;
                using (WebResponse wres = WebRequest.Create("http://api.hostip.info/get_html.php?ip=" + ipAddress + "&position=true").GetResponse())
				{
                    using (StreamReader reader = new StreamReader(wres.GetResponseStream(), System.Text.Encoding.UTF8))
                    {
                        lines = reader.ReadToEnd().Split('\n');
                    }
				}

                string latitude = null;
                string longitude = null;

                bool iscountry = false;

				// This is set before parsing, so a false return without an exception reports
				// "ParseError".
				errormsg = "ParseError";
                foreach (string line in lines)
                {
                    // Splitting into at most two parts keeps any colons inside the value. Lines
                    // with no colon, empty values and values containing "(Private" are skipped.
                    string[] parts = line.Trim().Split(new char[] { ':' }, 2);
                    if (parts.Length == 1) { continue; }

                    string key = parts[0].Trim();
                    string value = parts[1].Trim();
                    if (value.Length == 0 || value.Contains("(Private"))
                    {
                        continue;
                    }

                    if (key == "Country")
                    {						
						country = value;
                        // A "(XX)" country still counts as a Country line but leaves country
                        // empty.
                        if (country.Contains("(XX)"))
                        {
                            country = "";
                        }
                        iscountry = true;
                    }

                    if(key =="City")
                    {						
						city = value;
						if (city.Contains("Unknown"))
						{
							city = "";
						}
                    }

                    if(key =="Latitude")
                    {
                        latitude = value;
                    }

                    if(key =="Longitude")
                    {
                        longitude = value;
                    }
                }

                // A location is set only when both coordinates appear. For example, "35.1" and
                // "139.7" give "35.1,139.7".
                if (latitude != null && longitude != null)
                {
                    location = latitude+","+longitude;
                }
                return iscountry;

			}
			catch (Exception e)
			{
				errormsg = e.Message;
			}

			return false;         
		}

		/// <summary>
		/// This is shared by all instances and guarded by locking the dictionary itself. Nothing in
		/// this class removes entries.
		/// </summary>
		private static Dictionary<string, IPInfo> cache = new Dictionary<string, IPInfo>();
	}
}
