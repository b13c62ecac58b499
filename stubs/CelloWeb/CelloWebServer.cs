// Stand-in for a Cello's own web server, which the Cello serves on its WLAN access point: it keeps
// the Cello's settings, serves its start page, its info (KEY=VALUE lines) and its configuration
// page (an HTML form built from the settings), stores the WLAN, cloud and device settings sent as
// form fields, takes firmware in pieces and checks it (size, MD5), reboots and resets to defaults.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace CelloWeb
{
    public class CelloWebServer : HttpStandIn
    {
        private static readonly string[] WlanKeys = { "SSID", "PASSWORD" };
        private static readonly string[] CloudKeys = { "CLOUDUSER", "CLOUDDESCRIPTION" };

        /// <summary>The device settings of the configuration page and their factory values.</summary>
        private static readonly Dictionary<string, string> DeviceDefaults = new Dictionary<string, string>
        {
            { "CONFIGRELAIS_LOCAL1", "1" }, { "CONFIGRELAIS_CENTRAL1", "1" }, { "DIRECTORLOCAL", "1" },
            { "DIRECTORPWM", "50" }, { "COLORORIENT", "0" }, { "DIRECTORECOMODE", "0" }
        };

        private readonly object _lock = new object();
        private Dictionary<string, string> _settings;
        private MemoryStream _upload = new MemoryStream();

        public CelloWebServer(string prefix, string mac) : base(prefix)
        {
            Mac = mac;
            FactoryReset();
        }

        public string Mac { get; }

        /// <summary>A copy of the Cello's settings now.</summary>
        public Dictionary<string, string> Settings
        {
            get { lock (_lock) return new Dictionary<string, string>(_settings); }
        }

        /// <summary>The last firmware the Cello accepted (null before any).</summary>
        public byte[] Firmware { get; private set; }

        public int Reboots { get; private set; }

        /// <summary>The running firmware: the factory one, or the MD5 of the last one accepted (a version cannot be read from an image here).</summary>
        public string FirmwareVersion { get; private set; } = "1.0.0";

        private void FactoryReset()
        {
            _settings = new Dictionary<string, string>(DeviceDefaults);
            foreach (var key in WlanKeys.Concat(CloudKeys))
                _settings[key] = "";
        }

        protected override void Handle(HttpListenerRequest request, byte[] body, HttpListenerResponse response)
        {
            lock (_lock)
            {
                switch (request.HttpMethod + " " + PathOf(request))
                {
                case "GET ":
                    Reply(response, 200, "<html><body><h1>Cello " + Mac + "</h1><p>" + WebUtility.HtmlEncode(_settings["CLOUDDESCRIPTION"]) +
                                         "</p><a href=\"config\">Konfiguration</a></body></html>", "text/html; charset=utf-8");
                    break;
                case "GET info":
                    Reply(response, 200, "MAC=" + Mac + "\nFIRMWARE=" + FirmwareVersion + "\n" + string.Join("\n", new[] { "SSID" }.Concat(CloudKeys).Select(key => key + "=" + _settings[key])));
                    break;
                case "GET config":
                    Reply(response, 200, "<html><body><form method=\"post\" action=\"config\">" +
                                         string.Concat(DeviceDefaults.Keys.Select(key => "<label>" + key + " <input type=\"text\" name=\"" + key + "\" value=\"" + WebUtility.HtmlEncode(_settings[key]) + "\"></label><br>")) +
                                         "<input type=\"submit\" value=\"Speichern\"></form></body></html>", "text/html; charset=utf-8");
                    break;
                case "POST wlan":
                    Store(body, WlanKeys, response);
                    break;
                case "POST cloud":
                    Store(body, CloudKeys, response);
                    break;
                case "POST config":
                    Store(body, DeviceDefaults.Keys, response, numbers: true);
                    break;
                case "POST reboot":
                    Reboots++;
                    _upload = new MemoryStream();
                    Reply(response, 200, "rebooting");
                    break;
                case "POST factoryreset":
                    FactoryReset();
                    Reply(response, 200, "reset");
                    break;
                case "POST firmware":
                    var offset = long.Parse(request.QueryString["offset"]);
                    if (offset == 0)
                        _upload = new MemoryStream();
                    if (offset != _upload.Length)
                    {
                        Reply(response, 400, "offset " + offset + " expected " + _upload.Length);
                        break;
                    }

                    _upload.Write(body, 0, body.Length);
                    Reply(response, 200, _upload.Length.ToString());
                    break;
                case "POST firmwaredone":
                    var image = _upload.ToArray();
                    _upload = new MemoryStream();
                    var md5 = FirmwareCloud.Md5(image);
                    if (image.Length == 0 || image.Length.ToString() != request.QueryString["size"] || md5 != request.QueryString["md5"])
                    {
                        Reply(response, 400, "firmware broken: " + image.Length + " bytes, MD5 " + md5);
                        break;
                    }

                    Firmware = image;
                    FirmwareVersion = md5;
                    Reboots++;
                    Reply(response, 200, "firmware accepted, rebooting");
                    break;
                default:
                    Reply(response, 404, "not found");
                    break;
                }
            }
        }

        /// <summary>Stores the form's fields if all are known (and numbers where asked); else nothing.</summary>
        private void Store(byte[] body, IEnumerable<string> keys, HttpListenerResponse response, bool numbers = false)
        {
            // application/x-www-form-urlencoded; System.Web's parser is not used, as under Mono it
            // switches the settings of the process it runs in over to web.config
            var form = Encoding.UTF8.GetString(body).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                               .Select(field => field.Split(new[] { '=' }, 2).Select(part => Uri.UnescapeDataString(part.Replace('+', ' '))).ToArray())
                               .GroupBy(pair => pair[0]).ToDictionary(group => group.Key, group => group.Last().Length > 1 ? group.Last()[1] : "");
            var bad = form.Keys.Where(key => !keys.Contains(key) || (numbers && !int.TryParse(form[key], out _))).ToList();
            if (form.Count == 0 || bad.Any())
            {
                Reply(response, 400, "bad fields: " + string.Join(", ", bad));
                return;
            }

            foreach (var field in form)
                _settings[field.Key] = field.Value;
            Reply(response, 200, "stored");
        }
    }
}
