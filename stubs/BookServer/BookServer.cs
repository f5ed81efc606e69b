// DaisyPod 4 の書籍サーバ「SB Calsaro」の代わりをする HTTP サーバ。NetCheck の HTTP プロキシの代わりも兼ねる。
//   使い方: mono bin/BookServer.exe <プレフィックス 例 http://127.0.0.1:8085/> <フォルダ>
//   GET  {prefix}books          フォルダの books.json をそのまま返す
//   GET  {prefix}books/{id}.zip フォルダの {id}.zip を返す（無ければ 404）
//   POST {prefix}login          user_id, password を users.json で照合し {"id":…,"name":…} を返す（違えば 401）
//   GET  {prefix}               200
// プロキシへの要求（要求行が絶対 URL）もパスで同じように答える。外部へは何も取りに行かない。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;

namespace BookServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefix = args[0];
            string folder = args[1];
            var prefixUri = new Uri(prefix);

            // プロキシへの要求はホスト名が任意なので、ホスト名を問わないプレフィックスで待ち受ける
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + prefixUri.Port + prefixUri.AbsolutePath);
            listener.Start();
            Console.WriteLine("BookServer: " + prefix + " で待ち受けています（フォルダ: " + folder + "）");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string path = context.Request.Url.AbsolutePath.Substring(prefixUri.AbsolutePath.Length);
                Handle(context.Request, context.Response, path, folder);
                context.Response.Close();
            }
        }

        static void Handle(HttpListenerRequest request, HttpListenerResponse response, string path, string folder)
        {
            Match zip = Regex.Match(path, @"^books/(\d+)\.zip$");
            if (request.HttpMethod == "GET" && path == "")
            {
                response.StatusCode = 200;
            }
            else if (request.HttpMethod == "GET" && path == "books")
            {
                Send(response, "application/json; charset=utf-8", File.ReadAllBytes(Path.Combine(folder, "books.json")));
            }
            else if (request.HttpMethod == "GET" && zip.Success && File.Exists(Path.Combine(folder, zip.Groups[1].Value + ".zip")))
            {
                Send(response, "application/zip", File.ReadAllBytes(Path.Combine(folder, zip.Groups[1].Value + ".zip")));
            }
            else if (request.HttpMethod == "POST" && path == "login")
            {
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                var serializer = new JavaScriptSerializer();
                var users = serializer.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(Path.Combine(folder, "users.json"), Encoding.UTF8));
                var user = users.Find(u => (string)u["user_id"] == form["user_id"] && (string)u["password"] == form["password"]);
                if (user == null)
                {
                    response.StatusCode = 401;
                    return;
                }
                string json = serializer.Serialize(new Dictionary<string, object> { { "id", user["id"] }, { "name", user["name"] } });
                Send(response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        static void Send(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
