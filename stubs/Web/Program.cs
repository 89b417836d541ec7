// Stand-in for the servers the app reaches, on 127.0.0.1 (they can't be had here):
// - the contact service: POST api/contact takes the JSON of a ContactApiModel, keeps and prints
//   each message and answers 200; a body that is not a contact message gets 400;
// - the store page of an app: GET store/apps/details?id=PACKAGE shows the version given with
//   --version as the latest published one.
// Usage: dotnet run --project stubs/Web -- PORT [--version X.Y]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Calnotia.Common.Models;
using Newtonsoft.Json;

namespace Web
{
    public static class Program
    {
        private static readonly List<ContactApiModel> Messages = new List<ContactApiModel>();

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var versionIndex = Array.IndexOf(args, "--version");
            var version = versionIndex >= 0 ? args[versionIndex + 1] : null;
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"[web] listening on http://127.0.0.1:{port}/");
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                var (status, body) = request.HttpMethod == "POST" && request.Url.AbsolutePath == "/api/contact"
                    ? Contact(new StreamReader(request.InputStream).ReadToEnd())
                    : request.HttpMethod == "GET" && request.Url.AbsolutePath == "/store/apps/details"
                        ? Store(request.QueryString["id"], version)
                        : (404, "");
                Console.WriteLine($"[web] {request.HttpMethod} {request.Url.PathAndQuery} -> {status}");
                context.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static (int, string) Contact(string json)
        {
            ContactApiModel message;
            try
            {
                message = JsonConvert.DeserializeObject<ContactApiModel>(json, new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });
            }
            catch (JsonException)
            {
                return (400, "");
            }
            if (message?.Application == null || message.Title == null || message.Email == null || message.Text == null)
            {
                return (400, "");
            }
            Messages.Add(message);
            Console.WriteLine($"[contact] message {Messages.Count} from {message.Application} {message.Version} ({message.Platform}, {message.Origin}): " +
                              $"{message.Type} \"{message.Title}\" by {message.Email}: {message.Text}");
            return (200, "");
        }

        private static (int, string) Store(string package, string version)
        {
            var published = version == null ? "" : $"<div itemprop=\"softwareVersion\"> {version} </div>";
            return (200, $"<html><body><h1>{package}</h1>{published}</body></html>");
        }
    }
}
