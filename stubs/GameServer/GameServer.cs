// A plain stand-in of the game's server, answering the one request that the game makes: the
// login's POST of the form field uid to /MyFiles/Register.php. Each uid is kept once, a line each,
// in registered.txt in the working folder. Start: dotnet run --project stubs/GameServer [PORT]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

static class GameServer
{
	static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : "8080";
		var listener = new HttpListener();
		// Any host name: a request that comes through a proxy names the game's server, not localhost.
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		Console.WriteLine("game server stand-in ready on http://localhost:" + port + "/");
		while (true)
		{
			var context = listener.GetContext();
			var request = context.Request;
			string uid = null, answer;
			if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/MyFiles/Register.php")
				uid = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())["uid"];
			if (uid == null)
			{
				context.Response.StatusCode = 404;
				answer = "not found";
			}
			else if (File.Exists("registered.txt") && File.ReadLines("registered.txt").Contains(uid))
				answer = "uid " + uid + " already registered";
			else
			{
				File.AppendAllText("registered.txt", uid + "\n");
				answer = "uid " + uid + " registered";
			}
			Console.WriteLine(request.HttpMethod + " " + request.Url.AbsolutePath + ": " + answer);
			var body = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(body);
			context.Response.Close();
		}
	}
}
