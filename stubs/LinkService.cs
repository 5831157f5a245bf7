// Stand-in for the game's web service: answers LinkToAQW (a posted form) on 127.0.0.1 and remembers which receipts
// have linked an account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class LinkService {
	readonly HashSet<string> linked = new HashSet<string>();
	readonly HttpListener listener = new HttpListener();
	/// <summary>The address of the last request, for the tests.</summary>
	public static Uri LastUrl;

	/// <summary>Listens on a free loopback port; returns the address for AqwLinkManager.ServiceUrl.</summary>
	public static string Start(){
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/webapi/";
		probe.Stop();
		var service = new LinkService();
		service.listener.Prefixes.Add(url);
		service.listener.Start();
		service.Serve();
		return url;
	}

	async void Serve(){
		while (true) {
			HttpListenerContext context = await listener.GetContextAsync();
			LastUrl = context.Request.Url;
			var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			string message = Check(form["passcode"], form["jUser"], form["receiptData"]);
			context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { ResponseStatus = message == null ? 1 : 0, Message = message ?? "Linked" })));
			context.Response.Close();
		}
	}

	/// <summary>Null when the link is made, else what is wrong.</summary>
	string Check(string passcode, string jUser, string receipt){
		if (passcode != "YOUR_PASSCODE") return "Wrong passcode";
		JObject user = JObject.Parse(jUser ?? "{}");
		if (string.IsNullOrEmpty((string)user["user"]) || string.IsNullOrEmpty((string)user["pwd"])) return "User and password are needed";
		if (string.IsNullOrEmpty(receipt)) return "No multiplier receipt";
		if (!linked.Add(receipt)) return "This purchase has already linked an AQW account";
		return null;
	}
}
