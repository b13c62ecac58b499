// Stand-in for the firmware cloud: each subfolder of a folder is one cloud (e.g. productive/,
// test/). GET <cloud>/list gives its firmware list as JSON (file, MD5, which one is current, which
// is newest); GET <cloud>/<file> gives the file. The newest is the highest file name; the current
// one is named in the cloud's current.txt (else it is the newest).
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace CelloWeb
{
    public class FirmwareCloud : HttpStandIn
    {
        public FirmwareCloud(string prefix, string folder) : base(prefix)
        {
            Folder = folder;
        }

        public string Folder { get; }

        protected override void Handle(HttpListenerRequest request, byte[] body, HttpListenerResponse response)
        {
            var path = Path.Combine(Folder, PathOf(request));
            if (Path.GetFileName(path) == "list" && Directory.Exists(Path.GetDirectoryName(path)))
            {
                var cloud = Path.GetDirectoryName(path);
                var files = Directory.GetFiles(cloud, "*.bin").Select(Path.GetFileName).OrderBy(name => name, System.StringComparer.OrdinalIgnoreCase).ToList();
                var currentFile = Path.Combine(cloud, "current.txt");
                var current = File.Exists(currentFile) ? File.ReadAllText(currentFile).Trim() : files.LastOrDefault();
                Reply(response, 200, JsonConvert.SerializeObject(files.Select(name => new
                {
                    File = name,
                    Md5 = Md5(File.ReadAllBytes(Path.Combine(cloud, name))),
                    Current = name == current,
                    Newest = name == files.Last()
                })), "application/json");
            }
            else if (File.Exists(path))
                Reply(response, 200, File.ReadAllBytes(path), "application/octet-stream");
            else
                Reply(response, 404, "not found");
        }

        internal static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
                return System.BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }
    }
}
