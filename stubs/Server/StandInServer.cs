// Stand-in for the game's web server: answers InternetConfig's POST with the encrypted config and
// GETs with the files of a folder, on http://127.0.0.1:PORT/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public static class StandInServer {
    static HttpListener listener;
    static string password, salt, configFile, folder;

    // Command line: --port 8080 --password P --salt S --config config.txt --folder files
    public static void Main(string[] args) {
        var options = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2) {
            options[args[i].TrimStart('-')] = args[i + 1];
        }
        string portText = Field(options, "port");
        int port = portText.Length > 0 ? int.Parse(portText) : 8080;
        Start(port, Field(options, "password"), Field(options, "salt"), Field(options, "config"), Field(options, "folder"));
        Console.WriteLine("Serving on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    // Listens on 127.0.0.1:port (ready when this returns) and answers on a background thread.
    public static void Start(int port, string password, string salt, string configFile, string folder) {
        Stop();
        StandInServer.password = password;
        StandInServer.salt = salt;
        StandInServer.configFile = configFile;
        StandInServer.folder = folder;
        var current = new HttpListener();
        current.Prefixes.Add("http://127.0.0.1:" + port + "/");
        current.Start();
        listener = current;
        new Thread(() => Serve(current)) { IsBackground = true, Name = "StandInServer" }.Start();
    }

    public static void Stop() {
        if (listener != null) {
            listener.Close();
            listener = null;
        }
    }

    static void Serve(HttpListener current) {
        while (true) {
            HttpListenerContext context;
            try {
                context = current.GetContext();
            } catch (Exception) {
                return; // stopped
            }
            try {
                if (context.Request.HttpMethod == "POST") {
                    AnswerConfig(context);
                } else {
                    AnswerFile(context);
                }
            } catch (Exception e) {
                Answer(context, 500, Encoding.UTF8.GetBytes(e.Message));
            }
        }
    }

    static void AnswerConfig(HttpListenerContext context) {
        var fields = ReadForm(context.Request);
        string code = Field(fields, "verificationCode");
        if (code != Md5Hex(Field(fields, "macAddress") + Field(fields, "bundleIdentifier") + salt)) {
            Answer(context, 403, Encoding.UTF8.GetBytes("Wrong verification code"));
            return;
        }
        byte[] plain = File.ReadAllBytes(configFile);
        using (var rijndael = new RijndaelManaged { BlockSize = 256, Mode = CipherMode.ECB, Padding = PaddingMode.Zeros }) {
            rijndael.Key = Encoding.Default.GetBytes(Md5Hex(password + code));
            rijndael.IV = new byte[32];
            using (var encryptor = rijndael.CreateEncryptor()) {
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                Answer(context, 200, Encoding.ASCII.GetBytes(Convert.ToBase64String(cipher)));
            }
        }
    }

    // The file under the folder named by the path; 404 when missing or outside the folder.
    static void AnswerFile(HttpListenerContext context) {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
        string path = Path.GetFullPath(Path.Combine(root, relative));
        if (!path.StartsWith(root, StringComparison.Ordinal) || !File.Exists(path)) {
            Answer(context, 404, Encoding.UTF8.GetBytes("Not found"));
            return;
        }
        Answer(context, 200, File.ReadAllBytes(path));
    }

    static void Answer(HttpListenerContext context, int status, byte[] body) {
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/plain";
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    // Fields of an application/x-www-form-urlencoded or multipart/form-data body.
    static Dictionary<string, string> ReadForm(HttpListenerRequest request) {
        string body;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
            body = reader.ReadToEnd();
        }
        var fields = new Dictionary<string, string>();
        string boundary = Regex.Match(request.ContentType ?? string.Empty, "multipart/form-data.*boundary=\"?([^\";]+)").Groups[1].Value;
        if (boundary.Length > 0) {
            foreach (string part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None)) {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                Match name = Regex.Match(part, "name=\"?([^\";\r\n]*)");
                if (split >= 0 && name.Success) {
                    string value = part.Substring(split + 4);
                    fields[name.Groups[1].Value] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
                }
            }
        } else {
            foreach (string pair in body.Split('&')) {
                string[] nameValue = pair.Split(new[] { '=' }, 2);
                fields[Unescape(nameValue[0])] = nameValue.Length > 1 ? Unescape(nameValue[1]) : string.Empty;
            }
        }
        return fields;
    }

    static string Unescape(string text) {
        return Uri.UnescapeDataString(text.Replace('+', ' '));
    }

    static string Field(Dictionary<string, string> fields, string name) {
        string value;
        return fields.TryGetValue(name, out value) ? value : string.Empty;
    }

    // Lowercase hex MD5 of the text's ASCII bytes, as InternetConfig computes it.
    static string Md5Hex(string text) {
        using (var md5 = MD5.Create()) {
            var hex = new StringBuilder();
            foreach (byte b in md5.ComputeHash(Encoding.ASCII.GetBytes(text))) {
                hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }
    }
}
