// Stand-in of the game's notice and data-transfer server, reached by the game through http_proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

// Usage: GameServer NOTICES.json [PORT]
// "/" answers the notices file; "/dataTransfer_add" keeps the values sent under a new code;
// "/dataTransfer_get?code=X" gives them back; "/image.png" is a 1x1 image for notices.
public static class Program {
	const string CODE_CHARACTERS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
	const string IMAGE_BASE64 = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

	static string noticesPath;
	static Dictionary<string, Dictionary<string, string>> transfers = new Dictionary<string, Dictionary<string, string>>();

	public static void Main(string[] args) {
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: GameServer NOTICES.json [PORT]");
			Environment.Exit(2);
		}
		noticesPath = args[0];
		int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		// Port 0 takes a free port; the first line tells which.
		Console.WriteLine("game server on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		while (true) {
			using (var client = listener.AcceptTcpClient()) {
				try {
					Handle(client.GetStream());
				} catch (IOException e) {
					Console.Error.WriteLine(e.Message);
				}
			}
		}
	}

	static void Handle(NetworkStream stream) {
		var reader = new StreamReader(stream, Encoding.ASCII);
		string requestLine = reader.ReadLine();
		if (requestLine == null) {
			return;
		}
		while (!string.IsNullOrEmpty(reader.ReadLine())) {
		}
		// Through a proxy the target is absolute ("http://notice.example/..."); directly it is "/...".
		var uri = new Uri(new Uri("http://127.0.0.1/"), requestLine.Split(' ')[1]);
		var query = ParseQuery(uri.Query);
		string contentType = "application/json; charset=utf-8";
		byte[] body = null;
		string missing = "not found";
		switch (uri.AbsolutePath) {
		case "/":
			body = File.ReadAllBytes(noticesPath);
			break;
		case "/image.png":
			contentType = "image/png";
			body = Convert.FromBase64String(IMAGE_BASE64);
			break;
		case "/dataTransfer_add":
			string code = NewCode();
			transfers[code] = new Dictionary<string, string> {
				{ "type", query.GetValueOrDefault("type", "") },
				{ "date_text", query.GetValueOrDefault("date_text", "") },
				{ "name", query.GetValueOrDefault("name", "") },
			};
			body = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string> {
				{ "title", "Data transfer code" },
				{ "text", "Enter this code on the new device:" },
				{ "code", code },
			});
			break;
		case "/dataTransfer_get":
			Dictionary<string, string> values;
			if (transfers.TryGetValue(query.GetValueOrDefault("code", ""), out values)) {
				body = JsonSerializer.SerializeToUtf8Bytes(values);
			} else {
				missing = "unknown code";
			}
			break;
		}
		int status = 200;
		if (body == null) {
			status = 404;
			contentType = "text/plain";
			body = Encoding.UTF8.GetBytes("error: " + missing);
		}
		Console.WriteLine(requestLine + " -> " + status);
		string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + contentType
			+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(body);
	}

	static Dictionary<string, string> ParseQuery(string query) {
		var values = new Dictionary<string, string>();
		foreach (string pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] parts = pair.Split('=', 2);
			values[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
		}
		return values;
	}

	static string NewCode() {
		string code;
		do {
			var builder = new StringBuilder();
			for (int i = 0; i < 8; i++) {
				builder.Append(CODE_CHARACTERS[Random.Shared.Next(CODE_CHARACTERS.Length)]);
			}
			code = builder.ToString();
		} while (transfers.ContainsKey(code));
		return code;
	}
}
